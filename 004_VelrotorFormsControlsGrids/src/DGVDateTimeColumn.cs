using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Velrotor.Forms.Controls.Grids
{
	/// <summary>
	/// Grid column whose cells show DateTime values as short dates and edit them with a date
	/// picker.
	/// </summary>
	public class DGVDateTimeColumn : DataGridViewTextBoxColumn
	{
		public DGVDateTimeColumn()
		{
			this.CellTemplate = new DGVDateTimeCell();
		}
	}

	public class DGVDateTimeCell : DataGridViewTextBoxCell
	{
		public DGVDateTimeCell()
		{
		}

		public override Type ValueType
		{
			get { return typeof(DateTime); }
		}

		public override Type EditType
		{
			get { return typeof(DGVDateTimeEditingControl); }
		}

		/// <summary>
		/// A value that is not a DateTime, or DateTime.MinValue (no date), shows as empty text.
		/// </summary>
		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
		{
			if (value is DateTime && (DateTime)value != DateTime.MinValue)
				return ((DateTime)value).ToString("d");
			return "";
		}

		/// <summary>
		/// The date picker hands over a DateTime, which keeps the time of day of the edited value;
		/// typed text is parsed in the current culture.
		/// </summary>
		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
		{
			if (formattedValue is DateTime)
				return formattedValue;
			return DateTime.Parse(formattedValue.ToString(), CultureInfo.CurrentCulture);
		}

		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			// Mono's text box cell puts its own text box in place of the EditType editor.
			if (Type.GetType("Mono.Runtime") == null)
				base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
			DGVDateTimeEditingControl picker = (DGVDateTimeEditingControl)DataGridView.EditingControl;
			object value = GetValue(rowIndex);
			// The picker takes no DateTime.MinValue (no date): it opens on today.
			picker.Value = value is DateTime && (DateTime)value != DateTime.MinValue ? (DateTime)value : DateTime.Today;
		}
	}

	/// <summary>
	/// The date picker that edits a DGVDateTimeCell.
	/// </summary>
	public class DGVDateTimeEditingControl : DateTimePicker, IDataGridViewEditingControl
	{
		private DataGridView dataGridView;
		private int rowIndex;
		private bool valueChanged;

		public DGVDateTimeEditingControl()
		{
			this.Format = DateTimePickerFormat.Short;
		}

		/// <summary>
		/// The cell counts as changed only while the picked date differs from the stored one, so
		/// loading the cell's value into the picker does not make it dirty.
		/// </summary>
		protected override void OnValueChanged(EventArgs eventargs)
		{
			base.OnValueChanged(eventargs);
			if (dataGridView != null && dataGridView.CurrentCell != null)
			{
				valueChanged = !object.Equals(Value, dataGridView.CurrentCell.Value);
				dataGridView.NotifyCurrentCellDirty(valueChanged);
			}
		}

		#region IDataGridViewEditingControl Members

		public void ApplyCellStyleToEditingControl(DataGridViewCellStyle cellStyle)
		{
			Font = cellStyle.Font;
			CalendarForeColor = cellStyle.ForeColor;
			CalendarMonthBackground = cellStyle.BackColor;
		}

		public DataGridView EditingControlDataGridView
		{
			get { return dataGridView; }
			set { dataGridView = value; }
		}

		public object EditingControlFormattedValue
		{
			get { return Value; }
			set
			{
				if (value is DateTime)
					Value = (DateTime)value;
				else if (value != null && value.ToString().Length > 0)
					Value = DateTime.Parse(value.ToString(), CultureInfo.CurrentCulture);
			}
		}

		public int EditingControlRowIndex
		{
			get { return rowIndex; }
			set { rowIndex = value; }
		}

		public bool EditingControlValueChanged
		{
			get { return valueChanged; }
			set { valueChanged = value; }
		}

		/// <summary>
		/// The picker keeps the keys that move within the date; the others go to the grid.
		/// </summary>
		public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Left:
				case Keys.Up:
				case Keys.Down:
				case Keys.Right:
				case Keys.Home:
				case Keys.End:
				case Keys.PageDown:
				case Keys.PageUp:
					return true;
				default:
					return !dataGridViewWantsInputKey;
			}
		}

		public Cursor EditingPanelCursor
		{
			get { return base.Cursor; }
		}

		public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			return EditingControlFormattedValue;
		}

		public void PrepareEditingControlForEdit(bool selectAll)
		{
		}

		public bool RepositionEditingControlOnValueChange
		{
			get { return false; }
		}

		#endregion
	}
}
