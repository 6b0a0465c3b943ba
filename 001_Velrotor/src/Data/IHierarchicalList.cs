namespace Velrotor.Data
{
    #region Using Directives Section.

    using System;
    using System.ComponentModel;

    #endregion
    
    /// <summary>
    /// A binding list whose rows form a tree; each item's children follow it directly, below its
    /// own subtree.
    /// </summary>
    public interface IHierarchicalList : IBindingList
    {
        #region Properties

        /// <summary>
        /// The last row that is filled or has a parent, or null. It is recounted on every
        /// ListChanged.
        /// </summary>
        IHierarchicalItem LastNonEmptyItem { get; }

        /// <summary>
        /// When true, a new last filled root row is made a child of the previous last row's parent,
        /// along with the empty rows just above it.
        /// </summary>
        bool AutoIndentAddedItems { get; set; }
        
        #endregion

        #region Events

        /// <summary>
        /// Occurs when the last non empty item is changed.
        /// </summary>
        event EventHandler LastNonEmptyItemChanged;

        /// <summary>
        /// Occurs when the parent of an item has changed.
        /// </summary>
        event HierarchicalItemParentChangedEventHandler ItemParentChanged;
        
        #endregion

        #region Methods

        /// <summary>
        /// Adds the specified value to the list with the specified parent.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="parent">The parent.</param>
        void Add(IHierarchicalItem item, IHierarchicalItem parent);

        /// <summary>
        /// Inserts the specified value to the list with the specified parent.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="item">The item.</param>
        /// <param name="parent">The parent.</param>
        void Insert(int index, IHierarchicalItem item, IHierarchicalItem parent);

        /// <summary>
        /// Indents the specified item. 
        /// </summary>
        /// <param name="item">The item.</param>
        void Indent(IHierarchicalItem item);

        /// <summary>
        /// Indents the specified items.
        /// </summary>
        void Indent(IHierarchicalItem[] items);

        /// <summary>
        /// Outdents the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        void Outdent(IHierarchicalItem item);

        /// <summary>
        /// Outdents the specified items.
        /// </summary>
        /// <param name="items">The items.</param>
        void Outdent(IHierarchicalItem[] items);

        /// <summary>
        /// Moves the specified item on top of the prior item.
        /// </summary>
        /// <param name="item"></param>
        void MoveUp(IHierarchicalItem item);

        /// <summary>
        /// Moves the specified item under the following item.
        /// </summary>
        /// <param name="item"></param>
        void MoveDown(IHierarchicalItem item);

        /// <summary>
        /// Finds the item in the requested direction while the specified conditions are true.
        /// </summary>
        /// <param name="current">The current item.</param>
        /// <param name="flags">The flags.</param>
        /// <returns></returns>
        IHierarchicalItem Find(IHierarchicalItem current, HierarchicalSearchFlag flags);

        /// <summary>
        /// Finds the last item in the requested direction while the specified conditions are true.
        /// </summary>
        /// <param name="current">The current item.</param>
        /// <param name="flags">The flags.</param>
        /// <returns></returns>
        IHierarchicalItem FindLast(IHierarchicalItem current, HierarchicalSearchFlag flags);

        /// <summary>
        /// Finds all items in the requested direction while the specified conditions are true.
        /// </summary>
        /// <param name="current">The current item.</param>
        /// <param name="flags">The flags.</param>
        /// <returns></returns>
        IHierarchicalItem[] FindAll(IHierarchicalItem current, HierarchicalSearchFlag flags);
        #endregion
    }

    #region Enumerators Section.

    /// <summary>
    /// Sibling, Child and Descendant pick the depths allowed. Previous and Next pick the directions
    /// and may be combined. AllowEmpty lets empty rows match.
    /// </summary>
    [Flags()]
    public enum HierarchicalSearchFlag
    {
        Sibling = 1,
        Child = 2,
        Descendant = 4,
        AllowEmpty = 8,
        Previous = 16,
        Next = 32,
        /// <summary>
        /// Any sibling in that direction, empty or not. Used alone, without Descendant, deeper rows
        /// are skipped but do not stop the search.
        /// </summary>
        AnyPreviousSibling = Sibling | AllowEmpty | Previous,
        AnyNextSibling = Sibling | AllowEmpty | Next,
        /// <summary>
        /// A shallower row matches instead of ending the search. With Sibling | Next it finds the
        /// next row at the item's level or shallower, the row after the item's subtree.
        /// </summary>
        AncestorSibling = 64
    }
    #endregion
}
