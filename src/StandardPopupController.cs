using System;
using UnityEngine;

/// <summary>
/// Controller of the standard popup scene: shows the model's title, message and button labels,
/// hides an unused button, and on a press closes the popup and then runs that button's action
/// (closed first, so the action sees the popups under this one).
/// </summary>
public class StandardPopupController : PopupController
{
	public UILabel titleLabel;
	public UILabel messageLabel;
	public UILabel leftButtonLabel;
	public UILabel rightButtonLabel;
	public UIButton leftButton;
	public UIButton rightButton;

	StandardPopupDataModel model;

	void Start()
	{
		model = popupModel as StandardPopupDataModel;
		titleLabel.text = model.title;
		messageLabel.text = model.message;
		leftButtonLabel.text = model.leftLabel;
		rightButtonLabel.text = model.rightLabel;
		leftButton.gameObject.SetActive(model.leftLabel != null);
		rightButton.gameObject.SetActive(model.rightLabel != null);
	}

	public void OnLeftButton()
	{
		Press(model.leftAction);
	}

	public void OnRightButton()
	{
		Press(model.rightAction);
	}

	/// <summary>
	/// Back answers like the left ("no") button, or like the only button.
	/// </summary>
	public override void OnBackButton()
	{
		Press(model.leftLabel != null ? model.leftAction : model.rightAction);
	}

	void Press(Action action)
	{
		Close();
		if (action != null)
		{
			action();
		}
	}
}
