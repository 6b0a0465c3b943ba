namespace Velrotor.Globalization
{
	/// <summary>
	/// English adverbs for labels, such as the sides of a page margin. Callers add the colon.
	/// </summary>
	public static class StandardAdverbs
	{
		public const string Bottom = "Bottom";
		public const string Left = "Left";
		public const string Right = "Right";
		public const string Top = "Top";
	}
}
