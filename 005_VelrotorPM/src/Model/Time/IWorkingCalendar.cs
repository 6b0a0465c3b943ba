/*
 * Calendar that defines working time through a default WorkingTime, per-date and per-weekday
 * collections and a base calendar, raising an event when the base changes. It answers queries
 * about working time near, on or between dates.
 */
using System;

namespace Velrotor.PM.Model.Time
{
	public interface IWorkingCalendar : ICalendar, ICloneable
	{
		event EventHandler BaseCalendarChanged;
		IWorkingCalendar BaseCalendar
		{
			get;
			set;
		}
		WorkingTime DefaultWorkingTime
		{
			get;
			set;
		}
		WorkingDayCollection Days
		{
			get;
		}
		WorkingDayOfWeekCollection DaysOfWeek
		{
			get;
		}

		DateTime GetNearestWorkingTime(DateTime time, bool searchBackwards);

		WorkingTime GetWorkingTime(DateTime date);

		bool IsWorkingTimeBetween(DateTime start, DateTime finish);

		double GetHoursBetween(DateTime start, DateTime finish);
	}
}
