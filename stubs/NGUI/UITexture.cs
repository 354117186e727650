// Stand-in for NGUI (Tasharen) UITexture: keeps material, texture and shader, draws nothing.
using UnityEngine;

public class UITexture : UIWidget
{
	Texture mTexture;

	public Material material { get; set; }

	public Shader shader { get; set; }

	public Texture mainTexture
	{
		get { return mTexture != null ? mTexture : (material != null ? material.mainTexture : null); }
		set
		{
			mTexture = value;
			if (material != null) material.mainTexture = value;
		}
	}
}
