/*
 * A sliced sprite that reports its type as Tiled, and it also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite
{
	public override UISprite.Type type { get { return Type.Tiled; } }
}
