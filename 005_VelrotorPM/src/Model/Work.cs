/*
 * A non-negative amount of work in hours, days, weeks or months, rounded to ten decimal places,
 * with no way to change it after construction. ConvertTo changes the unit by going through hours.
 * It uses either fixed absolute factors (24-hour days, 7-day weeks, 30-day months) or a scheduling
 * calendar's working factors. Parsing and formatting go through Length, mapping between the four
 * WorkUnit values and the matching working LengthUnit values. Equals and GetHashCode compare unit
 * and value directly, so 1 day and 8 hours are not equal.
 */
using System;
using Velrotor.PM.Model.Time;

namespace Velrotor.PM.Model
{
    [Serializable()]
    public class Work : ICloneable
    {
        private WorkUnit unit;
        private decimal value;

        public Work(WorkUnit unit, decimal value)
        {
            // Negative amounts are rejected. Rounding to 10 decimals means values that differ only
            // beyond the tenth place are stored as the same value, so 1/3 becomes 0.3333333333.
            if (value < 0)
                throw new ArgumentException();

            this.value = Math.Round(value, 10);
            this.unit = unit;
        }

        public Work(decimal hours): this(WorkUnit.Hour, hours) { }

        public WorkUnit Unit
        {
            get { return this.unit; }
        }

        public decimal Value
        {
            get { return this.value; }
        }

        /// <summary>
        /// Scales the value to hours first; each goto case then falls into the Hour branch, which
        /// divides down to the target unit. Absolute example: 2 days becomes 48 hours, then 48/168
        /// week, which the constructor rounds to 0.2857142857. Working example with the default
        /// 8-hour, 5-day calendar: 2 days becomes 16 hours, then 0.4 week.
        /// </summary>
        public Work ConvertTo(WorkUnit unit, bool absolute, ISchedulingCalendar calendar)
        {
            decimal v = this.value;
            // The calendar is read only on the working path, so it may be null when absolute is
            // true.
            if (absolute)
            {
                switch (this.unit)
                {
                    case WorkUnit.Day:
                        v *= 24;
                        goto case WorkUnit.Hour;

                    case WorkUnit.Month:
                        v *= 30 * 24;
                        goto case WorkUnit.Hour;

                    case WorkUnit.Week:
                        v *= 7 * 24;
                        goto case WorkUnit.Hour;

                    case WorkUnit.Hour:
                        {
                            switch (unit)
                            {
                                case WorkUnit.Hour:
                                    break;

                                case WorkUnit.Day:
                                    v /= 24;
                                    break;

                                case WorkUnit.Month:
                                    v /= 30 * 24;
                                    break;

                                case WorkUnit.Week:
                                    v /= 7 * 24;
                                    break;
                                default:
                                    throw new ArgumentException();

                            }
                        }
                        break;

                    default:
                        throw new ArgumentException();
                }
            }
            else
            {
                switch (this.unit)
                {
                    case WorkUnit.Day:
                        v *= calendar.HoursInDay;
                        goto case WorkUnit.Hour;

                    case WorkUnit.Month:
                        v *= calendar.HoursInDay * calendar.DaysInMonth;
                        goto case WorkUnit.Hour;

                    case WorkUnit.Week:
                        v *= calendar.HoursInDay * calendar.DaysInWeek;
                        goto case WorkUnit.Hour;

                    case WorkUnit.Hour:
                        {
                            switch (unit)
                            {
                                case WorkUnit.Hour:
                                    break;

                                case WorkUnit.Day:
                                    v /= calendar.HoursInDay;
                                    break;

                                case WorkUnit.Month:
                                    v /= calendar.HoursInDay * calendar.DaysInMonth;
                                    break;

                                case WorkUnit.Week:
                                    v /= calendar.HoursInDay * calendar.DaysInWeek;
                                    break;

                                default:
                                    throw new ArgumentException();
                            }
                        }
                        break;

                    default:
                        throw new ArgumentException();
                }
            }

            return new Work(unit, v);
        }

        /// <summary>
        /// Mixed units throw rather than convert. The result takes w's unit, which at this point
        /// equals this one.
        /// </summary>
        public Work Add(Work w)
        {
            if (unit != w.Unit)
                throw new ArgumentException();

            return new Work(w.Unit, w.Value + value);
        }

        /// <summary>
        /// Parses through Length with hours as the default unit, then accepts only working Day,
        /// Hour, Week and Month. Absolute lengths, minutes and years return false. Any other
        /// non-absolute unit throws instead of returning false.
        /// </summary>
        public static bool TryParse(string s, out Work result)            
        {
            result = null;

            Length l;
            if (!Length.TryParse(s, LengthUnit.Hour, out l))
                return false;

            if (l.IsAbsolute)
                return false;

            WorkUnit unit;
            switch (l.Unit)
            {
                case LengthUnit.Day:
                    unit = WorkUnit.Day;
                    break;

                case LengthUnit.Hour:
                    unit = WorkUnit.Hour;
                    break;

                case LengthUnit.Minute:
                    return false;

                case LengthUnit.Month:
                    unit = WorkUnit.Month;
                    break;

                case LengthUnit.Week:
                    unit = WorkUnit.Week;
                    break;

                case LengthUnit.Year:
                    return false;

                default:
                    throw new ArgumentException();
                    
            }

            result = new Work(unit, l.Value);
            return true;
        }

        /// <summary>
        /// Public and static, so changing it alters the default format of every Work. If it is set
        /// to null, ToString falls back to "s".
        /// </summary>
        public static string DefaultFormat = "#,##0.### s";

        public string ToLongString()
        {
            return ToString("l");
        }

        public override string ToString()
        {
            return ToString(null);          
        }

        /// <summary>
        /// The format string is passed straight to Length.ToString after the unit is mapped.
        /// ToLongString passes "l".
        /// </summary>
        public string ToString(string format)
        {
            if (format == null)
                format = DefaultFormat;

            if (format == null)
                format = "s";

            LengthUnit unit;
            switch (this.unit)
            { 
                case WorkUnit.Day:
                    unit = LengthUnit.Day;
                    break;

                case WorkUnit.Hour:
                    unit = LengthUnit.Hour;
                    break;

                case WorkUnit.Month:
                    unit = LengthUnit.Month;
                    break;

                case WorkUnit.Week:
                    unit = LengthUnit.Week;
                    break;

                default:
                    throw new ArgumentException();
            }

            return new Length(unit, value).ToString(format);
        }

        /// <summary>
        /// Unit and value must both match, with no conversion between them, so 24 hours and 1 day
        /// are not equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (!(obj is Work))
                return false;

            Work d = obj as Work;
            if (unit != d.Unit)
                return false;

            return value == d.Value;
        }

        /// <summary>
        /// Static helper that hides object.Equals(object, object) for calls made through Work. It
        /// handles nulls and reference identity first, then defers to the instance Equals.
        /// </summary>
        public static bool Equals(object obj1, object obj2)
        {
            if ((obj1 == null) && (obj2 == null))
                return true;

            if ((obj2 == null) || (obj1 == null))
                return false;

            if (obj1 == obj2)
                return true;

            if (!(obj1 is Work))
                return false;

            return (obj1 as Work).Equals(obj2);
        }

        /// <summary>
        /// Uses the same two fields as Equals, so equal works hash alike. Decimal hashing gives 1.0
        /// and 1.00 the same code, matching decimal ==.
        /// </summary>
        public override int GetHashCode()
        {
            return unit.GetHashCode() ^ value.GetHashCode();
        }

        #region ICloneable Members

        /// <summary>
        /// Goes through the constructor, which re-checks and re-rounds a value that is already
        /// valid.
        /// </summary>
        public object Clone()
        {
            return new Work(unit, value);
        }

        #endregion
    }
}
