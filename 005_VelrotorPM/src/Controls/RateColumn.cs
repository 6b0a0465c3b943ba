using System;
using System.Windows.Forms;
using System.ComponentModel;
using Velrotor.PM.Model;

namespace Velrotor.PM.Controls
{
	public class RateColumn : DataGridViewTextBoxColumn
	{
		public RateColumn()
		{
			CellTemplate = new RateCell();
		}
	}

	public class RateCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Any value that is not a Rate, including null, is shown as an empty string.
        /// </summary>
        protected override object GetFormattedValue(
            object value,
            int rowIndex,
            ref DataGridViewCellStyle cellStyle,
            TypeConverter valueTypeConverter,
            TypeConverter formattedValueTypeConverter,
            DataGridViewDataErrorContexts context)
        {
            Rate rate = value as Rate;
            if (rate != null)
            {
                return rate.ToString();
            }
            return "";
        }

        /// <summary>
        /// A null input gives a null value. Any input that is not a string throws. Text is
        /// converted with Rate.TryParse; text that does not parse throws FormatException, which the
        /// grid reports through DataError.
        /// </summary>
        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            if (formattedValue == null)
            {
                return null;
            }
            if (!(formattedValue is string))
            {
                throw new InvalidOperationException();
            }
            Rate rate;
            if (Rate.TryParse((string)formattedValue, out rate))
            {
                return rate;
            }
            else
            {
                throw new FormatException();
            }
        }

	}
}
