/*
 * A spin box that edits Length values inside a DataGridView cell. It keeps a parsed Length next to
 * its text and keeps the two in step from either side. Setting Value formats the text, and typing
 * reparses it. Both paths end in OnValueChanged, which raises the internal event and, when hosted,
 * compares the edit with the current cell to mark the cell dirty. The grid assigns itself through
 * EditingControlDataGridView before PrepareEditingControlForEdit reads its current cell.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velrotor.PM.Model;

namespace Velrotor.PM.Controls
{
    /// <summary>
    /// UpDownControl to edit Length objects. An DataGridView Editing Control.
    /// </summary>
    public class LengthUpDown : UpDownBase, IDataGridViewEditingControl
    {
        private IContainer components;
        private DataGridView dataGridView;
        private int rowIndex;
        private bool valueChanged;
        /// <summary>
        /// Parsed Length behind the text. OnTextChanged and the Text setter write this field
        /// directly rather than through Value, so text being typed is never reformatted.
        /// </summary>
        private Length value;
        /// <summary>
        /// Passed to Length.ToString when Value writes the text; the constructor sets it to null.
        /// </summary>
        private string format;
        internal event EventHandler ValueChanged;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        public LengthUpDown()
        {
            this.InitializeComponent();
            format = null;
        }

        #region Events

        public Length Value
        {
            get
            {
                return this.value;
            }
            set
            {
                // The second test lets Value = null still blank the box when the field is already
                // null but Text is not empty.
                if (!object.Equals(this.value, value) || value == null && Text != string.Empty)
                {
                    this.value = value;
                    base.Text = value == null ? string.Empty : value.ToString(format);
                    // Called explicitly so listeners hear of the change even when the formatted
                    // text is identical and no TextChanged occurs.
                    OnValueChanged();
                }
            }
        }

        private void OnValueChanged()
        {
            if (ValueChanged != null)
                ValueChanged(this, new EventArgs());
            if (dataGridView != null)
            {
                // DBNull becomes null, so an empty cell and a null Value compare equal and leave
                // the cell clean.
                object cellValue = dataGridView.CurrentCell.Value == DBNull.Value ? null : dataGridView.CurrentCell.Value;
                // True only when the edit differs from the stored cell value, so typing back the
                // original value clears the dirty flag.
                valueChanged = !Length.Equals(Value, cellValue);
                dataGridView.NotifyCurrentCellDirty(valueChanged);
            }
        }

        #endregion

        #region Methods

        protected override void UpdateEditText()
        {
            // Workaround to disable UpDownBase behaviors. We will update the text manually.
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Assigns the field, not Value, so the user's text stays exactly as typed.
            Length.TryParse(Text, out value);
            OnValueChanged();
        }

        public override void UpButton()
        {
            if (!ReadOnly && Enabled)
            {
                // Steps keep the unit: 9999 goes to 10000, and at 10000 or above nothing happens.
                // Non-empty text that left value null is not touched.
                if (value != null)
                {
                    // Prevent to increment the value to excesive limits.
                    if (value.Value < 10000)
                        Value = new Length(value.Unit, value.Value + 1);
                }
                else if (Text == "") 
                {
                    // An empty box starts at one Day.
                    Value = new Length(LengthUnit.Day, 1);
                }
            }
        }

        public override void DownButton()
        {
            if (!ReadOnly && Enabled)
            {
                // The floor is 1: 2 goes to 1, 1 stays at 1, and a null value does nothing.
                if (value != null && value.Value > 1)
                {
                    Value = new Length(value.Unit, value.Value - 1);
                }
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value == null ? "" : value.ToString();
                // Empty text clears the field without calling TryParse. This setter does not call
                // OnValueChanged itself.
                if (Text == string.Empty)
                    this.value = null;
                else
                    Length.TryParse(Text, out this.value);
            }
        }

        #endregion

        #region IDataGridViewEditingControl Members

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle cellStyle)
        {
            BackColor = cellStyle.BackColor;
            Font = cellStyle.Font;
            ForeColor = cellStyle.ForeColor;
        }

        public DataGridView EditingControlDataGridView
        {
            get
            {
                return dataGridView;
            }
            set
            {
                dataGridView = value;
            }
        }

        public object EditingControlFormattedValue
        {
            get
            {
                return Value;
            }
            set
            {
                // Accepts null, a Length, or any other object, which is parsed from its string
                // form through the Text setter.
                if (value == null)
                    Value = null;
                else if (value is Length)
                    Value = value as Length;
                else
                    Text = value.ToString();
            }
        }

        public int EditingControlRowIndex
        {
            get
            {
                return rowIndex;
            }
            set
            {
                rowIndex = value;
            }
        }

        public bool EditingControlValueChanged
        {
            get
            {
                return valueChanged;
            }
            set
            {
                valueChanged = value;
            }
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Masking with KeyCode drops modifiers, so Shift or Ctrl with these keys also stays in
            // the box. Every other key goes to the grid, whatever dataGridViewWantsInputKey says.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.End:
                case Keys.Home:
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                    return true;
                default:
                    return false;
            }
        }

        public Cursor EditingPanelCursor
        {
            get { return Cursor.Current; }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            DataGridViewCell cell = dataGridView.CurrentCell;
            // A cell value that is not a Length, DBNull included, gives null and blanks the box.
            Value = cell.Value as Length;
            // Mono's grid hands the typed key on to the box with the caret at the start.
            if (selectAll && Type.GetType("Mono.Runtime") != null)
                Select(0, Text.Length);
        }

        public bool RepositionEditingControlOnValueChange
        {
            // False tells the grid not to move the control after the value changes.
            get { return false; }
        }

        #endregion
    }
}
