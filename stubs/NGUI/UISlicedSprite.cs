// Stand-in for NGUI (Tasharen) UISlicedSprite: the legacy sprite that is always of type Sliced.
public class UISlicedSprite : UISprite
{
	public override UISprite.Type type { get { return Type.Sliced; } }
}
