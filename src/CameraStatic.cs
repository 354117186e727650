/*
 * A camera mode that, when activated, marks itself active and plays its CameraMove instantly.
 */
using UnityEngine;

public class CameraStatic:DirectorAssist{
	
	public Transform staticTripod;
	
	public override void Activate() {
		base.Activate();
		cameraMove.playInstant(false);
	}
}
