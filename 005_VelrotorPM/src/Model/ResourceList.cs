using System;
using Velrotor.Data;

namespace Velrotor.PM.Model
{
	/// <summary>
	/// The resources of a project; gives each a unique positive Id on insert, like TaskList.
	/// </summary>
	[Serializable]
	public class ResourceList : DynamicList<Resource>
	{
		#region Fields

		/// <summary>
		/// Always at least the largest Id inserted so far.
		/// </summary>
		int identityValue;

		#endregion

		#region Constructors

		public ResourceList()
		{
			identityValue = 0;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Id 0 or below means unnumbered and gets the next free number; a positive Id is kept and
		/// must be unique.
		/// </summary>
		protected override void InsertItem(int index, Resource item)
		{
			if (item.Id <= 0)
			{
				item.Id = ++identityValue;
			}
			else
			{
				identityValue = Math.Max(identityValue, item.Id);
			}
			if (GetById(item.Id) != null)
			{
				throw new ArgumentException(); // id must be unique
			}

			base.InsertItem(index, item);
		}

		/// <summary>
		/// Null when no resource has the Id.
		/// </summary>
		public Resource GetById(int id)
		{
			foreach (Resource resource in this)
			{
				if (resource.Id == id)
				{
					return resource;
				}
			}

			return null;
		}

		#endregion
	}
}
