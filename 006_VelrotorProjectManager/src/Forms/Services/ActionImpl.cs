/*
 * Defines a named command with display text, image and enabled state, plus an implementation that
 * fires Execute on request and reports changes to its enabled state. EnabledChanged is internal,
 * so only code in this assembly can observe those changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velrotor.ProjectManager.Forms.Services
{
    public interface IAction
    {
        event EventHandler Execute;

        string Name { get; }
        string Text { get; }
        Image Image { get; }
        bool Enabled { get; set; }
    }

    class ActionImpl : IAction
    {
        private string name;
        private string text;
        private bool enabled;
        private Image image;

        /// <summary>
        /// Values are stored as given without checks, so name, text and image may be null.
        /// </summary>
        internal ActionImpl(string name, string text, Image image, bool enabled)
        {
            this.name = name;
            this.text = text;
            this.image = image;
            this.enabled = enabled;
        }

        /// <summary>
        /// Convenience overload for an action that starts enabled.
        /// </summary>
        internal ActionImpl(string name, string text, Image image) : this(name, text, image, true)
        {
        }

        internal event EventHandler EnabledChanged;

        /// <summary>
        /// Owning code calls this to run the action; with no Execute handler attached it does
        /// nothing, and handlers receive this action as sender.
        /// </summary>
        internal void RaiseExecute()
        {
            if (Execute != null)
            {
                Execute(this, new EventArgs());
            }
        }

        #region IAction Members

        public event EventHandler Execute;

        public string Name
        {
            get
            {
                return name;
            }
        }

        public string Text
        {
            get
            {
                return text;
            }
        }

        public Image Image
        {
            get
            {
                return image;
            }
        }

        public bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                // EnabledChanged is raised only on a real change, so assigning the current value
                // raises nothing.
                if (enabled != value)
                {
                    enabled = value;
                    if (EnabledChanged != null)
                    {
                        EnabledChanged(this, new EventArgs());
                    }
                }
            }
        }

        #endregion
    }
}
