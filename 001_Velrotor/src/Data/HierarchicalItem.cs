namespace Velrotor.Data
{
	#region Using Directives Section.

	using System;
	using System.Collections.Generic;

	#endregion

	/// <summary>
	/// An item of a <see cref="HierarchicalList&lt;T&gt;" />. The list sets Parent and List and
	/// keeps the Childs lists; the item only stores them and works out its row and depth.
	/// </summary>
	[Serializable]
	public abstract class HierarchicalItem : DynamicItem, IHierarchicalItem
	{
		#region Member Variables

		private IHierarchicalItem parent;
		private List<IHierarchicalItem> childs = new List<IHierarchicalItem>();

		/// <summary>
		/// Not serialized; the list restores it after deserialization.
		/// </summary>
		[NonSerialized()]
		private IHierarchicalList list;

		#endregion

		#region Properties

		/// <summary>
		/// The setter only stores the value; the list adds the item to the parent's Childs.
		/// </summary>
		public IHierarchicalItem Parent
		{
			get { return parent; }
			internal set { parent = value; }
		}

		/// <summary>
		/// Serialized with the item, so a copied subtree keeps its children.
		/// </summary>
		public IList<IHierarchicalItem> Childs
		{
			get { return childs; }
		}

		/// <summary>
		/// The list that holds the item, or null.
		/// </summary>
		public IHierarchicalList List
		{
			get { return list; }
			internal set { list = value; }
		}

		/// <summary>
		/// The row of the item in its list, or -1 when it is in no list.
		/// </summary>
		public int Index
		{
			get { return list != null ? list.IndexOf(this) : -1; }
		}

		/// <summary>
		/// The number of ancestors: 0 for a root item.
		/// </summary>
		public int Level
		{
			get
			{
				int level = 0;
				for (IHierarchicalItem p = parent; p != null; p = p.Parent)
					level++;
				return level;
			}
		}

		/// <summary>
		/// What makes an item empty is up to the subclass. A property change that alters it must be
		/// reported through OnPropertyChanged, so the list recounts its last non empty item.
		/// </summary>
		public abstract bool IsEmpty { get; }

		#endregion

		#region Public Methods

		/// <summary>
		/// True when the given item is an ancestor at any depth; an item does not descend from
		/// itself.
		/// </summary>
		public bool DescendsFrom(IHierarchicalItem item)
		{
			for (IHierarchicalItem p = parent; p != null; p = p.Parent)
			{
				if (p == item)
					return true;
			}
			return false;
		}

		#endregion
	}
}
