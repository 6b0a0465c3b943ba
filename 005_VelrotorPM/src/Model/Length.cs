/*
 * Pairs a decimal amount with a LengthUnit to model a duration. Six of the units are fixed-length
 * absolute units, and the rest are scaled through a scheduling calendar. Every constructor with
 * arguments rounds the amount to ten decimal places, and Add, Inverse, ConvertTo and Clone each
 * return a new instance through that constructor, so the fields are set only when an instance is
 * built. TryParse reads text such as "3 days" with help from TryParseUnit, and ToString writes it
 * back using localized unit names, English plurals or Czech declensions. Equality compares the
 * unit and the stored amount without converting between units.
 */
namespace Velrotor.PM.Model
{
    using System;
    using System.Globalization;

    using Velrotor.PM.Model.Time;


    /// <summary>
    /// Represents length value.
    /// </summary>
    [Serializable]
    public sealed class Length : ICloneable
    {
        #region Private fields

        /// <summary>
        /// Written only by constructors; no member of the class changes unit or value afterwards.
        /// </summary>
        private LengthUnit unit;
        private decimal value;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="Length"/> class.
        /// </summary>
        public Length()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Length"/> class.
        /// </summary>
        public Length(decimal days)
            : this(LengthUnit.Day, days)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Length"/> class.
        /// </summary>
        public Length(LengthUnit unit, decimal value)
        {
            this.unit = unit;
            // Rounding keeps repeating quotients bounded: 1 AbsoluteMinute converted to
            // AbsoluteHour is 1/60, stored as 0.0166666667. The parameterless constructor skips
            // this step and leaves both fields at their default values.
            this.value = Math.Round(value, 10);
        }

        #endregion

        #region Properties

        /// <summary>
        /// True for the six fixed-length units, whose conversions in ConvertTo use constant factors
        /// instead of a calendar.
        /// </summary>
        public bool IsAbsolute
        {
            get
            {
                return IsAbsoluteUnit(unit);
            }
        }

        /// <summary>
        /// Gets the unit of the length.
        /// </summary>
        public LengthUnit Unit
        {
            get { return unit; }
        }

        /// <summary>
        /// Gets the length value.
        /// </summary>
        public decimal Value
        {
            get { return value; }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Takes the unit as an argument rather than reading the field, so ConvertTo can test the
        /// target unit as well as this instance's own.
        /// </summary>
        private bool IsAbsoluteUnit(LengthUnit unit)
        {
            return unit == LengthUnit.AbsoluteDay
                || unit == LengthUnit.AbsoluteHour
                || unit == LengthUnit.AbsoluteMinute
                || unit == LengthUnit.AbsoluteMonth
                || unit == LengthUnit.AbsoluteWeek
                || unit == LengthUnit.AbsoluteYear;
        }

        /// <summary>
        /// Maps a unit word to a LengthUnit. It tries the localized long resource names, then the
        /// short ones, and, only when the UI language is Czech, the declined Czech forms. It
        /// returns false when nothing matches. The comparisons are exact and case-sensitive, so
        /// matching depends on the caller passing lowercased text.
        /// </summary>
        private static bool TryParseUnit(string s, out LengthUnit unit)
        {
            // The out value must be assigned on every path; Day is what a false result leaves
            // behind, and TryParse ignores it then.
            unit = LengthUnit.Day;

            string language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

            // Under English or the invariant UI culture a trailing "s" is dropped, so "days"
            // compares as the singular resource text; any word ending in "s" loses that letter,
            // short names included.
            if (language == "en" || CultureInfo.CurrentUICulture == CultureInfo.InvariantCulture)
            {
                if (s.EndsWith("s"))
                    s = s.Substring(0, s.Length - 1);
            }

            // Long names are tried before short ones, and the first equal text decides the unit.
            if (s == Properties.Resources.Text_Day)
                unit = LengthUnit.Day;
            else if (s == Properties.Resources.Text_Hour)
                unit = LengthUnit.Hour;
            else if (s == Properties.Resources.Text_Minute)
                unit = LengthUnit.Minute;
            else if (s == Properties.Resources.Text_Month)
                unit = LengthUnit.Month;
            else if (s == Properties.Resources.Text_Week)
                unit = LengthUnit.Week;
            else if (s == Properties.Resources.Text_Year)
                unit = LengthUnit.Year;
            else if (s == Properties.Resources.Text_AbsoluteDay)
                unit = LengthUnit.AbsoluteDay;
            else if (s == Properties.Resources.Text_AbsoluteHour)
                unit = LengthUnit.AbsoluteHour;
            else if (s == Properties.Resources.Text_AbsoluteMinute)
                unit = LengthUnit.AbsoluteMinute;
            else if (s == Properties.Resources.Text_AbsoluteMonth)
                unit = LengthUnit.AbsoluteMonth;
            else if (s == Properties.Resources.Text_AbsoluteWeek)
                unit = LengthUnit.AbsoluteWeek;
            else if (s == Properties.Resources.Text_AbsoluteYear)
                unit = LengthUnit.AbsoluteYear;
            else if (s == Properties.Resources.Text_Day_Short)
                unit = LengthUnit.Day;
            else if (s == Properties.Resources.Text_Hour_Short)
                unit = LengthUnit.Hour;
            else if (s == Properties.Resources.Text_Minute_Short)
                unit = LengthUnit.Minute;
            else if (s == Properties.Resources.Text_Month_Short)
                unit = LengthUnit.Month;
            else if (s == Properties.Resources.Text_Week_Short)
                unit = LengthUnit.Week;
            else if (s == Properties.Resources.Text_Year_Short)
                unit = LengthUnit.Year;
            else if (s == Properties.Resources.Text_AbsoluteDay_Short)
                unit = LengthUnit.AbsoluteDay;
            else if (s == Properties.Resources.Text_AbsoluteHour_Short)
                unit = LengthUnit.AbsoluteHour;
            else if (s == Properties.Resources.Text_AbsoluteMinute_Short)
                unit = LengthUnit.AbsoluteMinute;
            else if (s == Properties.Resources.Text_AbsoluteMonth_Short)
                unit = LengthUnit.AbsoluteMonth;
            else if (s == Properties.Resources.Text_AbsoluteWeek_Short)
                unit = LengthUnit.AbsoluteWeek;
            else if (s == Properties.Resources.Text_AbsoluteYear_Short)
                unit = LengthUnit.AbsoluteYear;
            else
            {
                // In the Czech fallback a leading "a" marks the absolute variant, and only the
                // rest is matched against declined forms, so "adny" matches "dny" and is then
                // shifted to the absolute counterpart of Day.
                bool isAbsolute = s.StartsWith("a");
                string sr = isAbsolute ? s.Substring(1) : s;

                if (language == "cs")
                {
                    if (sr == "den" || sr == "dne" || sr == "dnů" || sr == "dny")
                        unit = LengthUnit.Day;
                    else if (sr == "hodina" || sr == "hodiny" || sr == "hodin")
                        unit = LengthUnit.Hour;
                    else if (sr == "minuta" || sr == "minut" || sr == "minuty")
                        unit = LengthUnit.Minute;
                    else if (sr == "měsíc" || sr == "měsíců" || sr == "měsíce")
                        unit = LengthUnit.Month;
                    else if (sr == "týden" || sr == "týdne" || sr == "týdnů" || sr == "týdny")
                        unit = LengthUnit.Week;
                    else if (sr == "rok" || sr == "roky" || sr == "roku" || sr == "roků" || sr == "let")
                        unit = LengthUnit.Year;
                    else
                        return false;

                    // Adding 6 relies on each absolute member of LengthUnit sitting six positions
                    // after its relative counterpart; reordering the enum would change which unit
                    // this shift produces.
                    if (s.StartsWith("a"))
                        unit = (LengthUnit)((int)unit + 6);
                }
                else
                    return false;
            }

            return true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a string that represents the current length using short unit format.
        /// </summary>
        public string ToShortString()
        {
            // The "s" format carries only the short-unit marker, so the number part falls back to
            // the pattern "#,##0.### " after the marker is removed.
            return ToString("s");
        }

        /// <summary>
        /// Returns a string that represents the current length using default format.
        /// </summary>
        public override string ToString()
        {
            // Null selects DefaultFormat, so the result follows whatever that shared field holds
            // at call time.
            return ToString(null);
        }

        /// <summary>
        /// Shared by every instance and writable from anywhere. Its last character must be "l" or
        /// "s", or ToString throws, and the rest is a decimal format string.
        /// </summary>
        public static string DefaultFormat = "#,##0.### s";

        /// <summary>
        /// The format's last character picks long ("l") or short ("s") unit names and is removed
        /// before the remainder formats the number; an empty remainder becomes "#,##0.### ". For
        /// 1234.5 days and "#,##0.### l" under English, the number part is "1,234.5 " (separators
        /// follow the current culture) and the day name gets a plural "s".
        /// </summary>
        public string ToString(string format)
        {
            bool shortUnit = true;

            if (format == null)
                format = DefaultFormat;

            if (format != null)
            {
                // Any other final character throws ArgumentException, including a format made only
                // of digit placeholders.
                if (format.EndsWith("l"))
                    shortUnit = false;
                else if (format.EndsWith("s"))
                    shortUnit = true;
                else
                    throw new ArgumentException();

                format = format.Substring(0, format.Length - 1);
            }

            if (format == null || format.Length == 0)
                format = "#,##0.### ";

            string unitStr = null;

            // Picks the resource text for the unit; an undefined enum value throws here, before
            // any language handling.
            switch (unit)
            {
                case LengthUnit.Day: unitStr = shortUnit ? Properties.Resources.Text_Day_Short : Properties.Resources.Text_Day; break;
                case LengthUnit.Hour: unitStr = shortUnit ? Properties.Resources.Text_Hour_Short : Properties.Resources.Text_Hour; break;
                case LengthUnit.Minute: unitStr = shortUnit ? Properties.Resources.Text_Minute_Short : Properties.Resources.Text_Minute; break;
                case LengthUnit.Month: unitStr = shortUnit ? Properties.Resources.Text_Month_Short : Properties.Resources.Text_Month; break;
                case LengthUnit.Week: unitStr = shortUnit ? Properties.Resources.Text_Week_Short : Properties.Resources.Text_Week; break;
                case LengthUnit.Year: unitStr = shortUnit ? Properties.Resources.Text_Year_Short : Properties.Resources.Text_Year; break;
                case LengthUnit.AbsoluteDay: unitStr = shortUnit ? Properties.Resources.Text_AbsoluteDay_Short : Properties.Resources.Text_AbsoluteDay; break;
                case LengthUnit.AbsoluteHour: unitStr = shortUnit ? Properties.Resources.Text_AbsoluteHour_Short : Properties.Resources.Text_AbsoluteHour; break;
                case LengthUnit.AbsoluteMinute: unitStr = shortUnit ? Properties.Resources.Text_AbsoluteMinute_Short : Properties.Resources.Text_AbsoluteMinute; break;
                case LengthUnit.AbsoluteMonth: unitStr = shortUnit ? Properties.Resources.Text_AbsoluteMonth_Short : Properties.Resources.Text_AbsoluteMonth; break;
                case LengthUnit.AbsoluteWeek: unitStr = shortUnit ? Properties.Resources.Text_AbsoluteWeek_Short : Properties.Resources.Text_AbsoluteWeek; break;
                case LengthUnit.AbsoluteYear: unitStr = shortUnit ? Properties.Resources.Text_AbsoluteYear_Short : Properties.Resources.Text_AbsoluteYear; break;
                default: throw new ArgumentException();
            }

            // The UI culture, which also selects the resource texts, decides which plural rules
            // apply.
            string language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

            if (shortUnit == false
                && (language == "en" || CultureInfo.CurrentUICulture == CultureInfo.InvariantCulture))
            {
                // The suffix is added only above one or at zero: 0 and 2 days get it, while 1 day
                // and 0.5 day stay singular.
                if (value > 1 || value == 0)
                    unitStr += "s";
            }
            // Do declinations
            else if (shortUnit == false && language == "cs")
            {
                // The Czech form follows the last digit of the integer part, with fractions and
                // the teens handled first. For 23 the last digit is 3, giving "dny"; for 15 and 112
                // the teens rule gives "dnů"; 2.5 is a fraction and gives "dne".
                bool fraction = value != (int)value;
                // The cast drops the fraction toward zero; a value outside the int range throws
                // OverflowException here.
                int valueInt = (int)value;
                // The last character of the integer's decimal string is the digit that selects the
                // form; for 123 that is "3".
                string numberSt = valueInt.ToString().Substring(valueInt.ToString().Length - 1);
                int number = int.Parse(numberSt);

                // Long Czech names replace the resource text entirely, and relative and absolute
                // units share each set of forms.
                switch (unit)
                {
                    case LengthUnit.Day:
                    case LengthUnit.AbsoluteDay:
                        if (fraction)
                            unitStr = "dne";
                        else if (valueInt % 100 >= 10 && valueInt % 100 <= 20)
                            unitStr = "dnů";
                        else if (number == 1)
                            unitStr = "den";
                        else if (number == 2 || number == 3 || number == 4)
                            unitStr = "dny";
                        else
                            unitStr = "dnů";
                        break;

                    case LengthUnit.Hour:
                    case LengthUnit.AbsoluteHour:
                        if (fraction)
                            unitStr = "hodiny";
                        else if (valueInt % 100 >= 10 && valueInt % 100 <= 20)
                            unitStr = "hodin";
                        else if (number == 1)
                            unitStr = "hodina";
                        else if (number == 2 || number == 3 || number == 4)
                            unitStr = "hodiny";
                        else
                            unitStr = "hodin";
                        break;

                    case LengthUnit.Minute:
                    case LengthUnit.AbsoluteMinute:
                        if (fraction)
                            unitStr = "minuty";
                        else if (valueInt % 100 >= 10 && valueInt % 100 <= 20)
                            unitStr = "minut";
                        else if (number == 1)
                            unitStr = "minuta";
                        else if (number == 2 || number == 3 || number == 4)
                            unitStr = "minuty";
                        else
                            unitStr = "minut";
                        break;

                    case LengthUnit.Month:
                    case LengthUnit.AbsoluteMonth:
                        if (fraction)
                            unitStr = "měsíce";
                        else if (valueInt % 100 >= 10 && valueInt % 100 <= 20)
                            unitStr = "měsíců";
                        else if (number == 1)
                            unitStr = "měsíc";
                        else if (number == 2 || number == 3 || number == 4)
                            unitStr = "měsíce";
                        else
                            unitStr = "měsíců";
                        break;

                    case LengthUnit.Week:
                    case LengthUnit.AbsoluteWeek:
                        if (fraction)
                            unitStr = "týdne";
                        else if (valueInt % 100 >= 10 && valueInt % 100 <= 20)
                            unitStr = "týdnů";
                        else if (number == 1)
                            unitStr = "týden";
                        else if (number == 2 || number == 3 || number == 4)
                            unitStr = "týdny";
                        else
                            unitStr = "týdnů";
                        break;

                    case LengthUnit.Year:
                    case LengthUnit.AbsoluteYear:
                        // Years test value >= 5 first, so 5, 5.5 and 21 all give "let". Below
                        // five, a fraction gives "roku", and whole numbers follow the last digit.
                        if (value >= 5)
                            unitStr = "let";
                        else if (fraction)
                            unitStr = "roku";
                        else if (number == 1)
                            unitStr = "rok";
                        else if (number == 2 || number == 3 || number == 4)
                            unitStr = "roky";
                        else
                            unitStr = "let";
                        break;
                        
                    default: throw new ArgumentException();
                }

                // The "a" prefix mirrors the one TryParseUnit strips. It assumes every absolute
                // member orders at or after AbsoluteDay.
                if (unit >= LengthUnit.AbsoluteDay)
                    unitStr = "a" + unitStr;
            }

            // The number is formatted with the current culture, and the unit text is lowercased,
            // matching the lowercased input that parsing compares against.
            return value.ToString(format) + unitStr.ToLower();
        }

        #endregion

        #region Static methods

        /// <summary>
        /// Tries to parse the length from the string [value][ ][unit character].
        /// </summary>
        public static bool TryParse(string s, out Length result)
        {
            // A bare number with no unit is read as days.
            return TryParse(s, LengthUnit.Day, out result);
        }

        /// <summary>
        /// Tries to parse the length from the string [value][ ][unit character].
        /// </summary>
        public static bool TryParse(string s, LengthUnit defaultUnit, out Length result)
        {
            // Result stays null on every false return.
            result = null;

            if (s == null || s.Trim() == string.Empty)
                return false;

            s = s.Trim();

            // Try the value without unit
            decimal value;

			// A plain number takes the default unit. A negative value is refused, as on the unit
			// path below.
			if (decimal.TryParse(s, out value))
            {
                if (value < 0)
                    return false;

                result = new Length(defaultUnit, value);
                return true;
            }

            // Assert there is at least one number and a string
            // unit
            // abc
            // 123unit
            if (s.Length <= 1)
                return false;

            // Scans backward over trailing letters to split the unit suffix from the number. In
            // "2.5 h" the scan stops at index 4, giving the unit "h" and the value text "2.5".
            int i = s.Length;

            while (i > 0 && char.IsLetter(s[i - 1]))
                i--;

            // No trailing letter means the text is neither a plain number nor a number followed by
            // a unit.
            if (i == s.Length)
                return false;

            string unitSt = s.Substring(i);

            LengthUnit unit;

            // Lowercasing is needed because TryParseUnit compares with exact string equality.
            if (TryParseUnit(unitSt.ToLower(), out unit) == false)
                return false;

            // Trim removes the space between number and unit; an input made only of letters leaves
            // empty value text, which fails the parse below.
            string valueSt = s.Substring(0, s.Length - unitSt.Length).Trim();

            // Parsing uses the current culture, so the decimal separator must match it.
            if (!decimal.TryParse(valueSt, out value))
                return false;

            // Negative amounts are refused here, as on the plain-number path, although Inverse can
            // still produce them.
            if (value < 0)
                return false;

            result = new Length(unit, value);
            return true;
        }

        #endregion

        #region ICalculatable Members

        /// <summary>
        /// Adds a length to this object and returns the result.
        /// </summary>
        public Length Add(Length length)
        {
            // No conversion is attempted: 1 day plus 8 hours throws ArgumentException, so both
            // lengths must be brought to a common unit with ConvertTo first. A null argument
            // throws NullReferenceException.
            if (unit != length.Unit)
                throw new ArgumentException();

            return new Length(unit, value + length.Value);
        }

        #endregion

        #region IInvertible Members

        /// <summary>
        /// Returns the inverse length to this object.
        /// </summary>
        public Length Inverse()
        {
            // Negating keeps the unit, giving a negative length, which TryParse never returns.
            return new Length(unit, -value);
        }

        #endregion

        #region Converting

        /// <summary>
        /// Converts the length to specified unit.
        /// </summary>
        /// <param name="unit">The new unit.</param>
        /// <param name="calendar">The calendar giving the number of hours in the day and days in the week and month.</param>
        /// <returns>The length with specified unit.</returns>
        public Length ConvertTo(LengthUnit unit, ISchedulingCalendar calendar)
        {
            // Converting between an absolute unit and a calendar-based unit throws, since the two
            // families count hours differently.
            if (IsAbsoluteUnit(unit) != this.IsAbsolute)
                throw new ArgumentException();

            // Both branches pass through hours: the first switch turns the amount into hours, and
            // the second turns hours into the target unit.
            decimal newValue = value;

            if (IsAbsolute)
            {
                // Absolute factors are fixed: a day is 24 hours, a week 168, a month 720 (30 days)
                // and a year 8640 (12 such months). AbsoluteHour has no case because it is already
                // in hours. Two AbsoluteWeek become 336 hours, then 14 AbsoluteDay.
                switch (this.unit)
                {
                    case LengthUnit.AbsoluteDay: newValue *= 24; break;
                    case LengthUnit.AbsoluteMinute: newValue /= 60; break;
                    case LengthUnit.AbsoluteMonth: newValue *= 720; break;
                    case LengthUnit.AbsoluteWeek: newValue *= 168; break;
                    case LengthUnit.AbsoluteYear: newValue *= 8640; break;
                }

                switch (unit)
                {
                    case LengthUnit.AbsoluteDay: newValue /= 24; break;
                    case LengthUnit.AbsoluteMinute: newValue *= 60; break;
                    case LengthUnit.AbsoluteMonth: newValue /= 720; break;
                    case LengthUnit.AbsoluteWeek: newValue /= 168; break;
                    case LengthUnit.AbsoluteYear: newValue /= 8640; break;
                }
            }
            else
            {
                // Relative factors come from the calendar, which is read only on this path. With 8
                // hours a day and 5 days a week, 2 Week become 80 hours and then 10 Day; a year
                // counts as twelve calendar months.
                switch (this.unit)
                {
                    case LengthUnit.Day: newValue *= calendar.HoursInDay; break;
                    case LengthUnit.Hour: break;
                    case LengthUnit.Minute: newValue /= 60; break;
                    case LengthUnit.Month: newValue *= calendar.HoursInDay * calendar.DaysInMonth; break;
                    case LengthUnit.Week: newValue *= calendar.HoursInDay * calendar.DaysInWeek; break;
                    case LengthUnit.Year: newValue *= calendar.HoursInDay * calendar.DaysInMonth * 12; break;
                    // In this branch a unit outside the six relative ones throws, on both the
                    // source and the target side.
                    default: throw new ArgumentException();
                }

                switch (unit)
                {
                    case LengthUnit.Day: newValue /= calendar.HoursInDay; break;
                    case LengthUnit.Hour: break;
                    case LengthUnit.Minute: newValue *= 60; break;
                    case LengthUnit.Month: newValue /= calendar.HoursInDay * calendar.DaysInMonth; break;
                    case LengthUnit.Week: newValue /= calendar.HoursInDay * calendar.DaysInWeek; break;
                    case LengthUnit.Year: newValue /= calendar.HoursInDay * calendar.DaysInMonth * 12; break;
                    default: throw new ArgumentException();
                }
            }

            // The constructor rounds the resulting quotient to ten decimal places.
            return new Length(unit, newValue);
        }

        #endregion

        #region Object

        /// <summary>
        /// Unit and stored amount must both match, so 1 Day and 8 Hour are unequal even when a
        /// calendar makes them the same length. Decimal equality ignores trailing zeros, so 1.0
        /// equals 1.00.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (!(obj is Length))
                return false;

            Length length = obj as Length;

            if (unit != length.Unit)
                return false;

            return value == length.Value;
        }

        /// <summary>
        /// Hides object.Equals(object, object) for calls made through Length. Two nulls are equal,
        /// a single null is not, and the same reference is equal. Otherwise obj1 must be a Length,
        /// and its instance Equals decides.
        /// </summary>
        public new static bool Equals(object obj1, object obj2)
        {
            if (obj1 == null && obj2 == null)
                return true;

            if (obj2 == null || obj1 == null)
                return false;

            if (obj1 == obj2)
                return true;

            if (!(obj1 is Length))
                return false;

            return (obj1 as Length).Equals(obj2);
        }

        /// <summary>
        /// Built from the unit and value, so equal lengths hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            // XOR of the two hashes; decimal gives equal values the same hash, so 1.0 and 1.00
            // produce the same code.
            return unit.GetHashCode() ^ value.GetHashCode();
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Builds a fresh instance with the same unit and amount; since nothing changes a Length
        /// after construction, the copy behaves like the original.
        /// </summary>
        public object Clone()
        {
            return new Length(unit, value);
        }

        #endregion
    }
}
