namespace Velrotor.Globalization
{
	/// <summary>
	/// English nouns for labels and column headers. Callers add the colon of a label.
	/// </summary>
	public static class StandardNouns
	{
		public const string Finish = "Finish";
		public const string Name = "Name";
		public const string Start = "Start";
	}
}
