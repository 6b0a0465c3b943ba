namespace Velrotor.Data
{
    #region Using Directives Section.

    using System.ComponentModel;
    
    #endregion

    /// <summary>
    /// Represents a dynamic list item.
    /// </summary>
    public interface IDynamicItem : INotifyPropertyChanged, IEditableObject
    {
        /// <summary>
        /// Indicates whether the Item has been modified.
        /// </summary>
        bool IsModified { get; set; }
    }
}
