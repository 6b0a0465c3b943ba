/*
 * A Link is a typed dependency from a predecessor task to a successor task. While a successor is
 * attached, the link listens to the predecessor's property changes. When a Start or Finish change
 * matters for the link type, it asks the successor to Relocate. Changing the type raises a
 * LinkChanged notice on the successor. The link also presents itself to the Gantt view as an
 * ILinkShape, mapping its type to the view's link types.
 */
using System;
using System.ComponentModel;

using Velrotor.PM.Controls.GanttChart;

namespace Velrotor.PM.Model
{
    [Serializable]
    public class Link : ILinkShape
    {
        private PropertyChangedEventHandler predecessorPropertyChanged;
        private Task predecessor;
        private Task successor;
        private LinkType type;

        /// <summary>
        /// A link built with only a predecessor is finish-to-start.
        /// </summary>
        public Link(Task predecessor) : this(LinkType.FinishToStart, predecessor)
        {
        }

        public Link(LinkType type, Task predecessor)
        {
            // A predecessor is required up front; the successor is attached later by the owning
            // list.
            if (predecessor == null)
            {
                throw new ArgumentException();
            }

            this.predecessorPropertyChanged = new PropertyChangedEventHandler(this.predecessor_PropertyChanged);
            this.type = type;
            this.predecessor = predecessor;
        }

        public Task Successor
        {
            get { return successor; }
            // Internal, so only code in this assembly attaches the link. The handler is removed
            // from the old subscription and added again only when both ends exist, so a link
            // without a successor never reacts to predecessor changes.
            internal set
            {
                if (successor != null && predecessor != null)
                {
                    predecessor.PropertyChanged -= predecessorPropertyChanged;
                }
                successor = value;
                if (successor != null && predecessor != null)
                {
                    predecessor.PropertyChanged += predecessorPropertyChanged;
                }
            }
        }

        public Task Predecessor
        {
            get { return predecessor; }
            internal set { predecessor = value; }
        }

        public LinkType Type
        {
            get { return type; }
            set 
            {
                if (type != value)
                {
                    type = value;
                    OnTypeChanged(new EventArgs());
                }
            }
        }

        protected virtual void OnTypeChanged(EventArgs e)
        {
            // With no successor attached, a type change raises nothing.
            if (successor != null)
            {
                successor.RaiseChanged(new TaskChangedEventArgs(this, TaskChangedType.LinkChanged));
            }
        }

        /// <summary>
        /// This runs only while a successor is attached, so successor is not null here. Example:
        /// for FinishToStart, a change to the predecessor's Finish relocates the successor while a
        /// Start change does nothing; StartToStart reacts only to Start. Other types and properties
        /// are ignored.
        /// </summary>
        private void predecessor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Start")
            {
                if (type == LinkType.StartToStart)
                {
                    successor.Relocate();
                }
            }
            else if (e.PropertyName == "Finish")
            {
                if (type == LinkType.FinishToFinish || type == LinkType.FinishToStart)
                {
                    successor.Relocate();
                }
            }
        }

        #region Implementation of ILinkShape
        ITaskShape ILinkShape.Predecessor
        {
            get { return predecessor; }
        }

        ITaskShape ILinkShape.Successor
        {
            get { return successor; }
        }

        GanttLinkType ILinkShape.Type
        {
            get
            {
                // Any LinkType other than FinishToFinish and StartToStart maps to FinishToStart.
                switch (type)
                {
                    case LinkType.FinishToFinish:
                        return GanttLinkType.FinishToFinish;
                    case LinkType.StartToStart:
                        return GanttLinkType.StartToStart;
                    default:
                        return GanttLinkType.FinishToStart;
                }
            }
            set
            {
            }
        }
        #endregion
    }
}
