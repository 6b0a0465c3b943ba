/*
 * LinkList holds the links of one task and also serves as an IList<ILinkShape> for the Gantt view,
 * forwarding each interface call to the typed collection by casting to Link. LinkPredecessorList
 * is the variant for a task's predecessors. Inserting into it filters out invalid or repeated
 * dependencies, then attaches the owning task as successor. Removing detaches it again, which
 * turns the link's change listening on and off.
 */
using System;
using System.Collections.Generic;
using Velrotor.PM.Properties;
using Velrotor.PM.Controls.GanttChart;

namespace Velrotor.PM.Model
{
    [Serializable]
    public class LinkList : Velrotor.Collections.CollectionBase<Link>, IList<ILinkShape>
    {
        private Task task;

        public LinkList(Task task)
        {
            this.task    = task;
        }

        protected internal Task Task
        {
            get { return task; }
        }

        #region Implementation of IList<ILinkShape>

        /// <summary>
        /// The interface members cast to Link, so passing an ILinkShape of another class throws
        /// InvalidCastException.
        /// </summary>
        int IList<ILinkShape>.IndexOf(ILinkShape item)
        {
            return IndexOf((Link)item);
        }

        void IList<ILinkShape>.Insert(int index, ILinkShape item)
        {
            this.Insert(index, (Link)item);
        }

        void IList<ILinkShape>.RemoveAt(int index)
        {
            RemoveAt(index);
        }

        ILinkShape IList<ILinkShape>.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
            }
        }

        #endregion

        #region Implementation of ICollection<ILinkShape>

        void ICollection<ILinkShape>.Add(ILinkShape item)
        {
            this.Add((Link)item);
        }

        void ICollection<ILinkShape>.Clear()
        {
            this.Clear();
        }

        bool ICollection<ILinkShape>.Contains(ILinkShape item)
        {
            return this.Contains((Link)item);
        }

        void ICollection<ILinkShape>.CopyTo(ILinkShape[] array, int arrayIndex)
        {
        }

        int ICollection<ILinkShape>.Count
        {
            get { return this.Count; }
        }

        bool ICollection<ILinkShape>.IsReadOnly
        {
            get { return false; }
        }

        bool ICollection<ILinkShape>.Remove(ILinkShape item)
        {
            return Remove((Link)item);
        }

        #endregion

        #region Implementation of IEnumerable<out ILinkShape>

        IEnumerator<ILinkShape> IEnumerable<ILinkShape>.GetEnumerator()
        {
            // Yields each Link of the typed enumeration as an ILinkShape.
            foreach (ILinkShape item in this)
            {
                yield return item;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }

    [Serializable]
    class LinkPredecessorList : LinkList
    {
        public LinkPredecessorList(Task task) : base(task)
        {
        }

        /// <summary>
        /// Three checks run before insertion. A link from the task to itself throws. A link between
        /// the task and its ancestor or descendant, or a second link from the same predecessor, is
        /// dropped without error.
        /// </summary>
        protected override void InsertItem(int index, Link item)
        {
            if (item.Predecessor == this.Task)
            {
                throw new InvalidOperationException(Exceptions.E_CannotAddLinkToSelf);
            }

            // Example: if the task is a child of the item's predecessor, DescendsFrom is true and
            // nothing is added.
            if (this.Task.DescendsFrom(item.Predecessor) || item.Predecessor.DescendsFrom(this.Task))
            {
                return;
            }

            // Duplicates are matched by predecessor only, so an existing link from A blocks
            // another link from A even with a different type.
            foreach (Link link in this.Task.Predecessors)
            {
                if (link.Predecessor == item.Predecessor)
                {
                    return;
                }
            }

            // Setting Successor before the base insert subscribes the link to its predecessor's
            // changes.
            item.Successor = this.Task;
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            Link item = this[index];
            // Clearing Successor unsubscribes the link from its predecessor before it leaves the
            // list.
            item.Successor = null;
            base.RemoveItem(index);
        }
    }
}
