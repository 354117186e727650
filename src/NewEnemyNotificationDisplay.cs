/*
 * Shows a tappable notification for one enemy type. Configure stores the definition and builds its
 * animated render under NewEnemyNotificationTransform. The first press opens a NewEnemy popup that
 * carries that definition. destroyNotificationDisplay closes that popup if it exists, notifies
 * MinigameManager and destroys the whole object.
 */
using UnityEngine;


public class NewEnemyNotificationDisplay : MonoBehaviour {

    /// <summary>
    /// Created only when the player presses, so it stays null until then.
    /// </summary>
    private NewEnemyController.Model model;

    public GameObject enemyTexture;
    public GameObject renderPanelPrefab;
    public GameObject NewEnemyNotificationTransform;

    public EnemyEntityDefinition enemyEntityDef;
    /// <summary>
    /// Latches after the first press, and nothing in this class clears it, so each display opens at
    /// most one popup.
    /// </summary>
    public bool showed = false;
    bool _lastDown = false;

    public void Configure(EnemyEntityDefinition eEntity)
    {
        this.enemyEntityDef = eEntity;
        setEnemyAsset();
    }

    void showNewEnemyPopup(){

        model = new NewEnemyController.Model();
        model.enemyEntityDef = enemyEntityDef;
        PopupManager.ShowPopup(model, SceneRegistry.Scene.NewEnemy);
    }

    public void destroyNotificationDisplay()
    {
        // model is null when the popup was never opened, so only a popup that was shown is
        // destroyed.
        if(model != null)
            PopupManager.DestroyPopup(model);

        DisposableSingleton<MinigameManager>.instance.newEnemyNotificationClosed();
        Destroy(gameObject);
    }

    void setEnemyAsset()
    {
        GameObject render = Instantiate(renderPanelPrefab) as GameObject;
        render.name = enemyEntityDef.assetName;
        render.transform.parent = NewEnemyNotificationTransform.transform;
        render.transform.localPosition = new Vector3(0, 0, 0);

        Log.Debug("Prebattle: loading asset: " + enemyEntityDef.assetName);

        render.GetComponent<RenderCharacterController>().Configure(enemyEntityDef, RenderCharacterController.GetStopConfig());

        render.transform.localScale = new Vector3(1, 1, 1);
        Transform visualContainer = render.transform.FindChild("Render");
        Vector3 scale = visualContainer.localScale;
        // Multiplies the prefab's own Render scale by the enemy scale on x and y and forces z to
        // 1: a base of 2 with enemy scale 1.5 gives 3.
        visualContainer.localScale = new Vector3(enemyEntityDef.scale * scale.x, enemyEntityDef.scale * scale.y, 1);

        //Remove lava
        Transform lavaTransform = render.transform.FindChild("Sprite (TypeFire)");
        lavaTransform.gameObject.SetActive(false);

        // Runs after the render is parented, so the new children take the notification's layer
        // too, inactive ones included.
        SetLayerRecursively(NewEnemyNotificationTransform, NewEnemyNotificationTransform.layer);
    }

    public void OnPress(bool isDown)
    {
        // A second down event while already down is ignored, and release events always pass, so a
        // press must be released before the next down counts.
        if (_lastDown && _lastDown == isDown)
            return;
        _lastDown = isDown;

        if (showed)
            return;
        if(isDown)
        {
            showed = true;
            playSound("newEnemyNotificationButton");
            showNewEnemyPopup();
        }
    }

    void playSound(string keySound)
    {
        Singleton<AudioManager>.instance.playSoundFromStringKey(keySound);
    }

    void SetLayerRecursively(GameObject go, int layerNumber)
    {
        foreach (Transform trans in go.GetComponentsInChildren<Transform>(true))
        {
            trans.gameObject.layer = layerNumber;
        }
    }
}
