// Stand-in for NGUI (Tasharen) UISprite: keeps atlas, sprite name, type and fill amount, draws nothing.
using UnityEngine;

public class UISprite : UIWidget
{
	public enum Type
	{
		Simple,
		Sliced,
		Tiled,
		Filled,
	}

	Type mType = Type.Simple;
	float mFillAmount = 1f;

	public UIAtlas atlas { get; set; }

	public string spriteName { get; set; }

	public virtual Type type
	{
		get { return mType; }
		set { mType = value; }
	}

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}
