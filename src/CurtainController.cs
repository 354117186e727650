using UnityEngine;
using System.Collections;

public class CurtainBehaviour : MonoBehaviour {
	public GameObject cover;

	public CurtainBehaviour () {
	}
}

/// <summary>
/// Scales a curtain prefab in and out around scene transitions, tracking its phase in status.
/// </summary>
public class CurtainController : Singleton<CurtainController> {
	private GameObject curtainGameObject;
	private GameObject curtainPrefab;
	private CurtainBehaviour cover;

	static readonly Vector3 minScale = new Vector3 (0.0001f, 0.0001f, 0.0001f);
	static readonly Vector3 maxScale = new Vector3 (0.01f, 0.01f, 0.01f);
	static readonly Vector3 minPosition = new Vector3 (0.0f, 0.0f, 0.0f);
	static readonly Vector3 maxPosition = new Vector3 (0.0f, 1.2f, 0.0f);

	static readonly float duration = 0.25f; // 250 ms

	public enum CurtainStatus {
		NON_ACTIVE, GOIN_TO_BE_RAISED, RAISING, RAISED, PULLING_DOWN, FINISHED
	}
	public CurtainStatus _status;

	public void Init() {
		GameObject gameObjectResource = Resources.Load("Curtain/Curtain", typeof(GameObject)) as GameObject;
		curtainGameObject = Instantiate(gameObjectResource) as GameObject;
		cover = curtainGameObject.GetComponent<CurtainBehaviour>();
		cover.cover.SetActive(false);
		curtainGameObject.SetActive(false);
	}

	public CurtainStatus status {
		get {
			return _status;
		}
		set {
			_status = value;
		}
	}

	public void ShowCurtain() {
		StartCoroutine(ShowCurtainCoroutine());
	}

	public IEnumerator ShowCurtainCoroutine() {
		// Curtain already active, exit
		if (status != CurtainStatus.NON_ACTIVE) { yield break; }
		// There is still a loading screen, do not do shit here.. carefull to not stuck the game
		if (LoadingABPopUPManager.instance != null ) {yield break; }
		// no curtain instance EMERGENCY EXIT
		if (curtainGameObject == null) { yield break; }
		// Activate the object
		curtainGameObject.SetActive(true);
		// Change the state
		status = CurtainStatus.RAISING;
		// Lerp the scale to show the curtain
		float dt = 0.0f;
		bool done = false;
		while (done == false){
			dt += Time.deltaTime / duration;
			// Lerp clamps dt at 1, so the scale eventually equals minScale exactly and the loop
			// ends after about 0.25 seconds.
			curtainGameObject.transform.localScale = Vector3.Lerp(maxScale, minScale, dt);
			curtainGameObject.transform.localPosition = Vector3.Lerp(maxPosition, minPosition, dt);
			if (curtainGameObject.transform.localScale == minScale) {
				done = true;
			}
			yield return 0;
		}

		cover.cover.SetActive(true);
		// Change the state
		status = CurtainStatus.RAISED;
		yield return 0;
		yield break;
	}

	public void HideCurtain() {
		StartCoroutine(HideCurtainCoroutine());
	}

	public IEnumerator HideCurtainCoroutine() {
		// If we are at this state then hide the curtain
		if (status != CurtainStatus.RAISED && status != CurtainStatus.RAISING) { yield break; }
		// Wait until the curtain is raised
		while (status == CurtainStatus.RAISING) { yield return 0; }

		// Wait until the next frame
		yield return 0;
		// This can occur always.. just in case nothing weird happens
		if (status == CurtainStatus.PULLING_DOWN) { yield break; }
		// Change the state
		status = CurtainStatus.PULLING_DOWN;
		cover.cover.SetActive(false);
		// Lerp the scale to hide the curtain
		float dt = 0.0f;
		bool done = false;
		while (done == false) {
			dt += Time.deltaTime / duration;
			curtainGameObject.transform.localScale = Vector3.Lerp(minScale, maxScale, dt);
			curtainGameObject.transform.localPosition = Vector3.Lerp(minPosition, maxPosition, dt);
			if (curtainGameObject.transform.localScale == maxScale) {
				done = true;
			}
			yield return 0;
		}
		// Disable the object
		curtainGameObject.SetActive(false);
		// Change the state
		status = CurtainStatus.FINISHED;
		// FINISHED holds for one frame before the curtain returns to NON_ACTIVE and can be shown
		// again.
		yield return 0;
		status = CurtainStatus.NON_ACTIVE;
		yield break;
	}

	public IEnumerator PushToSceneWithCurtain(SceneRegistry.Scene scene, SceneModel model = null, bool keepOnHistory = false) {
		// The scene push happens only after the curtain is fully raised, or immediately if the
		// show was skipped.
		yield return StartCoroutine(ShowCurtainCoroutine());
		SceneTransitionManager.PushToScene(scene, model, keepOnHistory);
	}
}
