// Stand-in for NGUI (Tasharen) UIWidget: base of the widgets; keeps colour, alpha and depth, draws nothing.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	Color mColor = Color.white;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int depth { get; set; }

	// Asks for a redraw; there is no drawing here.
	public void MarkAsChanged() { }
}
