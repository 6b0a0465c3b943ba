using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Velrotor.Forms.Controls.Grids
{
	/// <summary>
	/// Grid column whose cells show decimal values with Format and parse edited text with
	/// NumberStyle in the current culture. A Format beginning with "p" or "P" shows and parses
	/// percent: 0.45 shows as 45 %.
	/// </summary>
	public class DGVNumberColumn : DataGridViewTextBoxColumn
	{
		#region Fields

		private string format;
		private NumberStyles numberStyle;
		private bool allowNull;

		#endregion

		#region Constructors

		public DGVNumberColumn()
			: this(new DGVNumberCell())
		{
		}

		protected DGVNumberColumn(DGVNumberCell cellTemplate)
		{
			this.CellTemplate = cellTemplate;
			format = "G";
			numberStyle = NumberStyles.Number;
			allowNull = true;
		}

		#endregion

		#region Properties

		public string Format
		{
			get { return format; }
			set { format = value; }
		}

		public NumberStyles NumberStyle
		{
			get { return numberStyle; }
			set { numberStyle = value; }
		}

		/// <summary>
		/// Whether blank text is accepted as null. The default value is true.
		/// </summary>
		public bool AllowNull
		{
			get { return allowNull; }
			set { allowNull = value; }
		}

		internal bool IsPercent
		{
			get { return format != null && format.ToLower().StartsWith("p"); }
		}

		#endregion
	}

	/// <summary>
	/// Cell of a DGVNumberColumn; it reads Format, NumberStyle and AllowNull from its column.
	/// </summary>
	public class DGVNumberCell : DataGridViewTextBoxCell
	{
		public DGVNumberCell()
		{
		}

		private DGVNumberColumn Column
		{
			get { return (DGVNumberColumn)OwningColumn; }
		}

		public override Type ValueType
		{
			get { return typeof(decimal); }
		}

		/// <summary>
		/// Null and DBNull show as empty text.
		/// </summary>
		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
		{
			if (value == null || value == DBNull.Value)
				return "";
			return Convert.ToDecimal(value).ToString(Column.Format);
		}

		/// <summary>
		/// Blank text gives null when the column allows it; text that does not parse throws
		/// FormatException, which the grid reports through DataError.
		/// </summary>
		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
		{
			string text = formattedValue == null ? "" : formattedValue.ToString().Trim();
			if (text.Length == 0)
			{
				if (Column.AllowNull)
					return null;
				throw new FormatException();
			}

			decimal result;
			bool parsed = Column.IsPercent
				? PercentUtil.TryParse(text, out result)
				: decimal.TryParse(text, Column.NumberStyle, CultureInfo.CurrentCulture.NumberFormat, out result);
			if (!parsed)
				throw new FormatException();
			return result;
		}
	}
}
