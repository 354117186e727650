/*
 * Holds the label, picture and button references for the Facebook test screen.
 */
using UnityEngine;

public class TestFacebookController : MonoBehaviour {

	public UILabel label;
	public UITexture picture;

	public UIButton feed;

	public UIButton fbButton;
}
