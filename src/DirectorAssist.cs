/*
 * Base for camera modes. The active flag changes only through Activate and Deactivate, and
 * subclasses read it to ignore input. CameraMove is fetched from the same object on first use.
 */
using UnityEngine;

public class DirectorAssist : MonoBehaviour {
	private bool _isActive = false;
	public bool isActive {
		get {
			return _isActive;
		}
	}
	private CameraMove _cameraMove;
	protected CameraMove cameraMove {
		get {
			if (_cameraMove == null) {
				_cameraMove = GetComponent<CameraMove>();
			}
			return _cameraMove;
		}
	}
	
	public virtual void Activate()
	{
		_isActive = true;
	}
	
	public virtual void Deactivate()
	{
		_isActive = false;
	}
}
