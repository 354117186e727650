/*
 * Moves a camera rig object between two anchor transforms, either snapping at once or tweening
 * with iTween. The rig is reparented under the chosen anchor, then its local position and rotation
 * are driven to zero, so it ends sitting exactly on that anchor. playAndBack chains a move to the
 * end anchor, a pause and a move back to the start.
 */
using UnityEngine;
using System.Collections;

public class CameraMove : MonoBehaviour {

	/// <summary>
	/// Start anchor, used for POSITION.START and for the reversed instant move; p1 is the end
	/// anchor.
	/// </summary>
	public Transform p0;  
	public Transform p1;
	public GameObject targetCameraBox;

	public float moveTime = 2.0f;

	public enum POSITION { START, END };


	#region Custom Events

	public class CameraMoveEndedHandlerHandlerArgs {

		public readonly POSITION position;
		public readonly float duration;

		public CameraMoveEndedHandlerHandlerArgs(POSITION _position, float _duration)
		{
			position = _position;
			duration = _duration;
		}
	}


	public event CameraMoveEndedHandler onCameraMoveEnded;
	public delegate void CameraMoveEndedHandler(CameraMoveEndedHandlerHandlerArgs e);
	

	#endregion

	public void setInitialCameraPosition() {
		targetCameraBox.transform.position = p0.position;
		targetCameraBox.transform.rotation = p0.rotation;
	}

	/// <summary>
	/// A negative duration falls back to moveTime. The iTween calls are given the duration, but
	/// onCameraMoveEnded is not fired from here.
	/// </summary>
	public void PlayMove(float duration = -1f, POSITION targetPosition = POSITION.END) {
		if (duration < 0) duration = moveTime;

        Transform targetParent = p1;
        if (targetPosition == POSITION.START)
        	targetParent = p0;

		// Reparenting first is what makes the zero targets below mean the anchor itself; without
		// it, a local zero would be relative to the old parent.
		targetCameraBox.transform.parent = targetParent;
		iTween.MoveTo(targetCameraBox, iTween.Hash("position", Vector3.zero, "isLocal", true, "time", duration));
		iTween.RotateTo(targetCameraBox, iTween.Hash("rotation", Vector3.zero, "isLocal", true, "time", duration));
	}

	private void FireEvent(POSITION _position, float _duration) {
		CameraMoveEndedHandlerHandlerArgs e = new CameraMoveEndedHandlerHandlerArgs(_position, _duration);
		
		if (onCameraMoveEnded != null)
		{
			onCameraMoveEnded(e);
		}		
	}

	public void playInstant(bool reversed = false) {
		Transform position = p1;

		if (reversed) {
			position = p0;
		}
		targetCameraBox.transform.parent = position;
		targetCameraBox.transform.localPosition = Vector3.zero;
		targetCameraBox.transform.localRotation = Quaternion.identity;
	}

	public void playAndBack(float movementDuration = -1f, float pauseDuration = 0.3f) {
		StartCoroutine(playAndBackCoroutine(movementDuration, movementDuration, pauseDuration));
	}

	public void playAndBack(float inDuration = -1f, float outDuration = -1f, float pauseDuration = 0.3f) {
		StartCoroutine(playAndBackCoroutine(inDuration, outDuration, pauseDuration));
	}

	/// <summary>
	/// PlayMove only starts the tweens and returns, so the pause counts from the start of the first
	/// move: with inDuration 2 and pauseDuration 0.3, the return tween begins 0.3 s in.
	/// </summary>
	private IEnumerator playAndBackCoroutine(float inDuration = -1f, float outDuration = -1f, float pauseDuration = 0.3f) {
		PlayMove(inDuration, POSITION.END);
		yield return new WaitForSeconds(pauseDuration);
		PlayMove(outDuration, POSITION.START);
	}

}
