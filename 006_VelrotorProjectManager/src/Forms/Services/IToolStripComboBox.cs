/*
 * A tool-strip combo box that exposes its item list, the selected item and a selection-change
 * event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Velrotor.ProjectManager.Forms.Services
{
    interface IToolStripComboBox : IToolStripItem
    {
        event EventHandler SelectedIndexChanged;

        object SelectedItem { get; set; }
        System.Collections.IList Items { get; }
    }
}
