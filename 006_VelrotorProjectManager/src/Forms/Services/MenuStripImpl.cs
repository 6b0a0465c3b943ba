/*
 * Wraps a WinForms MenuStrip behind IMenuStrip and keeps the wrapper's item collection and the
 * real menu in step. The Create methods build wrappers around WinForms items; adding one to Items
 * appends its WinForms item to the form's menu and, when it carries an action, adds that action to
 * the desktop's action collection, while removing one takes the WinForms item back out.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velrotor.Collections;
using Velrotor.Forms.Controls.Grids;

namespace Velrotor.ProjectManager.Forms.Services
{
	internal class ToolStripItemCollectionImpl : CollectionBase<IToolStripItem>, IToolStripItemCollection
	{
		public ToolStripItemCollectionImpl()
		{
		}

		#region IToolStripItemCollection Members

		/// <summary>
		/// Linear search by Name: with duplicate names the first match wins, and an unknown name
		/// returns null.
		/// </summary>
		public IToolStripItem this[string name]
		{
			get
			{
				foreach (IToolStripItem item in this)
				{
					if (item.Name == name)
						return item;
				}

				return null;
			}
		}
		#endregion
	}

	internal class MenuStripImpl : IMenuStrip
	{
		#region Fields

		DesktopImpl desktop;
		ToolStripItemCollectionImpl items;
		System.Windows.Forms.MenuStrip appMenu;

		#endregion

		#region Constructors

		internal MenuStripImpl(DesktopImpl desktop, System.Windows.Forms.MenuStrip appMenu)
		{
			this.desktop = desktop;
			this.appMenu = appMenu;
			this.items = new ToolStripItemCollectionImpl();
			this.items.ItemAdded += new EventHandler<CollectionChangeEventArgs>(items_ItemAdded);
			this.items.ItemRemoved += new EventHandler<CollectionChangeEventArgs>(items_ItemRemoved);

		}

		#endregion

		#region Event handlers

		private void items_ItemRemoved(object sender, CollectionChangeEventArgs e)
		{
			// Expects each element to be a ToolStripItemImpl, as the Create methods here produce.
			ToolStripItemImpl item = e.Element as ToolStripItemImpl;
			this.appMenu.Items.Remove(item.ToolItem);
		}

		private void items_ItemAdded(object sender, CollectionChangeEventArgs e)
		{
			ToolStripItemImpl item = e.Element as ToolStripItemImpl;
			this.appMenu.Items.Add(item.ToolItem);

			// CreateSeparator passes a null action, so separators are skipped here.
			if (item.Action != null)
			{
				(desktop.Actions as ActionCollectionImpl).Add(item.Action);
			}
		}
		#endregion

		#region IMenuStrip Members

		public IToolStripItemCollection Items
		{
			get { return this.items; }
		}

		public IToolStripMenuItem CreateMenuItem(IAction action)
		{
			// Only ActionImpl is accepted because its Text, Name, Image and Enabled are copied
			// onto the new WinForms item; any other IAction, or null, throws ArgumentException.
			ActionImpl actionImpl = action as ActionImpl;

			if (actionImpl == null)
			{
				throw new System.ArgumentException();
			}

			ToolStripMenuItem menuItem = new ToolStripMenuItem(actionImpl.Text);
			menuItem.Name = actionImpl.Name;
			menuItem.Image = actionImpl.Image;
			menuItem.Enabled = actionImpl.Enabled;

			return new ToolStripMenuItemImpl(desktop, menuItem, actionImpl);
		}

		public IToolStripItem CreateSeparator()
		{
			return new ToolStripItemImpl(desktop, new ToolStripSeparator(), null);
		}

		public IToolStripMenuItem CreateMenuItem(string name, string text)
		{
			ToolStripMenuItem menuItem = new ToolStripMenuItem(text);
			menuItem.Name = name;

			// A name-and-text item still gets an imageless ActionImpl with the same name, handed
			// to the wrapper as its action.
			ActionImpl action = new ActionImpl(name, text, null);

			return new ToolStripMenuItemImpl(desktop, menuItem, action);
		}

		#endregion
	}
}
