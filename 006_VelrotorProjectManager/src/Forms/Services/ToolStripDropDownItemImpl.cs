/*
 * Wraps a drop-down tool strip item so its child items can be managed through the
 * IToolStripItemCollection interface. Adding or removing a wrapper in DropDownItems raises an
 * event that adds or removes the wrapped control in the real item's DropDownItems. This keeps both
 * lists in the same membership.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Velrotor.ProjectManager.Forms.Services
{
    class ToolStripDropDownItemImpl : ToolStripItemImpl, IToolStripDropDownItem
    {
        private ToolStripItemCollectionImpl dropDownItems;

        /// <summary>
        /// The drop-down collection starts empty and is kept in step with the underlying item's
        /// DropDownItems: adding or removing in it adds or removes the control.
        /// </summary>
        internal ToolStripDropDownItemImpl(DesktopImpl desktop, ToolStripDropDownItem toolItem, ActionImpl action)
            : base(desktop, toolItem, action)
        {
            this.dropDownItems = new ToolStripItemCollectionImpl();
            this.dropDownItems.ItemAdded += new EventHandler<CollectionChangeEventArgs>(dropDownItems_ItemAdded);
            this.dropDownItems.ItemRemoved += new EventHandler<CollectionChangeEventArgs>(dropDownItems_ItemRemoved);
        }

        /// <summary>
        /// Casts the base item back to its drop-down type; the constructor accepts only a
        /// ToolStripDropDownItem, so the cast yields that item.
        /// </summary>
        internal new ToolStripDropDownItem ToolItem
        {
            get { return base.ToolItem as ToolStripDropDownItem; }
        }

        public IToolStripItemCollection DropDownItems
        {
            get { return this.dropDownItems; }
        }

        private void dropDownItems_ItemRemoved(object sender, CollectionChangeEventArgs e)
        {
            // Each element is treated as a ToolStripItemImpl, and its control is what the real
            // drop-down list holds.
            ToolStripItemImpl item = e.Element as ToolStripItemImpl;
            this.ToolItem.DropDownItems.Remove(item.ToolItem);
        }

        private void dropDownItems_ItemAdded(object sender, CollectionChangeEventArgs e)
        {
            ToolStripItemImpl item = e.Element as ToolStripItemImpl;
            this.ToolItem.DropDownItems.Add(item.ToolItem);
        }
    }
}
