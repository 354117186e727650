using UnityEngine;

/// <summary>
/// Base of the additive popup scenes: binds the popup model PopupManager just opened, stacks its
/// camera by the popup id and closes on the back key when it is the top popup.
/// </summary>
public class PopupController : MonoBehaviour
{
	// The frame a popup took the back key, so the scene under it does not act on it as well.
	internal static int backFrame = -1;

	protected PopupDataModel popupModel;

	public virtual void Awake()
	{
		popupModel = PopupManager.CurrentPopupDM;
		if (popupModel != null)
		{
			popupModel.root = gameObject;
			AdjustCameraAndPosition();
		}
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && popupModel != null && PopupManager.CurrentPopupDM == popupModel && backFrame != Time.frameCount)
		{
			backFrame = Time.frameCount;
			OnBackButton();
		}
	}

	public virtual void OnBackButton()
	{
		Close();
	}

	public void Close()
	{
		PopupManager.DestroyPopup(popupModel);
	}

	// A popup whose objects go by other means (a single scene load) is closed too, so it no longer
	// counts.
	protected virtual void OnDestroy()
	{
		PopupManager.DestroyPopup(popupModel);
	}

	/// <summary>
	/// Each popup id takes two camera depth steps above 55 and moves one unit nearer the camera,
	/// so newer popups draw in front.
	/// </summary>
	protected virtual void AdjustCameraAndPosition()
	{
		Camera cam = GetComponentInChildren<Camera>();
		if (cam != null)
		{
			cam.depth = popupModel.id * 2 + 55;
		}
		transform.AddLocalPosition(new Vector3(0, 0, -popupModel.id));
	}
}
