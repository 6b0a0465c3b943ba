/*
 * Carries one dictionary change to event handlers: the kind of change, the key, and the value
 * before and after it. All four values are fixed in the constructor and then exposed only through
 * read-only properties.
 */
namespace Velrotor.Collections
{
    #region Using Directives Section.

    using System;

    #endregion

    #region Enums Section.

    /// <summary>
    /// Kind of change that a DictionaryChangeEventArgs reports through its Action property.
    /// </summary>
    public enum DictionaryChangeAction
    {
        Add,
        Remove,
        Replace
    }

    #endregion

    #region Classes Section.

    public class DictionaryChangeEventArgs : EventArgs
    {
        #region Member Variables

        private object key;
        private object oldValue;
        private object newValue;
        private DictionaryChangeAction action;

        #endregion

        #region Constructors

        /// <summary>
        /// Stores the arguments as given, without checks, so any of the three object values may be
        /// null.
        /// </summary>
        public DictionaryChangeEventArgs(DictionaryChangeAction action, object key, object oldValue, object newValue)
        {
            this.action = action;
            this.key = key;
            this.oldValue = oldValue;
            this.newValue = newValue;
        }

        #endregion

        #region Properties

        public object Key
        {
            get { return key; }
        }

        public object OldValue
        {
            get { return oldValue; }
        }

        public object NewValue
        {
            get { return newValue; }
        }

        public DictionaryChangeAction Action
        {
            get { return action; }
        }
        #endregion
    }

    #endregion
}
