// Stand-in for NGUI (Tasharen) UILabel: keeps its text, draws nothing.
public class UILabel : UIWidget
{
	public string text { get; set; } = "";
}
