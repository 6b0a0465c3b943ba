/*
 * A working calendar that converts between dates and lengths. HoursInDay, DaysInWeek and
 * DaysInMonth turn the working units into hours. Working units go through the base class's
 * AddHours and GetHoursBetween, so only working time is counted. Absolute units use plain elapsed
 * time or calendar months. AddLength multiplies by the same factors that GetLength divides by.
 */
using System;

namespace Velrotor.PM.Model.Time
{
    [Serializable()]
    public class SchedulingCalendar : WorkingCalendarBase, ISchedulingCalendar
    {
        public SchedulingCalendar() { }

        /// <summary>
        /// Builds a new calendar on each read, so changes to the returned object never reach later
        /// reads. Monday to Friday get the default working time, and Saturday and Sunday get an
        /// empty WorkingTime. The factors are 8 hours a day, 5 days a week and 20 days a month.
        /// </summary>
        public static SchedulingCalendar DefaultCalendar
        {
            get
            {
                SchedulingCalendar c = new SchedulingCalendar();
                c.HoursInDay = 8;
                c.DaysInWeek = 5;
                c.DaysInMonth = 20;

                c.DaysOfWeek.Add(DayOfWeek.Monday, WorkingTime.DefaultWorkingTime);
                c.DaysOfWeek.Add(DayOfWeek.Tuesday, WorkingTime.DefaultWorkingTime);
                c.DaysOfWeek.Add(DayOfWeek.Wednesday, WorkingTime.DefaultWorkingTime);
                c.DaysOfWeek.Add(DayOfWeek.Thursday, WorkingTime.DefaultWorkingTime);
                c.DaysOfWeek.Add(DayOfWeek.Friday, WorkingTime.DefaultWorkingTime);
                c.DaysOfWeek.Add(DayOfWeek.Saturday, new WorkingTime());
                c.DaysOfWeek.Add(DayOfWeek.Sunday, new WorkingTime());
                c.DefaultWorkingTime = WorkingTime.DefaultWorkingTime;

                return c;
            }
        }

        /// <summary>
        /// Copies the three conversion factors onto the object from base.Clone. That object must be
        /// a SchedulingCalendar, or the as-cast yields null and the next line throws.
        /// </summary>
        public override object Clone()
        {
            SchedulingCalendar clone = base.Clone() as SchedulingCalendar;
            clone.HoursInDay = hoursInDay;
            clone.DaysInWeek = daysInWeek;
            clone.DaysInMonth = daysInMonth;
            return clone;
        }

        private decimal hoursInDay;
        private decimal daysInWeek;
        private decimal daysInMonth;

        public decimal HoursInDay
        {
            get { return hoursInDay; }
            set { hoursInDay = value; }
        }

        public decimal DaysInWeek
        {
            get { return daysInWeek; }
            set { daysInWeek = value; }
        }

        public decimal DaysInMonth
        {
            get { return daysInMonth; }
            set { daysInMonth = value; }
        }

        /// <summary>
        /// Working units become working hours before being added. On the default calendar, 2 weeks
        /// is 2 × 8 × 5 = 80 hours. A year is 12 months of daysInMonth days, so 1 year is 8 × 20 ×
        /// 12 = 1920 hours.
        /// </summary>
        public DateTime AddLength(DateTime start, Length length)
        {
            switch (length.Unit)
            { 
                case LengthUnit.Day:
                    return AddHours(start, Convert.ToDouble(length.Value * hoursInDay));

                case LengthUnit.Hour:
                    return AddHours(start, Convert.ToDouble(length.Value));

                case LengthUnit.Minute:
                    // This is decimal division, so 90 minutes becomes exactly 1.5 hours before the
                    // conversion to double.
                    return AddHours(start, Convert.ToDouble(length.Value / 60));

                case LengthUnit.Month:
                    return AddHours(start, Convert.ToDouble(length.Value * hoursInDay * daysInMonth));

                case LengthUnit.Week:
                    return AddHours(start, Convert.ToDouble(length.Value * hoursInDay * daysInWeek));

                case LengthUnit.Year:
                    return AddHours(start, Convert.ToDouble(length.Value * hoursInDay * daysInMonth * 12));

                // Absolute units ignore working time. Days, hours, minutes and weeks use plain
                // DateTime arithmetic, with a week counted as 7 days. Months and years go through
                // AddMonths, with a year counted as 12 months.
                case LengthUnit.AbsoluteDay:
                    return start.AddDays(Convert.ToDouble(length.Value));

                case LengthUnit.AbsoluteHour:
                    return start.AddHours(Convert.ToDouble(length.Value));

                case LengthUnit.AbsoluteMinute:
                    return start.AddMinutes(Convert.ToDouble(length.Value));

                case LengthUnit.AbsoluteMonth:
                    return AddMonths(start, Convert.ToDouble(length.Value));

                case LengthUnit.AbsoluteWeek:
                    return start.AddDays(Convert.ToDouble(length.Value * 7));

                case LengthUnit.AbsoluteYear:
                    return AddMonths(start, Convert.ToDouble(length.Value * 12));
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Measures working hours once, then divides by the same factors AddLength multiplies by.
        /// On the default calendar, 80 working hours is 10 days or 2 weeks. Absolute cases use the
        /// raw span instead. A zero factor makes the matching working case throw
        /// DivideByZeroException.
        /// </summary>
        public Length GetLength(DateTime start, DateTime finish, LengthUnit unit)
        {
            decimal workingHours = Convert.ToDecimal(GetHoursBetween(start, finish));

            switch (unit)
            { 
                case LengthUnit.Day:
                    return new Length(unit, workingHours / hoursInDay);

                case LengthUnit.Hour:
                    return new Length(unit, workingHours);

                case LengthUnit.Minute:
                    return new Length(unit, workingHours * 60);

                case LengthUnit.Month:
                    return new Length(unit, workingHours / hoursInDay / daysInMonth);

                case LengthUnit.Week:
                    return new Length(unit, workingHours / hoursInDay / daysInWeek);

                case LengthUnit.Year:
                    return new Length(unit, workingHours / hoursInDay / daysInMonth / 12);

                case LengthUnit.AbsoluteDay:
                    return new Length(unit, Convert.ToDecimal((finish - start).TotalDays));

                case LengthUnit.AbsoluteHour:
                    return new Length(unit, Convert.ToDecimal((finish - start).TotalHours));

                case LengthUnit.AbsoluteMinute:
                    return new Length(unit, Convert.ToDecimal((finish - start).TotalMinutes));

                case LengthUnit.AbsoluteMonth:
                    return new Length(unit, Convert.ToDecimal(GetMonthsBetween(start, finish)));

                case LengthUnit.AbsoluteWeek:
                    // Total days over 7, so a 10.5-day span gives 1.5 weeks.
                    return new Length(unit, Convert.ToDecimal((finish - start).TotalDays) / 7);

                case LengthUnit.AbsoluteYear:
                    return new Length(unit, Convert.ToDecimal(GetMonthsBetween(start, finish)) / 12);

                default:
                    throw new ArgumentException();
            }
        }
    }
}
