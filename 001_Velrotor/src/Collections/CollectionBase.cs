namespace Velrotor.Collections
{
	#region Using Directives Section.

	using System;
	using System.Collections.ObjectModel;
	using System.ComponentModel;

	#endregion

	/// <summary>
	/// A <see cref="Collection&lt;T&gt;" /> that reports each item put in or taken out. Subclasses
	/// override InsertItem and RemoveItem and call the base, which raises the event once the list
	/// has changed. Clear also removes the items one by one through RemoveItem, so the subclasses'
	/// per-item clean-up runs.
	/// </summary>
	[Serializable]
	public class CollectionBase<T> : Collection<T>
	{
		#region Member Variables

		/// <summary>
		/// Not serialized: after deserialization the collection has no subscribers.
		/// </summary>
		[field: NonSerialized()]
		public event EventHandler<CollectionChangeEventArgs> ItemAdded;

		[field: NonSerialized()]
		public event EventHandler<CollectionChangeEventArgs> ItemRemoved;

		#endregion

		#region Collection<T> Members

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
		/// A replaced item is reported as removed, the new one as added.
		/// </summary>
		protected override void SetItem(int index, T item)
		{
			T oldItem = this[index];
			base.SetItem(index, item);
			OnItemRemoved(new CollectionChangeEventArgs(CollectionChangeAction.Remove, oldItem));
			OnItemAdded(new CollectionChangeEventArgs(CollectionChangeAction.Add, item));
		}

		/// <summary>
		/// Removes from the end, one item at a time, through RemoveItem.
		/// </summary>
		protected override void ClearItems()
		{
			while (this.Count > 0)
				RemoveItem(this.Count - 1);
		}

		#endregion

		#region Event methods

		protected virtual void OnItemAdded(CollectionChangeEventArgs e)
		{
			if (ItemAdded != null)
				ItemAdded(this, e);
		}

		protected virtual void OnItemRemoved(CollectionChangeEventArgs e)
		{
			if (ItemRemoved != null)
				ItemRemoved(this, e);
		}

		#endregion
	}
}
