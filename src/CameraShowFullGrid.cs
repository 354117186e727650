/*
 * Drives a top-down orthographic camera over the map. It sizes the view from a tile count and a
 * zoom level, and moves the tripod on drag while keeping the view inside the map. Input events are
 * hooked in Start, but the handlers do nothing until Activate sets the base class's active flag.
 * Zoom changes run as a coroutine, and every step calls RefreshCameraZoom to resize the camera and
 * re-clamp the tripod.
 */
using System.Collections;
using UnityEngine;

/*! 
Show the full grid in the screen
*/
public class CameraShowFullGrid : DirectorAssist
{
	/// <summary>
	/// Shared by ToggleZoom, the zoom coroutine and OnDrag. It is true only while a zoom tween
	/// runs, and blocks drags and new zooms until then.
	/// </summary>
	private bool isAnimating = false;
	public int targetTileHeightOnScreen = 8;
    public float maxZoomLevel = 1.5f;
	public float zoomAnimationTime = 0.15f;
	/// <summary>
	/// 1 is the default view. Larger values zoom in, because RefreshCameraZoom divides the
	/// orthographic size by this value.
	/// </summary>
	private float currentZoomLevel = 1.0f;
	

	void Start()
	{
		InputManager.instance.onDrag += OnDrag;
		InputManager.instance.onPinch += ChangeZoom;
		InputManager.instance.onToggleZoom += ToggleZoom;
	}
	
	void OnDestroy()
	{
		if (InputManager.instance != null)
		{
			InputManager.instance.onDrag -= OnDrag;
			InputManager.instance.onPinch -= ChangeZoom;
			InputManager.instance.onToggleZoom -= ToggleZoom;
		}
	}
	
	
	public override void Activate()
	{
		base.Activate();
		
		RefreshCameraZoom();
		if (MinigameManager.instance.started) {
			cameraMove.p1.position = VectorUtils.GetPosition3D(Scenario.instance.mapCenter) + Vector3.up * (Scenario.instance.layerCount+1f);
		}
		cameraMove.playInstant(false);
	}
	
	public void SetCameraZoom(){
        Director.instance.mainCamera.orthographicSize = targetTileHeightOnScreen * Grid.TILE_SIZE / 2f * currentZoomLevel;
    }
	
	public void ToggleZoom()
	{
		if (isAnimating)
			return;
		
		// The exact comparison works because the tween's last step is clamped to exactly 1 or
		// maxZoomLevel.
		ChangeZoom(currentZoomLevel == 1.0f ? true : false);
	}
	
	public void ChangeZoom(bool zoomIn)
	{
		if (!isActive)
			return;
		
		StartCoroutine(ChangeZoomCoroutine(zoomIn));
	}
	
	private IEnumerator ChangeZoomCoroutine(bool zoomIn)
	{
		if (InputManager.instance.isDragging)
			yield break;
		
		if (isAnimating)
			yield break;
		
		float targetZoomLevel = zoomIn ? maxZoomLevel : 1.0f;
		if (currentZoomLevel == targetZoomLevel)
			yield break;
		isAnimating = true;
		
		float startTime = Time.time;
		float initialZoomLevel = currentZoomLevel;
		
		do
		{
			yield return 0;
			// Linear tween: zooming in from 1 to 1.5 over 0.15 s gives 1.25 at 0.075 s. On the
			// last step the elapsed time is at or past zoomAnimationTime, so the value overshoots
			// and the clamp lands it on the target.
			currentZoomLevel = ((Time.time - startTime) / zoomAnimationTime) * (targetZoomLevel - initialZoomLevel) + initialZoomLevel;
			currentZoomLevel = Mathf.Clamp(currentZoomLevel, 1, maxZoomLevel);
			RefreshCameraZoom();
		}
		while (Time.time < (startTime + zoomAnimationTime));
		
		isAnimating = false;
	}
	
	private void RefreshCameraZoom()
	{
		// Orthographic size is half the view height. If TILE_SIZE were 1, 8 tiles give 4 at zoom 1
		// and about 2.67 at zoom 1.5.
		Director.instance.mainCamera.orthographicSize = targetTileHeightOnScreen * Grid.TILE_SIZE / 2f / currentZoomLevel;
		SetCameraPosition(Director.instance.mainCameraTripod.transform.position);
	}
	
	private void SetCameraPosition(Vector3 newPosition)
	{
		// Clamp X position
		if ((Scenario.instance.mapWidth) > ((Director.instance.mainCamera.orthographicSize * Director.instance.mainCamera.aspect) * 2))
		{
			// The view's visible width is 2 × size × aspect. For example, with a map 20 wide
			// centred at 10, size 4 and aspect 1.5, the half-width is 6 and x is held in 6..14. A
			// narrower map is centred instead.
			float minBound = Scenario.instance.mapCenter.x - Scenario.instance.mapWidth * 0.5f;
			float minX = minBound + Director.instance.mainCamera.orthographicSize * Director.instance.mainCamera.aspect;
			
			float maxBound = Scenario.instance.mapCenter.x + Scenario.instance.mapWidth * 0.5f;
			float maxX = maxBound - Director.instance.mainCamera.orthographicSize * Director.instance.mainCamera.aspect;
			
			newPosition.x = Mathf.Clamp(newPosition.x, minX, maxX);
		}
		else
		{
			newPosition.x = VectorUtils.GetPosition3D(Scenario.instance.mapCenter).x;
		}
		
		// Clamp Z position
		if ((Scenario.instance.mapHeight) > (Director.instance.mainCamera.orthographicSize * 2))
		{
			// The map's 2D y axis maps to world z.
			float minBound = Scenario.instance.mapCenter.y - Scenario.instance.mapHeight * 0.5f;
			float minZ = minBound + Director.instance.mainCamera.orthographicSize;
			
			float maxBound = Scenario.instance.mapCenter.y + Scenario.instance.mapHeight * 0.5f;
			float maxZ = maxBound - Director.instance.mainCamera.orthographicSize;
			
			newPosition.z = Mathf.Clamp(newPosition.z, minZ, maxZ);
		}
		else
		{
			newPosition.z = VectorUtils.GetPosition3D(Scenario.instance.mapCenter).z;
		}
		
		Director.instance.mainCameraTripod.transform.position = newPosition;
	}
	
	private void OnDrag(Vector2 delta)
	{
		if (!isActive)
			return;
		
		if (isAnimating)
			return;
		
		// The delta is negated so the camera moves against the drag. The drag's y moves the tripod
		// along world z.
		delta = delta * (-1);
		
		SetCameraPosition(Director.instance.mainCameraTripod.transform.position + new Vector3(delta.x, 0, delta.y));
	}
	
	
}
