/*
 * Represents a non-negative money rate per hour or per day, with parsing from user text, display
 * text, value equality and cloning. TryParse first accepts a bare currency amount as an hourly
 * rate. Otherwise it splits on a slash into an amount and a unit word, which is matched against
 * the localized hour and day names. Unit and Value have no setters, so a rate does not change
 * after it is built.
 */
namespace Velrotor.PM.Model
{
    using System;
    using System.Globalization;

    [Serializable]
    public class Rate : ICloneable
    {
        private RateUnit unit;
        private decimal value;

        public Rate()
            : this(RateUnit.PerHour, 0)
        {
        }

        public Rate(decimal perHour)
            : this(RateUnit.PerHour, perHour)
        {
        }

        /// <summary>
        /// A negative value throws an ArgumentException; zero is allowed.
        /// </summary>
        public Rate(RateUnit unit, decimal value)
        {
            if (value < 0m)
            {
                throw new ArgumentException();
            }
            this.value = value;
            this.unit = unit;
        }

        public RateUnit Unit
        {
            get { return this.unit; }
        }

        public decimal Value
        {
            get { return this.value; }
        }

        /// <summary>
        /// Currency style accepts the current culture's symbol, grouping and sign, so "$1,200.50"
        /// parses under en-US; a negative amount fails, as a rate is never negative.
        /// </summary>
        private static bool TryParseValue(string s, out decimal result)
        {
            return decimal.TryParse(
                s,
                NumberStyles.Currency,
                CultureInfo.CurrentCulture.NumberFormat,
                out result) && result >= 0m;
        }

        private static bool TryParseRateUnit(string s, out RateUnit result)
        {
            // The text is lower-cased so case does not matter. Under an English or invariant UI
            // culture, one trailing "s" is removed before the comparison.
            s = s.ToLower();
            string culture = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            if (culture == "en" || System.Globalization.CultureInfo.CurrentUICulture == System.Globalization.CultureInfo.InvariantCulture)
            {
                if (s.EndsWith("s"))
                {
                    s = s.Substring(0, s.Length - 1);
                }
            }

            // Compared first with the three lower-cased hour resource strings, then with the three
            // day ones.
            if (s == Properties.Resources.Text_Hour.ToLower() ||
                s == Properties.Resources.Text_Hour_Middle.ToLower() ||
                s == Properties.Resources.Text_Hour_Short.ToLower())
            {
                result = RateUnit.PerHour;
                return true;
            }
            if (s == Properties.Resources.Text_Day.ToLower() ||
                s == Properties.Resources.Text_Day_Middle.ToLower() ||
                s == Properties.Resources.Text_Day_Short.ToLower())
            {
                result = RateUnit.PerDay;
                return true;
            }
            // On failure, result is still set to PerHour, because an out parameter must be
            // assigned.
            result = RateUnit.PerHour;
            return false;
        }

        public override string ToString()
        {
            string rate;
            switch (this.unit)
            {
                case RateUnit.PerHour:
                    rate = Properties.Resources.Text_Hour;
                    break;

                case RateUnit.PerDay:
                    rate = Properties.Resources.Text_Day;
                    break;

                default:
                    throw new ArgumentException();
            }

            // The value is formatted as currency in the current culture, followed by " / " and the
            // full unit name. Any unit other than the two known ones throws.
            return value.ToString("C") + " / " + rate;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (!(obj is Rate))
            {
                return false;
            }
            var r = obj as Rate;
            if (this.unit != r.Unit)
            {
                return false;
            }
            return this.value == r.value;
        }

        /// <summary>
        /// Two nulls are equal and one null is not. The same reference is equal. Otherwise the
        /// first argument must be a Rate, and its instance Equals decides.
        /// </summary>
        public static bool Equals(object obj1, object obj2)
        {
            if (obj1 == null && obj2 == null)
            {
                return true;
            }
            if (obj2 == null || obj1 == null)
            {
                return false;
            }

            if (obj1 == obj2)
            {
                return true;
            }

            if (!(obj1 is Rate))
            {
                return false;
            }
            return (obj1 as Rate).Equals(obj2);
        }

        /// <summary>
        /// Built from the unit and value, so equal rates hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return this.unit.GetHashCode() ^ this.value.GetHashCode();
        }

        public static bool TryParse(string s, out Rate result)
        {
            // result stays null on every failure path.
            result = null;
            if (s == null)
            {
                return false;
            }
            s = s.Trim();
            if (s == string.Empty)
            {
                return false;
            }

            decimal h;
            // A bare amount such as "12.50" is taken as an hourly rate before any slash is looked
            // for.
            if (TryParseValue(s, out h))
            {
                result = new Rate(RateUnit.PerHour, h);
                return true;
            }

            // A single non-numeric character cannot hold an amount, a slash and a unit.
            if (s.Length <= 1)
            {
                return false;
            }

            // Example: "80 / day" splits into "80 " and " day", and both are trimmed. Empty pieces
            // are dropped, so "80//day" still gives two parts, while "80/day/x" gives three and
            // fails.
            String[] rate = s.Split(new char[] {'/'}, StringSplitOptions.RemoveEmptyEntries);
            if (rate.Length != 2)
            {
                return false;
            }
            if (!TryParseValue(rate[0].Trim(), out h))
            {
                return false;
            }
            RateUnit ru;
            if (!TryParseRateUnit(rate[1].Trim(), out ru))
            {
                return false;
            }

            result = new Rate(ru, h);
            return true;
        }

        // ICloneable interface
        public object Clone()
        {
            // Copies the unit and value, so the clone equals the original by Equals.
            return new Rate(this.unit, this.value);
        }
    }
}
