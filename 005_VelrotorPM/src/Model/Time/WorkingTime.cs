/*
 * One day's working hours as a list of shifts, with methods that measure working hours between two
 * times, step a number of working hours forward or back, and find the nearest working time. These
 * methods stop early or walk the list from either end, so the shifts must be in ascending time
 * order.
 */
using System;

namespace Velrotor.PM.Model.Time
{
	[Serializable]
	public class WorkingTime : ICloneable
	{
		private ShiftCollection shifts;

		public WorkingTime()
		{
			this.shifts = new ShiftCollection();
		}

		public static WorkingTime DefaultWorkingTime
		{
			get
			{
				// A new instance is built on each read: 8:00–12:00 and 13:00–17:00, 8 hours in
				// all. Callers can change the result freely.
				WorkingTime result = new WorkingTime();
				result.Shifts.Add(new Shift(new TimeSpan(8, 0, 0), new TimeSpan(12, 0, 0)));
				result.Shifts.Add(new Shift(new TimeSpan(13, 0, 0), new TimeSpan(17, 0, 0)));
				return result;
			}
		}

		public ShiftCollection Shifts
		{
			get
			{
				return this.shifts;
			}
		}

		public double TotalHours
		{
			get
			{
				double result = 0;
				foreach (Shift shift in this.shifts)
				{
					result += (shift.TotalHours);
				}
				return result;
			}
		}

		/// <summary>
		/// True when the range overlaps any shift, either by covering its start, covering its end,
		/// or lying inside it. With the default shifts, 12:00–13:00 gives false.
		/// </summary>
		internal bool IsWorkingTimeBetween(TimeSpan startTime, TimeSpan endTime)
		{
			foreach (Shift shift in this.shifts)
			{
				if ((startTime <= shift.TimeFrom) && (endTime > shift.TimeFrom))
				{
					return true;
				}
				if ((endTime >= shift.TimeTo) && (startTime < shift.TimeTo))
				{
					return true;
				}
				if ((startTime >= shift.TimeFrom) && (endTime <= shift.TimeTo))
				{
					return true;
				}
			}
			return false;
		}

		public double GetHoursBetween(TimeSpan start, TimeSpan finish)
		{
			if (start > finish) return GetHoursBetween(finish, start);

			double result = 0;
			foreach (Shift shift in this.shifts)
			{
				if (shift.TimeTo <= start) continue;
				// Because the shifts are in ascending order, none after this one can overlap. With
				// the default shifts, 10:00 to 14:00 sums 2 hours plus 1, giving 3.
				if (shift.TimeFrom >= finish) break;

				TimeSpan intervalStart = shift.TimeFrom < start ? start : shift.TimeFrom;
				TimeSpan intervalFinish = shift.TimeTo > finish ? finish : shift.TimeTo;
				result += (intervalFinish - intervalStart).TotalHours;
			}
			return result;
		}

		/// <summary>
		/// Steps over the gaps between shifts. Forward from 10:00 by 5 on the default day, 2 hours
		/// reach 12:00 and the other 3 run from 13:00, giving 16:00. Backward from 15:00 by 4 gives
		/// 10:00.
		/// </summary>
		public TimeSpan AddHours(TimeSpan start, double count)
		{
			double hours = start.TotalHours;

			if (count >= 0)
			{
				foreach (Shift shift in this.Shifts)
				{
					// The test uses the original start, not the running hours.
					if (start.TotalHours <= shift.HourTo)
					{
						double intervalStart = shift.HourFrom < hours ? hours : shift.HourFrom;
						double intervalFinish = shift.HourTo;
						double intervalHours = intervalFinish - intervalStart;
						if (intervalHours >= count)
						{
							hours = intervalStart + count;
							count = 0;
							break;
						}
						else
						{
							hours = shift.HourTo;
							count -= intervalHours;
						}
					}
				}
				// Hours that do not fit before the last shift ends throw. The 0.001 allowance
				// absorbs floating-point leftovers.
				if (count > 0.001)
					throw new ArgumentException();
			}
			else
			{
				// Backwards counting starts from start; shifts that begin after it are skipped.
				count = -count;
				for (int i = this.Shifts.Count - 1; i >= 0; i--)
				{
					Shift shift = this.Shifts[i];
					if (shift.HourFrom > start.TotalHours) continue;
					double intervalStart = shift.HourFrom;
					double intervalFinish = shift.HourTo > hours ? hours : shift.HourTo;
					double intervalHours = intervalFinish - intervalStart;
					if (intervalHours >= count)
					{
						hours = intervalFinish - count;
						count = 0;
						break;
					}
					else
					{
						hours = shift.HourFrom;
						count -= intervalHours;
					}
				}
				// Hours left over before the first shift are an error too.
				if (count > 0.001)
					throw new ArgumentException();
			}

			// Clamped to a single day before converting back to a time of day; the end of a shift
			// at 24:00 stays 24:00.
			hours = Math.Min(hours, 24);
			hours = Math.Max(hours, 0);

			return TimeSpan.FromHours(hours);
		}
		
		/// <summary>
		/// A time inside a shift is returned as is, except at the shift's start when searching
		/// backwards or its end when searching forwards. Otherwise the nearest shift end before or
		/// shift start after is taken. On the default day, 12:30 gives 13:00 forward and 12:00
		/// backward, and 17:00 forward gives false.
		/// </summary>
		public bool TryGetNearestWorkingTime(TimeSpan time, bool searchBackwards, out TimeSpan result)
		{
			result = TimeSpan.Zero;
			if (TotalHours == 0) return false;
			
			foreach (Shift shift in this.shifts)
			{
				if (shift.TimeFrom <= time && shift.TimeTo >= time)
				{
					if (searchBackwards)
					{
						if (shift.TimeFrom == time) continue;
					}
					else
					{
						if (shift.TimeTo == time) continue;
					}
					
					result = time;
					return true;
				}
			}
			
			if (searchBackwards)
			{
				for (int i = shifts.Count - 1; i >= 0; i--)
				{
					if (shifts[i].TimeTo <= time)
					{
						result = shifts[i].TimeTo;
						return true;
					}
				}
			}
			else
			{
				for (int i = 0; i < shifts.Count; i++)
				{
					if (shifts[i].TimeFrom >= time)
					{
						result = shifts[i].TimeFrom;
						return true;
					}
				}
			}
			
			return false;
		}

		/// <summary>
		/// Shifts are compared pairwise in order by start and length, which together fix the end.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			if (!(obj is WorkingTime)) return false;
			WorkingTime o = obj as WorkingTime;
			if (o.Shifts.Count != this.shifts.Count)
				return false;

			int i = 0;
			foreach (Shift shift0 in this.shifts)
			{
				Shift shift1 = o.Shifts[i];
				if (shift0.TotalHours != shift1.TotalHours)
					return false;
				if (shift0.HourFrom != shift1.HourFrom)
					return false;
				i++;
			}
			return true;
		}

		/// <summary>
		/// Two nulls are equal and a single null is not. Otherwise the instance Equals decides.
		/// </summary>
		public static bool Equals(object obj1, object obj2)
		{
			if (obj1 == null && obj2 == null) return true;
			if (obj2 == null || obj1 == null) return false;
			if (obj1 == obj2) return true;
			if (!(obj1 is WorkingTime)) return false;
			return (obj1 as WorkingTime).Equals(obj2);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		#region ICloneable Members

		/// <summary>
		/// Each shift is copied into a new Shift, so edits to the clone's shifts leave this
		/// instance alone.
		/// </summary>
		public object Clone()
		{
			WorkingTime result = new WorkingTime();
			foreach (Shift shift in this.shifts)
			{
				// Copied through the setters, which take a reversed shift as it stands.
				Shift copy = new Shift(TimeSpan.Zero, TimeSpan.Zero);
				copy.TimeFrom = shift.TimeFrom;
				copy.TimeTo = shift.TimeTo;
				result.Shifts.Add(copy);
			}
			return result;
		}

		#endregion
	}
	
	/// <summary>
	/// WorkingTime values keyed by day of week instead of by date.
	/// </summary>
	[Serializable]
	public class WorkingDayOfWeekCollection : Velrotor.Collections.SortedDictionaryBase<DayOfWeek, WorkingTime>
	{
		public WorkingDayOfWeekCollection() : base() {}
	}
}
