/*
 * Models a project as a supplied resource list plus a task list it owns, with a start date, a
 * derived finish date and a scheduling calendar. Finish is recomputed when tasks are added or
 * deleted or report a changed Finish. The new value is the latest non-empty task finish, but never
 * earlier than Start. A calendar change reaches the timeline support and relocates non-empty
 * tasks. A resource deletion strips assignments whose resource has left the list. Totals and
 * per-resource assignment lists are recomputed on each read.
 */
using System;
using Velrotor.PM.Model.Time;
using System.ComponentModel;
using Velrotor.Data;

namespace Velrotor.PM.Model
{
	public class Project
	{
		[NonSerialized]
		private ResourceList resources;
		private TaskList tasks;
		private ISchedulingCalendar calendar;
		[NonSerialized]
		private ITimelineSupport timelineSupport;
		private string name;
		private DateTime start;
		private DateTime finish;
		private DateTime currentDate;

		public event EventHandler StartChanged;

		public event EventHandler FinishChanged;

		public event EventHandler CalendarChanged;

		/// <summary>
		/// UpdateFinish runs before the ListChanged handlers are attached, and with the new empty
		/// task list it sets Finish to Start, which is today's date. A null resources argument
		/// throws when its event is subscribed.
		/// </summary>
		public Project(ResourceList resources)
		{
			this.resources = resources;
			tasks = new TaskList(this);
			currentDate = DateTime.Now.Date;
			calendar = SchedulingCalendar.DefaultCalendar;
            start = DateTime.Now.Date;
			UpdateFinish();
            tasks.ListChanged += tasks_ListChanged;
            resources.ListChanged += resources_ListChanged;
		}

		public DateTime CurrentDate
		{
			get
			{
				return currentDate;
			}
		}

		public String Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public DateTime Start
		{
			get
			{
				return start;
			}
			// Setting Start raises StartChanged but does not recompute Finish, which keeps its old
			// value until tasks change or Move runs.
			set
			{
				SetStart(value);
			}
		}

		public DateTime Finish
		{
			get
			{
				return finish;
			}
			private set
			{
				if (finish != value)
				{
					finish = value;
					OnFinishChanged();
				}
			}
		}

		public ITimelineSupport TimelineSupport
		{
			get
			{
				return timelineSupport;
			}
			set
			{
				// A new non-null timeline support receives the current calendar at once.
				if (timelineSupport != value)
				{
					timelineSupport = value;
					if (timelineSupport != null)
					{
						timelineSupport.Calendar = calendar;
					}
				}
			}
		}

		public ISchedulingCalendar Calendar
		{
			get
			{
				return calendar;
			}
			set
			{
				if (calendar != value)
				{
					// A null value that differs from the current calendar throws ArgumentException
					// before any field changes.
					if (value == null)
					{
						throw new ArgumentException();
					}
					calendar = value;
					if (timelineSupport != null)
					{
						timelineSupport.Calendar = value;
					}
                    // Tasks are relocated after the timeline support receives the new calendar and
                    // before CalendarChanged fires.
                    foreach (Task task in tasks)
                    {
                        if (!task.IsEmpty)
                        {
                            task.Relocate();
                        }
                    }
					OnCalendarChanged();
				}
			}
		}

		public ResourceList Resources
		{
			get
			{
				return resources;
			}
		}

		public TaskList Tasks
		{
			get
			{
				return tasks;
			}
		}

		public Work TotalWork
		{
			get
			{
				decimal value = 0;
                foreach (Task task in tasks)
                {
					if (!task.IsEmpty)
					{
						value += task.Work.Value;
					}
				}
				return new Work(value);
			}
		}

		public decimal TotalCost
		{
			get
			{
				decimal value = 0;
                foreach (Task task in tasks)
                {
					if (!task.IsEmpty)
					{
						value += task.Cost;
					}
				}
				return value;
			}
		}

		private void SetStart(DateTime value)
		{
			if (start != value)
			{
				start = value;
				OnStartChanged();
			}
		}

		private void UpdateFinish()
		{
			// MinValue means no non-empty task has been seen yet. For example, with Start on day 5
			// and tasks finishing on day 3 and day 10, Finish becomes day 10. With only the day 3
			// task, or with no tasks at all, Finish is clamped to day 5.
			DateTime value = DateTime.MinValue;
			foreach (Task task in tasks)
			{
				if (!task.IsEmpty)
				{
					if (value == DateTime.MinValue || task.Finish > value)
					{
						value = task.Finish;
					}
				}
			}
			Finish = value < start ? start : value;
		}

		protected virtual void OnStartChanged()
		{
			if (StartChanged != null)
			{
				StartChanged(this, new EventArgs());
			}
		}

		protected virtual void OnFinishChanged()
		{
			if (FinishChanged != null)
			{
				FinishChanged(this, new EventArgs());
			}
		}

		protected virtual void OnCalendarChanged()
		{
			if (CalendarChanged != null)
			{
				CalendarChanged(this, new EventArgs());
			}
		}

		public bool IsModified
		{
			get
			{
				return tasks.IsModified;
			}
			set
			{
				tasks.IsModified = value;
			}
		}

		/// <summary>
		/// Moves Start to newStart's date, dropping the time of day, and shifts each non-empty
		/// task's BaseStart by the day length the calendar measures between the old and new start.
		/// It then recomputes Finish. The length is measured before SetStart overwrites start, and
		/// a call with the same date does nothing.
		/// </summary>
		public void Move(DateTime newStart)
		{
			if (newStart == DateTime.MinValue)
			{
				throw new ArgumentException();
			}
			if (start != newStart.Date)
			{
				Length length = Calendar.GetLength(start.Date, newStart.Date, LengthUnit.Day);
				SetStart(newStart.Date);
				foreach (Task task in tasks)
				{
					if (!task.IsEmpty)
					{
						// The gap is added in working days whatever the task's own length unit,
						// since an absolute unit cannot be converted from a working one.
						task.BaseStart = Calendar.AddLength(task.BaseStart, length);
					}
				}
				UpdateFinish();
			}
		}

		public DynamicList<Assignment> GetResourceAssignments(Resource resource)
		{
			DynamicList<Assignment> list = new DynamicList<Assignment>();
			foreach (Task task in tasks)
			{
				if (!task.IsEmpty)
				{
					foreach (Assignment assignment in task.Assignments)
					{
						if (assignment.Resource == resource)
						{
							list.Add(assignment);
						}
					}
				}
			}
			return list;
		}

        void resources_ListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemDeleted:
                    // Every task, empty or not, is scanned, and assignments whose resource is no
                    // longer in the list are removed. The loop walks backward so that RemoveAt
                    // does not shift entries still to be visited.
                    foreach (Task task in tasks)
                    {
                        for (int i = task.Assignments.Count - 1; i >= 0; --i)
                        {
                            if (!resources.Contains(task.Assignments[i].Resource))
                            {
                                task.Assignments.RemoveAt(i);
                            }
                        }
                    }
                    break;
            }
            
        }

        void tasks_ListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                case ListChangedType.ItemDeleted:
                    UpdateFinish();
                    break;
                case ListChangedType.ItemChanged:
                    // Among item changes, only a change to the Finish property affects the project
                    // finish, and all other change types are ignored.
                    if (e.PropertyDescriptor != null && e.PropertyDescriptor.Name == "Finish")
                    {
                        UpdateFinish();
                    }
                    break;
                default:
                    break;
            }
        }
	}
}
