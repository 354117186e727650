// Stand-in for NGUI (Tasharen) UIButton: keeps isEnabled and tints its target widget, draws nothing.
// Clicks reach it as OnClick/OnPress messages sent through UICamera.Notify.
using UnityEngine;

public class UIButton : UIButtonColor
{
	public Color disabledColor = Color.grey;

	bool mEnabled = true;
	bool mStarted;
	Color mDefaultColor;

	public bool isEnabled
	{
		get { return mEnabled; }
		set
		{
			if (mEnabled == value) return;
			mEnabled = value;
			UpdateColor(value, false);
		}
	}

	public void UpdateColor(bool shouldBeEnabled, bool immediate)
	{
		UIWidget widget = (tweenTarget != null ? tweenTarget : gameObject).GetComponentInChildren<UIWidget>();
		if (widget == null) return;
		if (!mStarted)
		{
			mStarted = true;
			mDefaultColor = widget.color;
		}
		widget.color = shouldBeEnabled ? mDefaultColor : disabledColor;
	}
}
