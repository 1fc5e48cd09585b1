// Stand-in for the Facebook SDK's FBResult: the text of an answer.
public class FBResult
{
	readonly string text;

	public FBResult(string text)
	{
		this.text = text;
	}

	public string Text
	{
		get { return text; }
	}
}
