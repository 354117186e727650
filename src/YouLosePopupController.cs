/*
 * Plays the assigned sound effect, waits 2.5 seconds, then closes itself and opens the continue
 * popup, ignoring the back button meanwhile.
 */
using System.Collections;
using UnityEngine;


public class YouLosePopupController : PopupController
{

    public GameObject YouLosePopup;
    public AudioClip sfx;

    private IEnumerator Start()
    {
        Singleton<AudioManager>.instance.PlaySfx(sfx);
        yield return new WaitForSeconds(2.5f);

        Close();

        PopupManager.ShowPopup( SceneRegistry.Scene.ContinuePopup);
    }

    public override void OnBackButton(){}
}
