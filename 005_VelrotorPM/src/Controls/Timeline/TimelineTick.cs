namespace Velrotor.PM.Controls.Timeline
{
	/// <summary>
	/// Gridline keys for ticks of calendar periods. They share the TimelineGridlines dictionary
	/// with the (int)TimelineGridline keys, so they start above that enum's range.
	/// </summary>
	public static class TimelineTick
	{
		public const int Year = 100;
		public const int Semiyear = 101;
		public const int Quarter = 102;
		public const int Month = 103;
		public const int FirstWeekday = 104;
		public const int Quarter2 = 105;
		public const int Day = 106;
		public const int HolidayEnd = 107;
		public const int HolidayStart = 108;
	}
}
