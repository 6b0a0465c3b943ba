using System.Windows.Forms;

namespace Velrotor.ProjectManager.Forms.Services
{
    class ToolStripDropDownItemImpl : ToolStripItemImpl, IToolStripDropDownItem
    {
        private ToolStripItemCollectionImpl dropDownItems;

        /// <summary>
        /// The drop-down collection starts empty and is separate from the underlying item's
        /// DropDownItems.
        /// </summary>
        internal ToolStripDropDownItemImpl(DesktopImpl desktop, ToolStripDropDownItem toolItem, ActionImpl action)
            : base(desktop, toolItem, action)
        {
            this.dropDownItems = new ToolStripItemCollectionImpl();
        }

        internal new ToolStripDropDownItem ToolItem
        {
            get { return base.ToolItem as ToolStripDropDownItem; }
        }

        public IToolStripItemCollection DropDownItems
        {
            get { return this.dropDownItems; }
        }
    }
}
