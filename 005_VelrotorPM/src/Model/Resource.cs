using System;
using Velrotor.Data;

namespace Velrotor.PM.Model
{
	/// <summary>
	/// A person (Human) or a material that tasks are assigned to; its rates give the assignments
	/// their cost.
	/// </summary>
	[Serializable]
	public class Resource : DynamicItem
	{
		#region Fields

		/// <summary>
		/// Not serialized: a copy pasted into a resource list gets a new Id there.
		/// </summary>
		[NonSerialized]
		int id;
		string name;
		ResourceType resourceType;
		decimal availableUnits;
		decimal perUseCost;
		Rate standardRate;
		string email;
		string notes;

		#endregion

		#region Constructors

		/// <summary>
		/// A human resource available at 100 % with a rate of 0 per hour.
		/// </summary>
		public Resource()
		{
			resourceType = ResourceType.Human;
			availableUnits = 1;
			standardRate = new Rate();
		}

		#endregion

		#region Properties

		/// <summary>
		/// 0 or below means unnumbered; ResourceList gives the Id on insert.
		/// </summary>
		public int Id
		{
			get { return id; }
			set { id = value; }
		}

		public string Name
		{
			get { return name; }
			set
			{
				if (name != value)
				{
					name = value;
					OnPropertyChanged("Name");
				}
			}
		}

		public ResourceType ResourceType
		{
			get { return resourceType; }
			set
			{
				if (resourceType != value)
				{
					resourceType = value;
					OnPropertyChanged("ResourceType");
				}
			}
		}

		/// <summary>
		/// A fraction: 1 is 100 %.
		/// </summary>
		public decimal AvailableUnits
		{
			get { return availableUnits; }
			set
			{
				if (availableUnits != value)
				{
					availableUnits = value;
					OnPropertyChanged("AvailableUnits");
				}
			}
		}

		public decimal PerUseCost
		{
			get { return perUseCost; }
			set
			{
				if (perUseCost != value)
				{
					perUseCost = value;
					OnPropertyChanged("PerUseCost");
				}
			}
		}

		/// <summary>
		/// Never null: a cleared rate becomes 0 per hour.
		/// </summary>
		public Rate StandardRate
		{
			get { return standardRate; }
			set
			{
				if (value == null)
				{
					value = new Rate();
				}
				if (!Rate.Equals(standardRate, value))
				{
					standardRate = value;
					OnPropertyChanged("StandardRate");
				}
			}
		}

		public string Email
		{
			get { return email; }
			set
			{
				if (email != value)
				{
					email = value;
					OnPropertyChanged("Email");
				}
			}
		}

		public string Notes
		{
			get { return notes; }
			set
			{
				if (notes != value)
				{
					notes = value;
					OnPropertyChanged("Notes");
				}
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// The name; empty for a resource without one, as lists that show resources need a text.
		/// </summary>
		public override string ToString()
		{
			return name ?? string.Empty;
		}

		#endregion
	}
}
