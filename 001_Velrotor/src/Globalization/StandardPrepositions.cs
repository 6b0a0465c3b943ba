namespace Velrotor.Globalization
{
	/// <summary>
	/// English prepositions for labels, such as the ends of a time range. Callers add the colon.
	/// </summary>
	public static class StandardPrepositions
	{
		public const string From = "From";
		public const string To = "To";
	}
}
