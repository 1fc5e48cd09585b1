	/// <summary>
	/// Holds a variant name and its float weight, stored as given.
	/// </summary>
	public class ABVariant
	{
		public string name;
		public float weight;

		public ABVariant(string n, float w)
		{
			name=n;
			weight=w;
		}
	}
