using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Velrotor.Forms.Controls.Grids
{
	/// <summary>
	/// A DGVNumberColumn whose cells are edited with an up-down box that steps the value by
	/// Increment within Minimum and Maximum.
	/// </summary>
	public class DGVNumericUpDownColumn : DGVNumberColumn
	{
		#region Fields

		private decimal increment;
		private decimal minimum;
		private decimal maximum;

		#endregion

		#region Constructors

		public DGVNumericUpDownColumn()
			: base(new DGVNumericUpDownCell())
		{
			increment = new decimal(1);
			minimum = new decimal(0);
			// As in GNumericUpDown, -1 leaves the upper side of the range open.
			maximum = new decimal(-1);
		}

		#endregion

		#region Properties

		public decimal Increment
		{
			get { return increment; }
			set { increment = value; }
		}

		public decimal Minimum
		{
			get { return minimum; }
			set { minimum = value; }
		}

		public decimal Maximum
		{
			get { return maximum; }
			set { maximum = value; }
		}

		#endregion
	}

	/// <summary>
	/// Cell of a DGVNumericUpDownColumn: shown and parsed as a DGVNumberCell, edited with a
	/// DGVNumericUpDownEditingControl.
	/// </summary>
	public class DGVNumericUpDownCell : DGVNumberCell
	{
		public DGVNumericUpDownCell()
		{
		}

		public override Type EditType
		{
			get { return typeof(DGVNumericUpDownEditingControl); }
		}

		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			// Mono's text box cell puts its own text box in place of the EditType editor.
			if (Type.GetType("Mono.Runtime") == null)
				base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

			DGVNumericUpDownColumn column = (DGVNumericUpDownColumn)OwningColumn;
			DGVNumericUpDownEditingControl upDown = (DGVNumericUpDownEditingControl)DataGridView.EditingControl;
			upDown.Format = column.Format;
			upDown.NumberStyle = column.NumberStyle;
			upDown.AllowNull = column.AllowNull;
			upDown.Increment = column.Increment;
			upDown.Minimum = column.Minimum;
			upDown.Maximum = column.Maximum;

			object value = GetValue(rowIndex);
			upDown.Value = value == null || value == DBNull.Value ? null : value;
		}

		/// <summary>
		/// Mono's grid stores the parsed text before the box could check its range, so a number
		/// out of Minimum and Maximum is refused here as text that does not parse: the edit stays
		/// open on it.
		/// </summary>
		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
		{
			object value = base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
			DGVNumericUpDownColumn column = (DGVNumericUpDownColumn)OwningColumn;
			if (Type.GetType("Mono.Runtime") != null && value != null
				&& (column.Minimum != -1 && (decimal)value < column.Minimum || column.Maximum != -1 && (decimal)value > column.Maximum))
				throw new FormatException();
			return value;
		}
	}

	/// <summary>
	/// The GNumericUpDown that edits a DGVNumericUpDownCell. It hands its text to the cell, which
	/// parses it with the column's Format and NumberStyle.
	/// </summary>
	public class DGVNumericUpDownEditingControl : GNumericUpDown, IDataGridViewEditingControl
	{
		private DataGridView dataGridView;
		private int rowIndex;
		private bool valueChanged;

		public DGVNumericUpDownEditingControl()
		{
		}

		/// <summary>
		/// A stepped value makes the cell dirty only while it differs from the stored one, so
		/// loading the cell's value into the box does not.
		/// </summary>
		protected override void OnValueChanged()
		{
			base.OnValueChanged();
			if (dataGridView != null && dataGridView.CurrentCell != null)
			{
				object cellValue = dataGridView.CurrentCell.Value;
				if (cellValue == DBNull.Value)
					cellValue = null;
				valueChanged = !object.Equals(Value, cellValue == null ? null : (object)Convert.ToDecimal(cellValue));
				dataGridView.NotifyCurrentCellDirty(valueChanged);
			}
		}

		/// <summary>
		/// Typing makes the cell dirty.
		/// </summary>
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (UserEdit && dataGridView != null)
			{
				valueChanged = true;
				dataGridView.NotifyCurrentCellDirty(true);
			}
		}

		#region IDataGridViewEditingControl Members

		public void ApplyCellStyleToEditingControl(DataGridViewCellStyle cellStyle)
		{
			Font = cellStyle.Font;
			ForeColor = cellStyle.ForeColor;
			BackColor = cellStyle.BackColor;
		}

		public DataGridView EditingControlDataGridView
		{
			get { return dataGridView; }
			set { dataGridView = value; }
		}

		public object EditingControlFormattedValue
		{
			get { return Text; }
			// ChangingText keeps the new text from counting as typed.
			set
			{
				UserEdit = false;
				// Mono's grid hands the box its own text after PrepareEditingControlForEdit, and
				// Mono's UpDownBase drops the selection with any text set.
				if (Type.GetType("Mono.Runtime") != null && object.Equals(value, Text))
					return;
				ChangingText = true;
				Text = value == null ? "" : value.ToString();
				ChangingText = false;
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
		/// The box keeps the keys that step the value or move in the text; the others go to the
		/// grid.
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
			if (selectAll)
				Select(0, Text.Length);
		}

		public bool RepositionEditingControlOnValueChange
		{
			get { return false; }
		}

		#endregion
	}
}
