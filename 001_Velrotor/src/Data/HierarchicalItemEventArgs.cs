namespace Velrotor.Data
{
    #region Using Directives Section.

    using System;
    
    #endregion

    #region Delegates Section.
    public delegate void HierarchicalItemEventHandler(object sender, HierarchicalItemEventArgs e);
    public delegate void HierarchicalItemParentChangedEventHandler(object sender, HierarchicalItemParentChangedEventArgs e);
    #endregion

    #region Classes Section.

    /// <summary>
    /// Provides data for hierarchical item event.
    /// </summary>
    public class HierarchicalItemEventArgs : EventArgs
    {
        private IHierarchicalItem item;

        /// <summary>
        /// Initializes a new instance of the <see cref="HierarchicalItemEventArgs"/> class.
        /// </summary>
        /// <param name="item">The item.</param>
        public HierarchicalItemEventArgs(IHierarchicalItem item)
        {
            this.item = item;
        }

        /// <summary>
        /// Gets a reference to the hierarchical item.
        /// </summary>
        /// <value>The item.</value>
        public IHierarchicalItem Item
        {
            get { return item; }
        }
    }

    public class HierarchicalItemParentChangedEventArgs : HierarchicalItemEventArgs
    {
        private IHierarchicalItem oldParent;

        /// <summary>
        /// A null oldParent means the item had no parent before, as when it is first attached.
        /// </summary>
        public HierarchicalItemParentChangedEventArgs(IHierarchicalItem item, IHierarchicalItem oldParent)
            : base(item)
        {
            this.oldParent = oldParent;
        }

        public IHierarchicalItem OldParent
        {
            get { return oldParent; }
        }
    }

    #endregion
}
