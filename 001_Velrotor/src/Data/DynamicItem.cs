namespace Velrotor.Data
{
	#region Using Directives Section.

	using System;
	using System.ComponentModel;

	#endregion

	/// <summary>
	/// Base of the items kept in a <see cref="DynamicList&lt;T&gt;" />. Each property change is
	/// reported through PropertyChanged, which the list turns into ListChanged, and marks the item
	/// modified.
	/// </summary>
	[Serializable]
	public abstract class DynamicItem : IDynamicItem
	{
		#region Member Variables

		private bool isModified;

		/// <summary>
		/// Not serialized: items are copied through the clipboard without their subscribers.
		/// </summary>
		[field: NonSerialized()]
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region Properties

		/// <summary>
		/// Set by every property change; only a caller resets it.
		/// </summary>
		public bool IsModified
		{
			get { return isModified; }
			set { isModified = value; }
		}

		#endregion

		#region IEditableObject Members

		/// <summary>
		/// Bound grids call these around a row edit. Changes apply at once, so there is no copy to
		/// commit or to restore.
		/// </summary>
		public virtual void BeginEdit()
		{
		}

		public virtual void EndEdit()
		{
		}

		public virtual void CancelEdit()
		{
		}

		#endregion

		#region Event methods

		protected virtual void OnPropertyChanged(string propertyName)
		{
			isModified = true;

			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion
	}
}
