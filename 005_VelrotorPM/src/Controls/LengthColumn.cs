/*
 * A grid column for Length values. The column gives each cell a LengthCell, which shows a Length
 * as text and edits it in a LengthUpDown. The cell takes back only the Length object that the
 * editor produces, never parsed text.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;
using Velrotor.PM.Model;


namespace Velrotor.PM.Controls
{
	public class LengthColumn : DataGridViewTextBoxColumn
	{
		public LengthColumn()
			: base()
		{
			// The grid clones this template for new cells, so every cell in the column is a
			// LengthCell.
			this.CellTemplate = new LengthCell();
		}
	}


	public class LengthCell : DataGridViewTextBoxCell
	{
		/// <summary>
		/// Never assigned after construction, so values are shown with ToString(null).
		/// </summary>
		private string format;

		public LengthCell() : base()
		{
			format = null;
		}

		public override Type EditType
		{
			get
			{
				return typeof(LengthUpDown);
			}
		}

		/// <summary>
		/// Anything that is not a Length, including null and DBNull, shows as an empty string.
		/// </summary>
		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
		{
			Length length = value as Length;
			if (length != null)
			{
				return length.ToString(format);
			}
			else
			{
				return "";
			}
		}

		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
		{
			if (formattedValue == null)
			{
				return null;
			}
			// The editor hands over a Length object, not text. A string or any other type throws
			// InvalidOperationException, and null gives a null cell value.
			if (!(formattedValue is Length))
			{
				throw new InvalidOperationException();
			}
			return formattedValue;
		}

		public override Type ValueType
		{
			get
			{
				return typeof(Length);
			}
		}

		public override Type FormattedValueType
		{
			get
			{
				return typeof(string);
			}
		}

		/// <summary>
		/// New rows start with no Length rather than the base default.
		/// </summary>
		public override object DefaultNewRowValue
		{
			get
			{
				return null;
			}
		}

		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			// Mono's text box cell puts its own text box in place of the EditType editor.
			if (Type.GetType("Mono.Runtime") == null)
				base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
			// This relies on EditType: the grid's editing control is expected to be a
			// LengthUpDown.
			LengthUpDown upDown = DataGridView.EditingControl as LengthUpDown;
			// DBNull, the value of an empty data-bound cell, opens an empty editor.
			upDown.Value = this.Value is DBNull ? null : (Length)this.Value;
		}
	}
}
