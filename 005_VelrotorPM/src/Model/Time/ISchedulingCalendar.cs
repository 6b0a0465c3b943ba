/*
 * Working calendar that also holds settable hours-per-day, days-per-week and days-per-month
 * values, and adds or measures Length spans between dates.
 */
using System;

namespace Velrotor.PM.Model.Time
{
	public interface ISchedulingCalendar : IWorkingCalendar, ICalendar, ICloneable
	{
		decimal HoursInDay
		{
			get;
			set;
		}
		decimal DaysInWeek
		{
			get;
			set;
		}
		decimal DaysInMonth
		{
			get;
			set;
		}
		DateTime AddLength(DateTime start, Length length);
		Length GetLength(DateTime start, DateTime finish, LengthUnit unit);
	}
}
