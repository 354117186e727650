/*
 * Shows one hero model in a preview slot: Configure loads the hero's prefab from Resources, turns
 * it 270 degrees about x, moves it and all its children onto the slot's layer, parents it at the
 * slot's origin and loops its idle animation. A slot that already has a child is left untouched,
 * and a null character hides the slot.
 */
using UnityEngine;

public class PrebattleHeroPreviewController : MonoBehaviour {
    public GameObject heroAvatar;
    public UISprite affinityIcon;

    public void Configure (CharacterEntityDefinition character, bool showAffinityIcon) {
        if (heroAvatar.transform.childCount > 0) {
            return;
        }

        if (character == null) {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        GameObject original = Resources.Load(character.assetName, typeof(GameObject)) as GameObject;
        Quaternion rot = Quaternion.Euler(270, 0, 0);
        GameObject clone = (GameObject)GameObject.Instantiate (original, Vector3.zero, rot);
        SetLayerRecursively (clone, heroAvatar.layer);

        clone.transform.parent = heroAvatar.transform;
        clone.transform.localPosition = Vector3.zero;
        clone.transform.localScale = Vector3.one;

        SkeletonAnimation skAnimation = clone.GetComponentInChildren<SkeletonAnimation> ();
        // Without a skeleton the clone stays attached, but the affinity icon is left as it was.
        if (skAnimation == null) {
            Log.Error("skeleton not found!");
            return;
        }
        skAnimation.loop = true;
        skAnimation.animationName = "idle";

        affinityIcon.gameObject.SetActive (showAffinityIcon);
    }

    private void SetLayerRecursively (GameObject go, int layerNumber) {
        foreach (Transform trans in go.GetComponentsInChildren<Transform>(true)) {
            trans.gameObject.layer = layerNumber;
        }
    }
}
