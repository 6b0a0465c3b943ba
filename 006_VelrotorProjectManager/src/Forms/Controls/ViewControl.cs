/*
 * Base user control for views: a host calls the internal Raise methods, and each one passes a
 * fresh EventArgs to a protected virtual hook that subclasses override. Showing a view enables the
 * shared print, print preview, copy, cut and paste actions, and hiding it disables them again.
 */
using System;
using System.Windows.Forms;
using Velrotor.PM;
using Velrotor.ProjectManager.Forms;
using Velrotor.ProjectManager.Forms.Services;

namespace Velrotor.ProjectManager.Forms.Controls
{
    public partial class ViewControl : UserControl
    {
        public ViewControl()
        {
            InitializeComponent();
        }

        protected virtual void OnInit(EventArgs e) { }

        /// <summary>
        /// An override that skips the base call leaves these five shared actions in whatever state
        /// the last view set.
        /// </summary>
        protected virtual void OnViewHide(EventArgs e)
        {
            StandardActions.Print.Enabled = false;
            StandardActions.PrintPreview.Enabled = false;

            StandardActions.Copy.Enabled = false;
            StandardActions.Cut.Enabled = false;
            StandardActions.Paste.Enabled = false;
        }

        protected virtual void OnViewShow(EventArgs e)
        {
            StandardActions.Print.Enabled = true;
            StandardActions.PrintPreview.Enabled = true;

            StandardActions.Copy.Enabled = true;
            StandardActions.Cut.Enabled = true;
            StandardActions.Paste.Enabled = true;
        }

        internal void RaiseInit()
        {
            this.OnInit(new EventArgs());
        }

        internal void RaiseViewHide()
        {
            this.OnViewHide(new EventArgs());
        }

        internal void RaiseViewShow()
        {
            this.OnViewShow(new EventArgs());    
        }
    }
}
