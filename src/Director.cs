/*
 * Scene-wide camera holder. It exposes the main camera and its rig transforms, finds its
 * DirectorAssist camera modes among its children on first use, and activates the full-grid mode
 * once the scene has started.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Director : DisposableSingleton<Director>
{
	public Camera mainCamera;
	public Transform mainCameraBox;
	public Transform mainCameraTripod;
	
	private List<DirectorAssist> _directorAssistList;
	/// <summary>
	/// Filled once, on first read, so assists added later are not included.
	/// </summary>
	private List<DirectorAssist> directorAssistList {
		get {
			if (_directorAssistList == null) {
				_directorAssistList = new List<DirectorAssist>();
				_directorAssistList.AddRange(GetComponentsInChildren<DirectorAssist>());
			}
			return _directorAssistList;
		}
	}
	
	private CameraShowFullGrid _cameraShowFullGrid;
	public CameraShowFullGrid cameraShowFullGrid {
		get {
			if (_cameraShowFullGrid == null) {
				_cameraShowFullGrid = this.GetComponentInChildren<CameraShowFullGrid>();
			}
			return _cameraShowFullGrid;
		}
	}
	
	private CameraShaker _cameraShaker;
	public CameraShaker cameraShaker {
		get {
			if (_cameraShaker == null) {
				_cameraShaker = this.GetComponentInChildren<CameraShaker>();
			}
			return _cameraShaker;
		}
	}
	

	
	private IEnumerator Start()
	{
		// Waits one frame so the Start methods of components started in the same frame run first.
		// This includes CameraShowFullGrid's input subscriptions.
		yield return 0;
		
		if (cameraShowFullGrid != null)
			cameraShowFullGrid.Activate();
	}
}
