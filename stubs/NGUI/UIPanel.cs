// Stand-in for NGUI (Tasharen) UIPanel: keeps alpha and clip range, draws nothing.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	float mAlpha = 1f;

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public Vector4 clipRange { get; set; }
}
