// Stand-in for the Facebook SDK's FBResult: the answer of a Facebook call (JSON text, error or picture).
using UnityEngine;

public class FBResult
{
    public FBResult(string text, string error = null, Texture2D texture = null)
    {
        Text = text;
        Error = error;
        Texture = texture;
    }

    public string Text { get; private set; }

    public string Error { get; private set; }

    public Texture2D Texture { get; private set; }
}
