/*
 * Connects a tool strip control to an optional action. Clicking the control raises the action's
 * Execute, and the action's EnabledChanged sets the control's Enabled. Name and Text prefer the
 * action's values and fall back to the control's. Enabled is driven by the action, and Visible is
 * read and written on the control directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velrotor.ProjectManager.Forms.Services
{
    class ToolStripItemImpl : IToolStripItem
    {
        private DesktopImpl desktop;
        private ToolStripItem toolItem;
        private ActionImpl action;

        internal ToolStripItemImpl(DesktopImpl desktop, ToolStripItem toolItem, ActionImpl action)
        {
            this.desktop = desktop;
            this.toolItem = toolItem;
            // The click is hooked even without an action; in that case the handler does nothing.
            this.toolItem.Click += new EventHandler(this.toolItem_Click);
            this.action = action;
            if (action != null)
            {
                this.action.EnabledChanged += new EventHandler(action_EnabledChanged);
            }
        }

        #region Event handlers

        private void toolItem_Click(object sender, EventArgs e)
        {
            // The field is read once into a local before it is tested and called.
            ActionImpl a = this.action;
            if(a != null)
            {
                a.RaiseExecute();
            }
        }

        private void action_EnabledChanged(object sender, EventArgs e)
        {
            this.toolItem.Enabled = this.action.Enabled;
        }

        #endregion

        #region Properties

        internal ToolStripItem ToolItem
        {
            get { return this.toolItem; }
        }

        #endregion

        #region IToolStripItem Members

        public string Name
        {
            get { return (this.action != null) ? this.action.Name : ((this.toolItem != null) ? this.toolItem.Name : null); }
        }

        public string Text
        {
            get { return (this.action != null) ? this.action.Text : ((this.toolItem != null) ? this.toolItem.Text : null); }
        }

        public Image Image
        {
            // Without an action this returns null, even if the control has its own image.
            get { return (this.action != null) ? this.action.Image : null; }
        }

        public bool Enabled
        {
            // Without an action, Enabled reads true and assignments are ignored, so this property
            // never changes the control's own Enabled directly.
            get { return (this.action == null) || this.action.Enabled; }
            set
            {
                if(this.action != null)
                {
                    this.action.Enabled = value;
                }
            }
        }

        public bool Visible
        {
            get { return this.toolItem.Visible; }
            set { this.toolItem.Visible = value; }
        }

        public IAction Action
        {
            get { return action; }
        }

        #endregion
    }
}
