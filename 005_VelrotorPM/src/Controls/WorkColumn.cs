using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;
using Velrotor.PM.Model;

namespace Velrotor.PM.Controls
{
	/// <summary>
	/// Grid column whose cells show and edit Work values.
	/// </summary>
	public class WorkColumn : DataGridViewTextBoxColumn
	{
		public WorkColumn()
		{
			this.CellTemplate = new WorkCell();
		}
	}

	public class WorkCell : DataGridViewTextBoxCell
	{
		private string format;

		public WorkCell()
		{
			format = null;
		}

		public override Type EditType
		{
			get
			{
				return typeof(WorkUpDown);
			}
		}

		/// <summary>
		/// A null or non-Work value is shown as an empty string.
		/// </summary>
		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
		{
			Work work = value as Work;
			if (work != null)
			{
				return work.ToString(format);
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// Only accepts values that are already Work, as the editing control supplies; any other
		/// type throws.
		/// </summary>
		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
		{
			if (formattedValue == null)
			{
				return null;
			}
			if (!(formattedValue is Work))
			{
				throw new InvalidOperationException();
			}
			return formattedValue;
		}

		public override Type ValueType
		{
			get
			{
				return typeof(Work);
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
		/// The editing control is assumed to be a WorkUpDown, because EditType names that type.
		/// </summary>
		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			// Mono's text box cell puts its own text box in place of the EditType editor.
			if (Type.GetType("Mono.Runtime") == null)
				base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
			WorkUpDown upDown = DataGridView.EditingControl as WorkUpDown;
			// DBNull, the value of an empty data-bound cell, opens an empty editor. The cast throws
			// if the cell value is anything else that is neither null nor a Work.
			upDown.Value = this.Value is DBNull ? null : (Work)this.Value;
		}
	}
}
