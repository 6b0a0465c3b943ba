/*
 * A spin box that edits a Work value (a unit plus a number) and can also serve as the editing
 * control of a DataGridView cell. The Value property holds the parsed Work and writes its text,
 * while typed text is parsed back into the same field by OnTextChanged and the Text setter. Value
 * changes and text changes both end in OnValueChanged, which raises ValueChanged and, when the
 * control is hosted in a grid, compares the result with the current cell and reports whether the
 * cell is dirty. The grid must be set through EditingControlDataGridView before
 * PrepareEditingControlForEdit runs, because that method reads the grid's current cell.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velrotor.PM.Model;


namespace Velrotor.PM.Controls
{
    public class WorkUpDown : UpDownBase, System.Windows.Forms.IDataGridViewEditingControl
    {
        public WorkUpDown()
        {
            InitializeComponent();
        }


        #region Events
        public event EventHandler ValueChanged;
        #endregion


        private DataGridView dataGridView;
        private int rowIndex;
        private bool valueChanged;

        private Work value;
        public Work Value
        {
            get { return value; }
            set
            {
                // Changes are detected with Work.Equals, so assigning an equal value does not
                // rewrite the text or raise events.
                if (!Work.Equals(this.value, value) || value == null && Text != string.Empty) //Text不为空时清空
                {
                    this.value = value;
                    base.Text = value == null ? string.Empty : value.ToString();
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
                // DBNull is turned into null so that an empty cell and a null Value compare equal
                // and leave the cell clean.
                object o = dataGridView.CurrentCell.Value == DBNull.Value ? null : dataGridView.CurrentCell.Value;
                valueChanged = !Work.Equals(Value, o);
                dataGridView.NotifyCurrentCellDirty(valueChanged);
            }
        }

        /// <summary>
        /// The text is written by the Value setter, so this override leaves the text as it is.
        /// </summary>
        protected override void UpdateEditText()
        {
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Work w;
            // Whatever TryParse puts in w replaces the field, even when the text does not parse,
            // so the field follows the text on every keystroke.
            Work.TryParse(Text, out w);
            value = w;
            OnValueChanged();
        }

        public override void UpButton()
        {
            if (ReadOnly || !Enabled) return;
            if (value != null)
            {
                // Steps by one in the same unit and stops at 10000: 9999 becomes 10000, and 10000
                // stays as it is.
                if (value.Value < 10000)
                {
                    Value = new Work(value.Unit, value.Value + 1); //Value已变更
                }
            }
            else
            {
                // With no value, only empty text starts the count at 1 hour; text that does not
                // parse blocks the up button.
                if (Text == "")
                {
                    Value = new Work(WorkUnit.Hour, 1); //Value已变更
                }
            }
        }

        public override void DownButton()
        {
            if (ReadOnly || !Enabled) return;
            if (value != null)
            {
                // Math.Max keeps the count at 0 or above, so a value of 0 asks for 0 again; a null
                // value is left as it is.
                Value = new Work(value.Unit, Math.Max(value.Value - 1, 0)); //Value已变更
            }
            
        }



        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value == null ? "" : value.ToString();

                // Empty text clears the stored value instead of being parsed.
                if (Text == string.Empty)
                {
                    this.value = null;
                    return;
                }

                Work.TryParse(Text, out this.value);
            }
        }



        #region IDataGridViewEditingControl 成员

        public void ApplyCellStyleToEditingControl(System.Windows.Forms.DataGridViewCellStyle cellStyle)
        {
            this.BackColor = cellStyle.BackColor;
            this.Font = cellStyle.Font;
            this.ForeColor = cellStyle.ForeColor;
        }

        /// <summary>
        /// 单元格所在的表格
        /// </summary>
        public DataGridView EditingControlDataGridView
        {
            get { return dataGridView; }
            set { dataGridView = value; }
        }

        /// <summary>
        /// 编辑控件中存放的值
        /// </summary>
        public object EditingControlFormattedValue
        {
            get
            {
                return this.value;
            }
            set
            {
                // Null and Work go through Value, which raises events; any other object is turned
                // into text and parsed by the Text setter.
                if (value == null)
                    Value = null;
                else if (value is Work)
                    Value = value as Work;
                else
                    this.Text = value.ToString();
            }
        }

        public int EditingControlRowIndex
        {
            get { return rowIndex; }
            set { rowIndex = value; }
        }

        /// <summary>
        /// 值是否发生变化
        /// </summary>
        public bool EditingControlValueChanged
        {
            get { return valueChanged; }
            set { valueChanged = value; }
        }

        public bool EditingControlWantsInputKey(System.Windows.Forms.Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Returning true for every key keeps arrow keys and the like in this control instead
            // of letting the grid act on them.
            return true;
        }

        public Cursor EditingPanelCursor
        {
            get { return Cursor.Current; }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return this.value;
        }

        /// <summary>
        /// 给编辑器赋值，从单元格到编辑控件
        /// </summary>
        /// <param name="selectAll"></param>
        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // The grid must already be set here, or this line fails.
            var cell = dataGridView.CurrentCell;
            Value = cell.Value as Work;
            // Mono's grid hands the typed key on to the box with the caret at the start.
            if (selectAll && Type.GetType("Mono.Runtime") != null)
                Select(0, Text.Length);
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        #endregion

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
