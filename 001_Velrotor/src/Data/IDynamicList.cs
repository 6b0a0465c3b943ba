namespace Velrotor.Data
{
    #region Using Directives Section.

    using System;
    using System.ComponentModel;
    
    #endregion

    /// <summary>
    /// A binding list that can create its own items and report adds and removes separately from
    /// ListChanged.
    /// </summary>
    public interface IDynamicList : IBindingList
    {
        #region Methods

        /// <summary>
        /// Creates a new item.
        /// </summary>
        /// <returns></returns>
        IDynamicItem CreateNew();

        #endregion

        #region Events

        /// <summary>
        /// Occurs when an item has been added.
        /// </summary>
        event EventHandler<CollectionChangeEventArgs> ItemAdded;

        /// <summary>
        /// Occurs when an item has been removed.
        /// </summary>
        event EventHandler<CollectionChangeEventArgs> ItemRemoved;

        #endregion

        #region Properties

        /// <summary>
        /// Indicates whether the list has been modified.
        /// </summary>
        bool IsModified { get; set; }

        #endregion

        #region Suppress Events/Member Variables

        /// <summary>
        /// If value is <strong>true</strong> all events are fired. Otherwise events are suppressed.
        /// </summary>
        bool SuppressEvents { get; set; }
        
        #endregion
    }
}
