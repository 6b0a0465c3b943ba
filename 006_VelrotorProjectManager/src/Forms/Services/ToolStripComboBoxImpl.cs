using System;
using System.Collections;
using System.Windows.Forms;

namespace Velrotor.ProjectManager.Forms.Services
{
    /// <summary>
    /// Combo box item of a tool strip. It has no action, so its Name is the control's name; the
    /// event and lists pass straight through to the control.
    /// </summary>
    class ToolStripComboBoxImpl : ToolStripItemImpl, IToolStripComboBox
    {
        private ToolStripComboBox comboBox;

        internal ToolStripComboBoxImpl(DesktopImpl desktop, ToolStripComboBox comboBox)
            : base(desktop, comboBox, null)
        {
            this.comboBox = comboBox;
        }

        #region IToolStripComboBox Members

        public event EventHandler SelectedIndexChanged
        {
            add { comboBox.SelectedIndexChanged += value; }
            remove { comboBox.SelectedIndexChanged -= value; }
        }

        public object SelectedItem
        {
            get { return comboBox.SelectedItem; }
            set { comboBox.SelectedItem = value; }
        }

        public IList Items
        {
            get { return comboBox.Items; }
        }

        #endregion
    }
}
