using System;

namespace Velrotor.PM.Model.Time
{
	/// <summary>
	/// Calendar arithmetic by units of time. Clone gives a copy that can be changed without
	/// touching this calendar.
	/// </summary>
	public interface ICalendar : ICloneable
	{
		/// <summary>
		/// Raised when FirstDayOfWeek changes, because week starts found by GetStart and IsStart
		/// depend on it.
		/// </summary>
		event EventHandler FirstDayOfWeekChanged;

		DayOfWeek FirstDayOfWeek
		{
			get;
			set;
		}

		/// <summary>
		/// Adds the specified unit of time to the specified date according to the current calendar.
		/// </summary>
		/// <param name="time">date to add time to</param>
		/// <param name="unit">unit of time to add</param>
		/// <param name="count">amount of unit of time to add</param>
		/// <returns>resultant date</returns>
		DateTime AddTime(DateTime time, TimeUnit unit, double count);

		/// <summary>
		/// Returns the number of time units between two dates and times according to the current calendar.
		/// </summary>
		/// <param name="start">start of time to compare</param>
		/// <param name="finish">finish of time to compare</param>
		/// <param name="unit">time unit to compare with</param>
		/// <returns>number of time units between the comparison times</returns>
		double GetTimeBetween(DateTime start, DateTime finish, TimeUnit unit);

		/// <summary>
		/// Determines whether a date corresponds to the start of a time unit according to the current calendar
		/// </summary>
		/// <param name="time">date to test</param>
		/// <param name="unit">time unit to test for</param>
		/// <returns>whether or not the specified time corresponds to the start of the time unit</returns>
		bool IsStart(DateTime time, TimeUnit unit);

		/// <summary>
		/// Determines the start of a time unit containing a date according to the current calendar
		/// </summary>
		/// <param name="time">containing date</param>
		/// <param name="unit">containing time unit</param>
		/// <returns>date corresponding to the start of the time unit</returns>
		DateTime GetStart(DateTime time, TimeUnit unit);

		/// <summary>
		/// Overload of GetStart that also takes countFilter.
		/// </summary>
		DateTime GetStart(DateTime time, TimeUnit unit, int countFilter);

		/// <summary>
		/// Month count as a double, so it can include part of a month.
		/// </summary>
		double GetMonthsBetween(DateTime start, DateTime finish);

		/// <summary>
		/// Takes a fractional count, in the same way as AddTime.
		/// </summary>
		DateTime AddMonths(DateTime date, double count);

		/// <summary>
		/// ISO 8601 week number of the given date.
		/// </summary>
		int GetIso8601WeekOfYear(DateTime time);
	}
}
