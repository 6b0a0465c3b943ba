using System;
using System.Collections.Generic;
using System.Globalization;

namespace Velrotor.PM.Model.Time
{
	/// <summary>
	/// Working time by date exception, weekday and base calendar, walked forwards and backwards
	/// day by day, plus calendar-unit arithmetic for the timescale.
	/// </summary>
	[Serializable]
	public abstract class WorkingCalendarBase : IWorkingCalendar
	{
		#region Fields

		/// <summary>
		/// A walk gives up after this many days in a row without working time, so a calendar with
		/// no working day cannot loop forever.
		/// </summary>
		private const int MaxNonworkingDays = 3660;

		private static readonly TimeSpan EndOfDay = TimeSpan.FromHours(24);

		private WorkingDayCollection days;
		private WorkingDayOfWeekCollection daysOfWeek;
		private WorkingTime defaultWorkingTime;
		private DayOfWeek firstDayOfWeek;
		private IWorkingCalendar baseCalendar;

		[field: NonSerialized]
		public event EventHandler FirstDayOfWeekChanged;

		[field: NonSerialized]
		public event EventHandler BaseCalendarChanged;

		#endregion

		#region Constructors

		protected WorkingCalendarBase()
		{
			days = new WorkingDayCollection();
			daysOfWeek = new WorkingDayOfWeekCollection();
			defaultWorkingTime = WorkingTime.DefaultWorkingTime;
			firstDayOfWeek = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Monday to Friday with the default working hours; a new instance on every read.
		/// </summary>
		public static WorkingCalendarBase DefaultCalendar
		{
			get { return SchedulingCalendar.DefaultCalendar; }
		}

		public WorkingDayCollection Days
		{
			get { return days; }
		}

		public WorkingDayOfWeekCollection DaysOfWeek
		{
			get { return daysOfWeek; }
		}

		/// <summary>
		/// Weekdays that held the old default hours take the new ones, so a change of the default
		/// reaches the schedule.
		/// </summary>
		public WorkingTime DefaultWorkingTime
		{
			get { return defaultWorkingTime; }
			set
			{
				WorkingTime oldValue = defaultWorkingTime;
				defaultWorkingTime = value;
				if (oldValue != null && value != null && !oldValue.Equals(value))
				{
					foreach (DayOfWeek day in new List<DayOfWeek>(daysOfWeek.Keys))
					{
						if (oldValue.Equals(daysOfWeek[day]))
						{
							daysOfWeek[day] = value.Clone() as WorkingTime;
						}
					}
				}
			}
		}

		public DayOfWeek FirstDayOfWeek
		{
			get { return firstDayOfWeek; }
			set
			{
				if (firstDayOfWeek != value)
				{
					firstDayOfWeek = value;
					if (FirstDayOfWeekChanged != null)
					{
						FirstDayOfWeekChanged(this, new EventArgs());
					}
				}
			}
		}

		public IWorkingCalendar BaseCalendar
		{
			get { return baseCalendar; }
			set
			{
				if (baseCalendar != value)
				{
					baseCalendar = value;
					if (BaseCalendarChanged != null)
					{
						BaseCalendarChanged(this, new EventArgs());
					}
				}
			}
		}

		#endregion

		#region Working time

		/// <summary>
		/// The date's own entry, else the weekday's, else the base calendar's; null when none of
		/// them knows the day.
		/// </summary>
		public WorkingTime GetWorkingTime(DateTime date)
		{
			WorkingTime result;
			if (days.TryGetValue(date.Date, out result))
			{
				return result;
			}
			if (daysOfWeek.TryGetValue(date.DayOfWeek, out result))
			{
				return result;
			}
			if (baseCalendar != null)
			{
				return baseCalendar.GetWorkingTime(date);
			}
			return null;
		}

		private double GetDayHours(DateTime date)
		{
			WorkingTime time = GetWorkingTime(date);
			return time == null ? 0 : time.TotalHours;
		}

		/// <summary>
		/// Walks working time forwards (hours &gt; 0) or backwards (hours &lt; 0). A result may end
		/// exactly at a shift end, so 8:00 plus 8 hours is 17:00 of the same day. Without any
		/// working time ahead, start is returned.
		/// </summary>
		public DateTime AddHours(DateTime start, double hours)
		{
			const double epsilon = 0.000001;
			DateTime day = start.Date;
			int idleDays = 0;

			if (hours >= 0)
			{
				TimeSpan from = start.TimeOfDay;
				while (true)
				{
					WorkingTime time = GetWorkingTime(day);
					double available = time == null ? 0 : time.GetHoursBetween(from, EndOfDay);
					if (available > 0 && hours <= available + epsilon)
					{
						TimeSpan result = time.AddHours(from, Math.Min(hours, available));
						// a result of 24:00 is 0:00 of the next day
						return result == TimeSpan.Zero && hours > 0 ? day.AddDays(1) : day.Add(result);
					}
					if (hours <= epsilon)
					{
						return day.Add(from);
					}
					hours -= available;
					idleDays = available > 0 ? 0 : idleDays + 1;
					if (idleDays > MaxNonworkingDays)
					{
						return start;
					}
					day = day.AddDays(1);
					from = TimeSpan.Zero;
				}
			}
			else
			{
				hours = -hours;
				TimeSpan to = start.TimeOfDay;
				while (true)
				{
					WorkingTime time = GetWorkingTime(day);
					double available = time == null ? 0 : time.GetHoursBetween(TimeSpan.Zero, to);
					if (available > 0 && hours <= available + epsilon)
					{
						// counted forwards from midnight to the point that leaves 'hours' before 'to'
						return day.Add(time.AddHours(TimeSpan.Zero, Math.Max(available - hours, 0)));
					}
					hours -= available;
					idleDays = available > 0 ? 0 : idleDays + 1;
					if (idleDays > MaxNonworkingDays)
					{
						return start;
					}
					day = day.AddDays(-1);
					to = EndOfDay;
				}
			}
		}

		/// <summary>
		/// Working hours from start to finish; negative when finish is before start.
		/// </summary>
		public double GetHoursBetween(DateTime start, DateTime finish)
		{
			if (finish < start)
			{
				return -GetHoursBetween(finish, start);
			}

			double result = 0;
			for (DateTime day = start.Date; day <= finish; day = day.AddDays(1))
			{
				WorkingTime time = GetWorkingTime(day);
				if (time == null)
				{
					continue;
				}
				TimeSpan from = day == start.Date ? start.TimeOfDay : TimeSpan.Zero;
				TimeSpan to = day == finish.Date ? finish.TimeOfDay : EndOfDay;
				if (from < to)
				{
					result += time.GetHoursBetween(from, to);
				}
			}
			return result;
		}

		/// <summary>
		/// The time itself when it is working time, else the next shift start (forwards) or the
		/// previous shift end (backwards), on this day or the nearest working day.
		/// </summary>
		public DateTime GetNearestWorkingTime(DateTime time, bool searchBackwards)
		{
			DateTime day = time.Date;
			TimeSpan timeOfDay = time.TimeOfDay;
			TimeSpan result;

			for (int i = 0; i <= MaxNonworkingDays; i++)
			{
				WorkingTime workingTime = GetWorkingTime(day);
				if (workingTime != null && workingTime.TryGetNearestWorkingTime(timeOfDay, searchBackwards, out result))
				{
					return day.Add(result);
				}
				if (searchBackwards)
				{
					day = day.AddDays(-1);
					timeOfDay = EndOfDay;
				}
				else
				{
					day = day.AddDays(1);
					timeOfDay = TimeSpan.Zero;
				}
			}
			return time;
		}

		public bool IsWorkingTimeBetween(DateTime start, DateTime finish)
		{
			for (DateTime day = start.Date; day < finish; day = day.AddDays(1))
			{
				WorkingTime time = GetWorkingTime(day);
				if (time == null || time.TotalHours == 0)
				{
					continue;
				}
				TimeSpan from = day == start.Date ? start.TimeOfDay : TimeSpan.Zero;
				TimeSpan to = day == finish.Date ? finish.TimeOfDay : EndOfDay;
				if (from < to && time.IsWorkingTimeBetween(from, to))
				{
					return true;
				}
			}
			return false;
		}

		#endregion

		#region Calendar units

		public DateTime AddTime(DateTime time, TimeUnit unit, double count)
		{
			switch (unit)
			{
				case TimeUnit.Minute:
					return time.AddMinutes(count);
				case TimeUnit.Hour:
					return time.AddHours(count);
				case TimeUnit.Day:
					return time.AddDays(count);
				case TimeUnit.Week:
					return time.AddDays(count * 7);
				case TimeUnit.Month:
					return AddMonths(time, count);
				case TimeUnit.Quarter:
					return AddMonths(time, count * 3);
				case TimeUnit.Half:
					return AddMonths(time, count * 6);
				case TimeUnit.Year:
					return AddMonths(time, count * 12);
				default:
					throw new ArgumentException();
			}
		}

		public double GetTimeBetween(DateTime start, DateTime finish, TimeUnit unit)
		{
			switch (unit)
			{
				case TimeUnit.Minute:
					return (finish - start).TotalMinutes;
				case TimeUnit.Hour:
					return (finish - start).TotalHours;
				case TimeUnit.Day:
					return (finish - start).TotalDays;
				case TimeUnit.Week:
					return (finish - start).TotalDays / 7;
				case TimeUnit.Month:
					return GetMonthsBetween(start, finish);
				case TimeUnit.Quarter:
					return GetMonthsBetween(start, finish) / 3;
				case TimeUnit.Half:
					return GetMonthsBetween(start, finish) / 6;
				case TimeUnit.Year:
					return GetMonthsBetween(start, finish) / 12;
				default:
					throw new ArgumentException();
			}
		}

		/// <summary>
		/// Whole months by DateTime.AddMonths, the fraction as a share of the month that follows,
		/// so 1.5 months from 1 Feb is 1 Mar plus half of March.
		/// </summary>
		public DateTime AddMonths(DateTime date, double count)
		{
			int months = (int)Math.Floor(count);
			DateTime from = date.AddMonths(months);
			double fraction = count - months;
			if (fraction == 0)
			{
				return from;
			}
			DateTime to = date.AddMonths(months + 1);
			return from.AddTicks((long)Math.Round((to - from).Ticks * fraction));
		}

		/// <summary>
		/// The inverse of AddMonths; negative when finish is before start.
		/// </summary>
		public double GetMonthsBetween(DateTime start, DateTime finish)
		{
			int months = (finish.Year - start.Year) * 12 + finish.Month - start.Month;
			while (months > -120000 && start.AddMonths(months) > finish)
			{
				months--;
			}
			while (months < 120000 && start.AddMonths(months + 1) <= finish)
			{
				months++;
			}
			DateTime from = start.AddMonths(months);
			DateTime to = start.AddMonths(months + 1);
			return months + (double)(finish - from).Ticks / (to - from).Ticks;
		}

		public bool IsStart(DateTime time, TimeUnit unit)
		{
			return time == GetStart(time, unit);
		}

		/// <summary>
		/// Floors the time to the unit; weeks start on FirstDayOfWeek, quarters in January, April,
		/// July and October, halves in January and July.
		/// </summary>
		public DateTime GetStart(DateTime time, TimeUnit unit)
		{
			switch (unit)
			{
				case TimeUnit.Minute:
					return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, 0);
				case TimeUnit.Hour:
					return new DateTime(time.Year, time.Month, time.Day, time.Hour, 0, 0);
				case TimeUnit.Day:
					return time.Date;
				case TimeUnit.Week:
					return time.Date.AddDays(-(((int)time.DayOfWeek - (int)firstDayOfWeek + 7) % 7));
				case TimeUnit.Month:
					return new DateTime(time.Year, time.Month, 1);
				case TimeUnit.Quarter:
					return new DateTime(time.Year, (time.Month - 1) / 3 * 3 + 1, 1);
				case TimeUnit.Half:
					return new DateTime(time.Year, (time.Month - 1) / 6 * 6 + 1, 1);
				case TimeUnit.Year:
					return new DateTime(time.Year, 1, 1);
				default:
					throw new ArgumentException();
			}
		}

		/// <summary>
		/// Floors the time to a block of countFilter units counted inside the next larger unit,
		/// e.g. 15 minutes within the hour, 6 hours within the day, 2 months within the year;
		/// years are counted from year 0.
		/// </summary>
		public DateTime GetStart(DateTime time, TimeUnit unit, int countFilter)
		{
			if (countFilter <= 1)
			{
				return GetStart(time, unit);
			}
			switch (unit)
			{
				case TimeUnit.Minute:
					return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute / countFilter * countFilter, 0);
				case TimeUnit.Hour:
					return new DateTime(time.Year, time.Month, time.Day, time.Hour / countFilter * countFilter, 0, 0);
				case TimeUnit.Day:
					return new DateTime(time.Year, time.Month, (time.Day - 1) / countFilter * countFilter + 1);
				case TimeUnit.Week:
					{
						DateTime week = GetStart(time, TimeUnit.Week);
						long weeks = (week - GetStart(DateTime.MinValue.AddDays(7), TimeUnit.Week)).Days / 7;
						return week.AddDays(-7 * (weeks % countFilter));
					}
				case TimeUnit.Month:
					return new DateTime(time.Year, (time.Month - 1) / countFilter * countFilter + 1, 1);
				case TimeUnit.Quarter:
					return new DateTime(time.Year, ((time.Month - 1) / 3) / countFilter * countFilter * 3 + 1, 1);
				case TimeUnit.Half:
					return new DateTime(time.Year, ((time.Month - 1) / 6) / countFilter * countFilter * 6 + 1, 1);
				case TimeUnit.Year:
					return new DateTime(Math.Max(1, time.Year / countFilter * countFilter), 1, 1);
				default:
					throw new ArgumentException();
			}
		}

		/// <summary>
		/// ISO 8601: weeks start on Monday and week 1 holds the year's first Thursday.
		/// </summary>
		public int GetIso8601WeekOfYear(DateTime time)
		{
			DayOfWeek day = CultureInfo.InvariantCulture.Calendar.GetDayOfWeek(time);
			if (day >= DayOfWeek.Monday && day <= DayOfWeek.Wednesday)
			{
				time = time.AddDays(3);
			}
			return CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(time, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// A copy of the runtime type whose days, weekdays and default hours can be changed
		/// without touching this calendar; event handlers are not copied.
		/// </summary>
		public virtual object Clone()
		{
			WorkingCalendarBase clone = MemberwiseClone() as WorkingCalendarBase;
			clone.FirstDayOfWeekChanged = null;
			clone.BaseCalendarChanged = null;
			clone.defaultWorkingTime = defaultWorkingTime.Clone() as WorkingTime;
			clone.days = new WorkingDayCollection();
			foreach (DateTime date in days.Keys)
			{
				clone.days.Add(date, days[date].Clone() as WorkingTime);
			}
			clone.daysOfWeek = new WorkingDayOfWeekCollection();
			foreach (DayOfWeek day in daysOfWeek.Keys)
			{
				clone.daysOfWeek.Add(day, daysOfWeek[day].Clone() as WorkingTime);
			}
			return clone;
		}

		#endregion
	}
}
