/*
 * Wraps a Windows Forms ToolStrip behind IToolStrip and builds button, drop-down, label, separator
 * and combo-box wrappers for it. A created item does not appear on the strip until it is added to
 * Items. The wrapper collection's ItemAdded and ItemRemoved events copy each change onto the real
 * ToolStrip's items. Adding an item that carries an action also registers that action in the
 * desktop's action collection, which skips duplicates, so an action shown in both a menu and a
 * toolbar is stored once. Visible and Enabled pass straight through to the underlying control.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Velrotor.ProjectManager.Forms.Services;

namespace Velrotor.ProjectManager.Forms.Services
{
    /// <summary>
    /// The Create methods return detached items, and callers add them to Items to show them.
    /// </summary>
    interface IToolStrip
    {
        string Name { get; }
        string Text { get; }
        bool Visible { get; set; }
        bool Enabled { get; set; }
        IToolStripItemCollection Items { get; }

        IToolStripItem CreateButton(IAction action);
        IToolStripItem CreateSeparator();
        IToolStripDropDownItem CreateDropDownButton(IAction action);
        IToolStripItem CreateLabel(string text);

        IToolStripComboBox CreateComboBox(string name);
    }

    class ToolStripImpl : IToolStrip
    {
        /// <summary>
        /// Shared desktop, passed to every item wrapper and used to reach its action collection.
        /// </summary>
        private DesktopImpl desktop;
        private ToolStrip toolStrip;
        private string name;
        private string text;
        private ToolStripItemCollectionImpl items;

        internal ToolStripImpl(DesktopImpl desktop, ToolStrip toolStrip, string name, string text)
        {
            this.desktop = desktop;
            this.toolStrip = toolStrip;
            this.name = name;
            this.text = text;

            // These handlers keep Items and toolStrip.Items in step; controls added to the
            // underlying ToolStrip directly do not appear in this list.
            items = new ToolStripItemCollectionImpl();
            items.ItemAdded += new EventHandler<CollectionChangeEventArgs>(items_ItemAdded);
            items.ItemRemoved += new EventHandler<CollectionChangeEventArgs>(items_ItemRemoved);
        }

        internal ToolStrip ToolStrip
        {
            get
            {
                return toolStrip;
            }
        }

        #region IToolStrip Members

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

        public bool Visible
        {
            get
            {
                return toolStrip.Visible;
            }
            set
            {
                toolStrip.Visible = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return toolStrip.Enabled;
            }
            set
            {
                toolStrip.Enabled = value;
            }
        }

        public IToolStripItemCollection Items
        {
            get
            {
                return items;
            }
        }

        /// <summary>
        /// action must be non-null because its members are read at once. Text, image and enabled
        /// state are copied at creation, and the button displays only the image.
        /// </summary>
        public IToolStripItem CreateButton(IAction action)
        {
            ToolStripButton button = new ToolStripButton(action.Text);
            button.Image = action.Image;
            button.Enabled = action.Enabled;
            button.DisplayStyle = ToolStripItemDisplayStyle.Image;
            // An IAction that is not an ActionImpl becomes null through the as cast, so the
            // wrapper receives no action.
            return new ToolStripItemImpl(desktop, button, action as ActionImpl);
        }

        public IToolStripItem CreateSeparator()
        {
            ToolStripSeparator separator = new ToolStripSeparator();
            // Separators carry no action, so adding one registers nothing with the desktop.
            return new ToolStripItemImpl(desktop, separator, null);
        }

        public IToolStripDropDownItem CreateDropDownButton(IAction action)
        {
            ToolStripDropDownButton dropDownButton = new ToolStripDropDownButton(action.Text);
            dropDownButton.Image = action.Image;
            dropDownButton.Enabled = action.Enabled;
            dropDownButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            return new ToolStripDropDownItemImpl(desktop, dropDownButton, action as ActionImpl);
        }

        /// <summary>
        /// Labels carry no action, so adding one registers nothing with the desktop.
        /// </summary>
        public IToolStripItem CreateLabel(string text)
        {
            ToolStripLabel label = new ToolStripLabel(text);
            return new ToolStripItemImpl(desktop, label, null);
        }

        public IToolStripComboBox CreateComboBox(string name)
        {
            ToolStripComboBox comboBox = new ToolStripComboBox(name);
            // DropDownList restricts the user to picking from Items; free text cannot be typed.
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            return new ToolStripComboBoxImpl(desktop, comboBox);
        }

        #endregion

        private void items_ItemRemoved(object sender, CollectionChangeEventArgs e)
        {
            // Elements must be ToolStripItemImpl instances, including subclasses such as
            // ToolStripMenuItemImpl, because the control to remove is read from ToolItem.
            ToolStripItemImpl item = e.Element as ToolStripItemImpl;
            toolStrip.Items.Remove(item.ToolItem);
        }

        private void items_ItemAdded(object sender, CollectionChangeEventArgs e)
        {
            ToolStripItemImpl item = e.Element as ToolStripItemImpl;
            toolStrip.Items.Add(item.ToolItem);
            // Registering the action lets the desktop find it by name later;
            // ActionCollectionImpl.Add ignores one that is already present, so a toolbar button
            // and a menu item built from the same action do not duplicate it.
            if (item.Action != null)
            {
                ((ActionCollectionImpl)desktop.Actions).Add(item.Action);
            }
        }
    }
}
