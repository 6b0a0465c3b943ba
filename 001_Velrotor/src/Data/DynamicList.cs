namespace Velrotor.Data
{
	#region Using Directives Section.

	using System;
	using System.ComponentModel;

	#endregion

	/// <summary>
	/// A <see cref="System.ComponentModel.BindingList&lt;T&gt;" /> that creates its own items,
	/// reports adds and removes through ItemAdded and ItemRemoved, and marks itself modified on
	/// every add, remove, move and item change.
	/// </summary>
	[Serializable]
	public class DynamicList<T> : BindingList<T>, IDynamicList where T : DynamicItem, new()
	{
		#region Member Variables

		/// <summary>
		/// Not serialized: a list that has just been read is unmodified.
		/// </summary>
		[NonSerialized()]
		private bool isModified;

		private bool suppressEvents;

		[field: NonSerialized()]
		public event EventHandler<CollectionChangeEventArgs> ItemAdded;

		[field: NonSerialized()]
		public event EventHandler<CollectionChangeEventArgs> ItemRemoved;

		#endregion

		#region Properties

		/// <summary>
		/// Set by the list itself on every change; only a caller resets it.
		/// </summary>
		public bool IsModified
		{
			get { return isModified; }
			set { isModified = value; }
		}

		/// <summary>
		/// When true, neither ListChanged nor ItemAdded/ItemRemoved is raised. Changes still mark
		/// the list modified.
		/// </summary>
		public bool SuppressEvents
		{
			get { return suppressEvents; }
			set { suppressEvents = value; }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Creates a new item. It is not added to the list; the caller inserts it where it belongs.
		/// </summary>
		public virtual IDynamicItem CreateNew()
		{
			return new T();
		}

		#endregion

		#region BindingList Members

		protected override void InsertItem(int index, T item)
		{
			base.InsertItem(index, item);
			OnItemAdded(new CollectionChangeEventArgs(CollectionChangeAction.Add, item));
		}

		protected override void RemoveItem(int index)
		{
			T item = this[index];
			base.RemoveItem(index);
			OnItemRemoved(new CollectionChangeEventArgs(CollectionChangeAction.Remove, item));
		}

		/// <summary>
		/// Removes from the end, one item at a time, so the subclasses' RemoveItem clean-up runs for
		/// every item.
		/// </summary>
		protected override void ClearItems()
		{
			while (this.Count > 0)
				RemoveItem(this.Count - 1);
		}

		/// <summary>
		/// Adds, removes, moves and item changes mark the list modified; a reset or a change of the
		/// item properties does not.
		/// </summary>
		protected override void OnListChanged(ListChangedEventArgs e)
		{
			switch (e.ListChangedType)
			{
				case ListChangedType.ItemAdded:
				case ListChangedType.ItemDeleted:
				case ListChangedType.ItemMoved:
				case ListChangedType.ItemChanged:
					isModified = true;
					break;
			}

			if (!suppressEvents)
				base.OnListChanged(e);
		}

		#endregion

		#region Event methods

		protected virtual void OnItemAdded(CollectionChangeEventArgs e)
		{
			if (!suppressEvents && ItemAdded != null)
				ItemAdded(this, e);
		}

		protected virtual void OnItemRemoved(CollectionChangeEventArgs e)
		{
			if (!suppressEvents && ItemRemoved != null)
				ItemRemoved(this, e);
		}

		#endregion
	}
}
