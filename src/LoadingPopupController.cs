/*
 * Shows a loading popup with a localized hint and removes it with a fade. Awake registers the
 * instance with LoadingPopupManager and drops it if registration is refused. Start fixes a minimum
 * lifetime and picks a hint. Destroy() starts HideCoroutine, which waits out that lifetime, fades
 * all child widgets and then removes the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Vellarix.Base.DataModel.DataModelHint;
using Vellarix.Localization.LocalizationLanguage;
using UnityEngine;

public class LoadingPopupController : MonoBehaviour
{
    public UILabel hintLabel;

    private float _minLiveTime;

    public bool ready = true;

    protected virtual void Awake ()
    {
        //If there is already a Loading Popup bye
        if(!LoadingPopupManager.RegisterLoadingPopupController(this))
            Destroy(gameObject);
    }

    // Use this for initialization
    public void Start ()
    {
        float minLiveSeconds = 1f;
        // The popup stays at least one second from Start, even if Destroy() is called earlier.
        _minLiveTime = Time.time + minLiveSeconds;
        String hint = getHint();
        if (hintLabel != null)
            hintLabel.text = Localization.instance.Get(hint);
    }

    #region Interface

    public void Destroy()
    {
        StartCoroutine(HideCoroutine()); 
    }

    private IEnumerator HideCoroutine()
    {
        while (Time.time < _minLiveTime)
            yield return 0;
        
        UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
        
        //Make fade
        if (widgets.Length > 0)
        {
            float transitionSecs = 0.2f;
            float t = 0f;
            while (t < 1f)
            {
                foreach (var widget in widgets)
                    widget.alpha = 1 - t;
                yield return null;
                // Alpha falls from 1 over about 0.2 s; at 60 fps t grows by about 0.083 per frame,
                // so the fade takes about 12 frames.
                t += Time.deltaTime / transitionSecs;
            }
        }

        //Destroy
        Destroy(gameObject);
        yield return 0;
    }

    public string getHint()
    {
        if (UserProfileManager.instance.userProfile != null)
        {
            string questId = "R001L01";
            List<string> hintList = new List<string>();
            // After the loop, questId holds the last key enumerated, or the default if there are
            // none.
            foreach (String key in UserProfileManager.instance.userProfile.questsProgress.Keys)
            {
                questId = key;
            }

            // Cojo el id de la mision y eliminamos la R y la L
            String world = questId.Substring(0, 4);
            // For "R001L01", world is "R001" and lvl is "01", which gives i_world 1 and i_lvl 1.
            String lvl = questId.Substring(5);

            int i_world = int.Parse(world.Substring(1));
            int i_lvl = int.Parse(lvl);

            foreach (var data in DataModel.current.Hints)
            {
                int i_wStart = int.Parse(data.Value.StartingQuestId.Substring(1, 3));
                int i_lvlStart = int.Parse(data.Value.StartingQuestId.Substring(5));
                int i_lvlEnd = int.Parse(data.Value.EndingQuestId.Substring(5));
                
                // Level bounds are inclusive, and a later matching hint entry replaces an earlier
                // one.
                if (i_world == i_wStart && i_lvl >= i_lvlStart && i_lvl <= i_lvlEnd)
                {
                    hintList = data.Value.HintList;
                }
            }

            if (hintList.Count > 0)
            {
                // Cogemos hint aleatorio
                int rnd = UnityEngine.Random.Range(0, hintList.Count);
                String hint = hintList[rnd];
                return hint;
            }
            else
            {
                // An empty string is also returned when no hint entry matches.
                return string.Empty;
            }
        }
        return string.Empty;
    }

    #endregion
}
