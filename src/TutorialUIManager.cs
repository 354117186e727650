/*
 * Static helpers that keep at most one tutorial text panel and one pointing hand alive, both
 * instantiated from Resources prefabs. ShowText replaces the panel, parents it and can pause the
 * minigame, while HideText unpauses and removes it. ShowHand picks a hand prefab by type and
 * places it in the target's parent, rotated by orientation and shifted by offset. It then passes
 * target and offset to the hand's TutorialHandsController. FlipHandHorizontal and
 * AddToPositionVector act on the latest hand and need one to exist.
 */
using UnityEngine;

public class TutorialUIManager : MonoBehaviour
{
	public enum handType{
		regular = 0,
		drag = 1,
		tap = 2,
		dragRelease = 3,
	};

	public enum handOrientation{
		north = 0,
		south = 1,
		east = 2,
		west = 3,
	};

	public enum position{
		top = 0,
		bot = 1,
	};

	/// <summary>
	/// These static references are shared by all callers; each Show call destroys the previous
	/// object before replacing it.
	/// </summary>
	private static GameObject text = null;
	private static GameObject hand = null;
	private static GameObject handTarget = null;
	private static int handOffset = 0;

	private static PanelTextController script = null;

	public static void FlipHandHorizontal()	{
		// Negating x mirrors the hand, and a second call restores it.
		Vector3 scale = new Vector3 (hand.transform.localScale.x * -1, hand.transform.localScale.y, hand.transform.localScale.z);
		hand.transform.localScale = scale;
	}

	public static void AddToPositionVector(Vector3 positionOffset)	{
		hand.transform.localPosition = hand.transform.localPosition + positionOffset;
	}

	public static void ShowText(string key, position pos, Transform parent, bool pauseGame = true){
		if (text != null) { Destroy(text); }

		if (pos == position.top) {
			text = Instantiate (Resources.Load<GameObject> ("PanelTop"), Vector3.zero, Quaternion.identity) as GameObject;			
		} else {
			GameObject prefabBottom = Resources.Load<GameObject>("PanelBottom");
			text = Instantiate(prefabBottom, Vector3.zero, Quaternion.identity) as GameObject;
			// Only the bottom panel's UIAnchor is pointed at the main camera, and only when one
			// exists.
			if(Camera.main != null){
				text.GetComponentInChildren<UIAnchor>().uiCamera = Camera.main;
			}
		}

		script = (PanelTextController)text.GetComponent (typeof(PanelTextController));
		script.UpdateText (key);
		// The local transform is reset after parenting so the panel sits at the parent's origin at
		// unit scale.
		text.transform.parent = parent;
		text.transform.localPosition = Vector3.zero;
		text.transform.localRotation = Quaternion.identity;
		text.transform.localScale = Vector3.one;

        //pausamos el minijuego si corresponde
        if (MinigameManager.instance != null && pauseGame)
        {
            // Runs on MinigameManager because a static method has no MonoBehaviour instance to
            // start coroutines on.
            MinigameManager.instance.StartCoroutine(MinigameManager.instance.ForcePauseMinigame(true));
        }
    }

	public static void HideText(){
        if (MinigameManager.instance != null)
        {
            // Unpauses whenever a MinigameManager exists, even if ShowText was called with
            // pauseGame false.
            MinigameManager.instance.StartCoroutine(MinigameManager.instance.ForcePauseMinigame(false));
        }
		if (text != null) { Destroy(text); }
	}


	public static void ShowHand (handType type, handOrientation ori, GameObject target, int offset = 0, bool forceUpdate = false)
	{
		string path = "TutorialHand";
		Vector3 positionVector;
		

		if (hand != null) { Destroy(hand); }

		// regular keeps the base prefab name, and other types append a suffix: drag loads
		// "TutorialHandDrag".
		if (type == handType.drag) {
			path += "Drag";
		}else if (type == handType.tap) {
			path += "Tap";
		}else if (type == handType.dragRelease) {
			path += "DragRelease";
		}

		hand = Instantiate (Resources.Load<GameObject> (path), Vector3.zero, Quaternion.identity) as GameObject;
		handTarget = target;
		handOffset = offset;

		// Sharing the target's parent lets the target's localPosition be used directly as the
		// hand's.
		hand.transform.parent = target.transform.parent;

		// Rotation about z is 180 for north, 90 for west and -90 for east; south gets none.
		if (ori == handOrientation.north) {
			Vector3 rotationOri = Vector3.zero;
			hand.transform.localRotation = Quaternion.identity;
			rotationOri = new Vector3(rotationOri.x, rotationOri.y, rotationOri.z + 180f);
			hand.transform.localRotation = Quaternion.Euler(rotationOri);
		}else if (ori == handOrientation.west) {
			Vector3 rotationOri = Vector3.zero;
			hand.transform.localRotation = Quaternion.identity;
			rotationOri = new Vector3(rotationOri.x, rotationOri.y, rotationOri.z + 90f);
			hand.transform.localRotation = Quaternion.Euler(rotationOri);
		}else if (ori == handOrientation.east) {
			Vector3 rotationOri = Vector3.zero;
			hand.transform.localRotation = Quaternion.identity;
			rotationOri = new Vector3(rotationOri.x, rotationOri.y, rotationOri.z - 90f);
			hand.transform.localRotation = Quaternion.Euler(rotationOri);
		}else {
			hand.transform.localRotation = Quaternion.identity;
		}
		
		hand.transform.localScale = Vector3.one;

		positionVector = target.transform.localPosition;

		// Offset moves along x for east and west, and along y for north and south. A target at
		// (10, 20), facing south with offset 50, gives (10, 70).
		if (ori == handOrientation.west || ori == handOrientation.east) {			
			positionVector.x += offset;
		}else if (ori == handOrientation.south || ori == handOrientation.north) {
			positionVector.y += offset;
		}

		hand.transform.localPosition = positionVector;
		TutorialHandsController handController = hand.GetComponent<TutorialHandsController>();
		handController.target = target;
		handController.offset = offset;
		// StartUpdatePosition is called here only when forceUpdate is true.
		if(forceUpdate){
			handController.StartUpdatePosition();
		}
	}

	public static void HideHand(){
		if (hand != null) { Destroy(hand); }
	}
}
