// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture): each keeps the values set on it; no rendering.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget
{
	string mText = "";

	public Color effectColor = Color.black;
	public Font trueTypeFont;
	public FontStyle fontStyle = FontStyle.Normal;
	public int fontSize = 16;

	/// <summary>
	/// Null is kept as an empty string, as NGUI does.
	/// </summary>
	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}
