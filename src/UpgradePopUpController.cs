/*
 * Upgrade popup: its button opens the app URL read from game parameters, and the empty back
 * override makes back presses do nothing.
 */
using UnityEngine;

public class UpgradePopUpController : PopupController {

    public override void Awake() {
        base.Awake();
    }

    public void OnUpgradeButton() {
        AudioManager.instance.playSoundFromStringKey("redBackButton");
        Application.OpenURL(DataModel.current.GameParameters["androidAppUrl"].Value);
    }

    override public void OnBackButton() {
    }
}
