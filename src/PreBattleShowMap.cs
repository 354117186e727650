/*
 * Hides the panel while pressed and shows it again on release.
 */
using UnityEngine;

public class PreBattleShowMap : MonoBehaviour {

    public GameObject panel;

    public void OnPress(bool pressed)
    {
        panel.SetActive(!pressed);
    }
}
