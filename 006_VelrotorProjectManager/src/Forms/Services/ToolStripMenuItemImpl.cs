/*
 * Wraps a Windows Forms menu item whose children live in a wrapper collection; adding or removing
 * a child there adds or removes its control in the menu item's DropDownItems. As on tool strips, a
 * child that carries an action registers that action once with the desktop's action collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Velrotor.ProjectManager.Forms.Services
{
    interface IToolStripMenuItem : IToolStripItem
    {
        IToolStripItemCollection Items { get; }
    }

    class ToolStripMenuItemImpl : ToolStripItemImpl, IToolStripMenuItem
    {
        /// <summary>
        /// Stored as IDesktop although the constructor receives DesktopImpl; only Actions is used,
        /// cast to ActionCollectionImpl for its duplicate-skipping Add.
        /// </summary>
        private IDesktop desktop;
        private ToolStripMenuItem menuItem;
        private ToolStripItemCollectionImpl items;

        internal ToolStripMenuItemImpl(DesktopImpl desktop, ToolStripMenuItem menuItem, ActionImpl action)
            : base(desktop, menuItem, action)
        {
            this.desktop = desktop;
            this.menuItem = menuItem;

            // Children must be added through Items to show in the drop-down; the handlers below
            // keep the two lists matched.
            items = new ToolStripItemCollectionImpl();
            items.ItemAdded += new EventHandler<CollectionChangeEventArgs>(items_ItemAdded);
            items.ItemRemoved += new EventHandler<CollectionChangeEventArgs>(items_ItemRemoved);
        }

        #region IToolStripMenuItem Members

        public IToolStripItemCollection Items
        {
            get
            {
                return items;
            }
        }

        private void items_ItemRemoved(object sender, CollectionChangeEventArgs e)
        {
            ToolStripItemImpl item = e.Element as ToolStripItemImpl;
            menuItem.DropDownItems.Remove(item.ToolItem);
        }

        private void items_ItemAdded(object sender, CollectionChangeEventArgs e)
        {
            // The element must be a ToolStripItemImpl or a subclass so that its control can be
            // read from ToolItem.
            ToolStripItemImpl item = e.Element as ToolStripItemImpl;
            menuItem.DropDownItems.Add(item.ToolItem);
            if (item.Action != null)
            {
                ((ActionCollectionImpl)desktop.Actions).Add(item.Action);
            }
        }

        #endregion
    }
}
