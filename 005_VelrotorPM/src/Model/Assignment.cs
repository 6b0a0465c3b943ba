/*
 * Links a task to a resource with a units share and derives estimated work and cost from the
 * task's length and the resource's standard rate. The task and resource references are not
 * serialized; only resourceId, captured on serializing, survives, so TaskList.InsertItem can
 * rebind the resource by id. Setting Resource first raises ResourceChanging, which may cancel, and
 * SetResource then moves the PropertyChanged subscription and announces Resource, EstimatedCost
 * and EstimatedWork. Any change on the resource is relayed as a Resource change.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Velrotor.Data;
#pragma warning disable 1591

namespace Velrotor.PM.Model
{
	[Serializable]
	public class Assignment : DynamicItem
	{
		#region Fields

		/// <summary>
		/// Kept in a field so the very delegate subscribed in SetResource can also be removed;
		/// OnDeserialized recreates it.
		/// </summary>
		[NonSerialized]
		PropertyChangedEventHandler resourcePropertyChanged;
		[NonSerialized]
		Task task;
		[NonSerialized]
		Resource resource;
		/// <summary>
		/// Written only by OnSerializing, -1 when there is no resource.
		/// </summary>
		int resourceId;
		decimal units;
		decimal estimatedCost;
		Work estimatedWork;

		#endregion

		#region Events

		public event AssignmentResourceChangingEventHandler ResourceChanging;

		#endregion

		#region Constructors

		/// <summary>
		/// No resource and units 1, which ToString shows without a percentage.
		/// </summary>
		public Assignment()
			: this(null, 1)
		{
		}

		public Assignment(Resource resource, decimal units)
		{
			resourcePropertyChanged = resource_PropertyChanged;
			task = null;

			this.units = units;
			estimatedWork = new Work(0);

			SetResource(resource);
		}

		#endregion

		#region Properties

		public Resource Resource
		{
			get
			{
				return resource;
			}
			set
			{
				// Assigning the current resource does nothing, so null throws only when a resource
				// is already set.
				if (resource != value)
				{
					if (value == null)
					{
						throw new ArgumentException(); // resource is undefined
					}
					AssignmentResourceChangingEventArgs e = new AssignmentResourceChangingEventArgs(this, value); 
					OnResourceChanging(e);
					// A handler that cancels leaves the old resource and its subscription in
					// place.
					if (e.Cancel)
					{
						return;
					}
					SetResource(value);
				}
			}
		}

		internal int ResourceId
		{
			get
			{
				return resourceId;
			}
		}

		public Task Task
		{
			get
			{
				return task;
			}
			internal set
			{
				task = value;
			}
		}

		public decimal Units
		{
			get
			{
				return units;
			}
			set
			{
				if (units != value)
				{
					// The new value must lie in the range 0 to 100.
					if (value < 0 || value > 100)
					{
						throw new ArgumentException(); // invalid units value
					}
					units = value;
					// Cost and work both scale with units, so they are announced as changed too.
					OnPropertyChanged("Units");
					OnPropertyChanged("EstimatedCost");
					OnPropertyChanged("EstimatedWork");
				}
			}
		}

		public DateTime Start
		{
			get
			{
				if (task != null)
				{
					return task.Start;
				}
				return DateTime.MinValue;
			}
		}

		public DateTime Finish
		{
			get
			{
				if (task != null)
				{
					return task.Finish;
				}
				return DateTime.MinValue;
			}
		}

		public Work EstimatedWork
		{
			get
			{
				// Without a resource or task the last computed value is returned, zero work at
				// first.
				if (Resource == null || task == null)
				{
					return estimatedWork;
				}
				estimatedWork = GetEstimatedWork(task.Length);
				return estimatedWork;
			}
		}

		public decimal EstimatedCost
		{
			get
			{
				if (Resource == null || task == null)
				{
					return estimatedCost;
				}

				// Per-use cost scales with units; the time-based part is added below.
				estimatedCost = units * resource.PerUseCost;

				if (Resource.ResourceType == ResourceType.Human)
				{
					Work work = EstimatedWork;
					// Work is expressed in the rate's unit, e.g. units 0.5 over 4 days of 8 hours
					// is 16 hours, and at 10 per hour adds 160.
					switch (Resource.StandardRate.Unit)  // Hour or Day per de ResourceRate SandardRate
					{
						case RateUnit.PerDay:
							work = work.ConvertTo(WorkUnit.Day, task.Length.IsAbsolute, task.Calendar);
							break;

						case RateUnit.PerHour:
							work = work.ConvertTo(WorkUnit.Hour, task.Length.IsAbsolute, task.Calendar);
							break;

						default:
							throw new ArgumentException(); // invalid rate unit
					}

					estimatedCost += work.Value * Resource.StandardRate.Value;
				}
				else // Resource.ResourceType == ResourceType.Material
				{
					// Material cost uses the task length rather than work, e.g. 3 days at 5 per
					// day with units 2 adds 30.
					Length length;
					switch (Resource.StandardRate.Unit)
					{
						case RateUnit.PerDay:
							length = task.Length.ConvertTo(task.Length.IsAbsolute ? LengthUnit.AbsoluteDay : LengthUnit.Day, task.Calendar);
							break;

						case RateUnit.PerHour:
							length = task.Length.ConvertTo(task.Length.IsAbsolute ? LengthUnit.AbsoluteHour : LengthUnit.Hour, task.Calendar);
							break;

						default:
							throw new ArgumentException(); // invalid rate unit
					}

					estimatedCost += length.Value * Resource.StandardRate.Value * units;
				}

				return estimatedCost;
			}
		}

		public decimal Progress
		{
			get
			{
				if (task != null)
				{
					return task.Progress;
				}
				return 0;
			}
		}

		#endregion

		#region Serialization

		[OnSerializing]
		void OnSerializing(StreamingContext context)
		{
			// Stores -1 when there is no resource.
			resourceId = (resource == null) ? -1 : resource.Id;
		}

		[OnDeserialized]
		void OnDeserialized(StreamingContext context)
		{
			// The constructor does not run on deserialization, so the relay delegate is rebuilt
			// here; resource stays null until rebound by id.
			resourcePropertyChanged = resource_PropertyChanged;
		}

		#endregion

		#region Methods

		void SetResource(Resource value)
		{
			if (resource != value)
			{
				// Unsubscribing stops the old resource's changes from being relayed.
				if (resource != null)
				{
					resource.PropertyChanged -= resourcePropertyChanged;
				}
				resource = value;
				if (resource != null)
				{
					resource.PropertyChanged += resourcePropertyChanged;
				}
				OnPropertyChanged("Resource");
				OnPropertyChanged("EstimatedCost");
				OnPropertyChanged("EstimatedWork");
			}
		}

		protected void OnResourceChanging(AssignmentResourceChangingEventArgs e)
		{
			if (ResourceChanging != null)
			{
				ResourceChanging(this, e);
			}
		}

		public Work GetEstimatedWork(Length length)
		{
			// Non-human resources give zero work; for a human resource the task must be set, since
			// its calendar is used.
			if (Resource != null && Resource.ResourceType == ResourceType.Human)
			{
				// The length is taken in hours (elapsed hours for an absolute length), so units 0.5
				// over 4 days of 8 hours gives 16 hours of work; the result is always in hours.
				Length hours = length.ConvertTo(length.IsAbsolute ? LengthUnit.AbsoluteHour : LengthUnit.Hour, task.Calendar);

				return new Work(WorkUnit.Hour, hours.Value * units);
			}

			return new Work(0);
		}

		public override string ToString()
		{
			string s = (Resource == null) ? "" : Resource.Name;
			// Units 0.5 gives "Name[50%]"; the int cast truncates, so 0.333 shows 33.
			if (units != 1)
			{
				s += "[" + ((int)(units * 100)).ToString() + "%]";
			}
			return s;
		}

		#endregion

		#region Event handlers

		void resource_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Reported as a Resource change so views showing the assignment refresh.
			OnPropertyChanged("Resource");
		}

		#endregion
	}
}
