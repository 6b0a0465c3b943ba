/*
 * Creates toolbars for the desktop and keeps a Toolbars submenu under the View menu in step with
 * them. CreateToolStrip builds a hidden strip and hooks its visibility, but the strip is docked in
 * the top panel and given a menu entry only when the returned wrapper is added to ToolStrips. The
 * strip name links the two: clicking the entry toggles the strip, and a visibility change on the
 * strip sets the entry's check mark.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velrotor.ProjectManager.Properties;

namespace Velrotor.ProjectManager.Forms.Services
{
    internal class ToolStripManagerImpl : IToolStripManager
    {
        #region Fields

        private DesktopImpl desktop;
        private ToolStripContainer toolStripContainer;
        private ToolStripCollectionImpl toolsStrips;
        private MenuStrip menuStrip;

        private ToolStripMenuItem toolbarsMenu;

        #endregion


        #region Constructors

        internal ToolStripManagerImpl(
            DesktopImpl desktop, 
            ToolStripContainer toolStripContainer,
            MenuStrip menuStrip)
        {
            this.desktop = desktop;
            this.toolStripContainer = toolStripContainer;
            this.menuStrip = menuStrip;

            this.toolsStrips = new ToolStripCollectionImpl();
            this.toolsStrips.ItemAdded += new EventHandler<CollectionChangeEventArgs>(toolsStrips_ItemAdded);
            this.toolsStrips.ItemRemoved += new EventHandler<CollectionChangeEventArgs>(toolsStrips_ItemRemoved);

            // This needs a top-level menu item named "View"; the Toolbars submenu is appended to
            // it after a separator.
            ToolStripMenuItem viewMenu = menuStrip.Items["View"] as ToolStripMenuItem;
            viewMenu.DropDownItems.Add(new ToolStripSeparator());
            this.toolbarsMenu = viewMenu.DropDownItems.Add(Resources.Text_Toolbars) as ToolStripMenuItem;
        }

        #endregion


        #region Properties

        #region ToolStrips

        public IToolStripCollection ToolStrips
        {
            get { return this.toolsStrips; }
        }

        #endregion

        #endregion


        #region IToolStripService.CreateToolStrip

        public IToolStrip CreateToolStrip(string name, string text)
        {
            ToolStrip toolStrip = new ToolStrip();
            toolStrip.Location = new Point(0, 40);
            toolStrip.Name = name;
            // The strip starts hidden; the VisibleChanged handler below finds the strip's menu
            // entry by this name.
            toolStrip.Visible = false;
			toolStrip.VisibleChanged += new EventHandler(toolStrip_VisibleChanged);
            return new ToolStripImpl(this.desktop, toolStrip, name, text);
        }

        #endregion

       
        #region Event Handlers

        private void toolsStrips_ItemRemoved(
            object sender, CollectionChangeEventArgs e)
        {
        }

        private void toolsStrips_ItemAdded(
            object sender, CollectionChangeEventArgs e)
        {
            ToolStripImpl itemImpl = e.Element as ToolStripImpl;
            toolStripContainer.TopToolStripPanel.Controls.Add(itemImpl.ToolStrip);
			
			// The entry gets the strip's name so both handlers can look it up, in the submenu and
			// in ToolStrips.
			ToolStripItem itemMenu = toolbarsMenu.DropDownItems.Add(itemImpl.Text);
			itemMenu.Name = itemImpl.Name;
			itemMenu.Click += new EventHandler(menuItem_Click);
        }

		private void toolStrip_VisibleChanged(object sender, EventArgs e)
		{
			ToolStrip toolStrip = sender as ToolStrip;
			// This mirrors visibility onto the check mark, so showing or hiding the strip from any
			// code also updates the menu.
			ToolStripMenuItem menuItem = toolbarsMenu.DropDownItems[toolStrip.Name] as ToolStripMenuItem;
			menuItem.Checked = toolStrip.Visible;
		}

		private void menuItem_Click(object sender, EventArgs e)
		{
				ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
				// The check flips first and the strip's visibility follows it; setting Visible can
				// then raise VisibleChanged, which writes the same value back.
				menuItem.Checked = !menuItem.Checked;
				
				IToolStrip toolStrip = toolsStrips[menuItem.Name];
				toolStrip.Visible = menuItem.Checked;
		}

        #endregion
    }
}
