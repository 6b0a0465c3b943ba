namespace Velrotor.Data
{
    #region Using Directives Section.

    using System;
    using System.Collections.Generic;
    
    #endregion

    /// <summary>
    /// An item that knows its place in a HierarchicalList: its row, its depth and its parent and
    /// children.
    /// </summary>
    public interface IHierarchicalItem : IDynamicItem
    {
        #region Properties

        /// <summary>
        /// Gets the index of the item.
        /// </summary>
        int Index { get;  }

        /// <summary>
        /// Gets the current level in the hierarchy.
        /// </summary>
        int Level { get; }

        /// <summary>
        /// Indicates whether the item is empty.
        /// </summary>
        bool IsEmpty { get; }

        /// <summary>
        /// Gets the parent of the item or null if the item is a root item.
        /// </summary>
        IHierarchicalItem Parent { get; }

        /// <summary>
        /// Gets the immediate descendants of the item.
        /// </summary>
        IList<IHierarchicalItem> Childs { get; }      

        #endregion
        
        /// <summary>
        /// True when the given item is an ancestor at any depth; the list uses this to drop queued
        /// descendants.
        /// </summary>
        bool DescendsFrom(IHierarchicalItem item);
    }
}
