/*
 * Represents one segment of a task with a start, a finish, a length and an optional SplitAfter
 * length. It finds its neighbours by its position in the owning task's Parts list. The Start and
 * Finish setters snap to the task calendar's nearest working time unless the length is absolute or
 * no task is attached. When attached, Move and Resize pass the snapped date to the task; when
 * detached, they store the raw date and clear the length. Through ITaskShapePart, dates are mapped
 * by the project's timeline support when one is set.
 */
using System;
using Velrotor.PM.Controls.GanttChart;

namespace Velrotor.PM.Model
{
	[Serializable]
	public class TaskPart : ITaskShapePart
	{
		private DateTime finish;
		private Length length;
		private Length splitAfter;
		private DateTime start;
		private Task task;

		public TaskPart(DateTime start) : this(start, new Length(1))
		{
		}

		public TaskPart() : this(DateTime.Now.Date, new Length(1))
		{
		}

		/// <summary>
		/// Finish stays at DateTime's default until it is set through the Finish setter or Resize.
		/// </summary>
		public TaskPart(DateTime start, Length length)
		{
			this.start = start;
			this.length = length;
			splitAfter = null;
		}

		public DateTime Finish
		{
			get
			{
				return finish;
			}
			internal set
			{
				finish = GetAdjustedFinish(value);
			}
		}

		public int Index
		{
			get
			{
				if (task != null)
				{
					return task.Parts.IndexOf(this);
				}
				return -1;
			}
		}

		public Length Length
		{
			get
			{
				return length;
			}
			internal set
			{
				length = value;
			}
		}

		public TaskPart Next
		{
			get
			{
				// Index is found with IndexOf, so Next and Previous each search the task's Parts
				// list, and a detached part has no neighbours.
				if (Index == -1)
				{
					return null;
				}
				if (Index != task.Parts.Count - 1)
				{
					return task.Parts[Index + 1];
				}
				return null;
			}
		}

		public Project OwnerProject
		{
			get
			{
				if (task != null)
				{
					return task.OwnerProject;
				}
				return null;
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

		public TaskPart Previous
		{
			get
			{
				if (Index == -1)
				{
					return null;
				}
				if (Index != 0)
				{
					return task.Parts[Index - 1];
				}
				return null;
			}
		}

		public Length SplitAfter
		{
			get
			{
				return splitAfter;
			}
			internal set
			{
				splitAfter = value;
			}
		}

		public DateTime Start
		{
			get
			{
				return start;
			}
			internal set
			{
				start = GetAdjustedStart(value);
			}
		}

		private DateTime GetAdjustedStart(DateTime value)
		{
			if (!length.IsAbsolute && task != null)
			{
				return task.Calendar.GetNearestWorkingTime(value, false);
			}
			return value;
		}

		private DateTime GetAdjustedFinish(DateTime value)
		{
			if (!length.IsAbsolute && task != null)
			{
				return task.Calendar.GetNearestWorkingTime(value, true);
			}
			return value;
		}

		public void Move(DateTime newStart)
		{
			if (task != null)
			{
				// The task performs the move in InternalMovePart and receives the date already
				// snapped to working time.
				task.InternalMovePart(this, GetAdjustedStart(newStart));
			}
			else
			{
				start = newStart;
				length = null;

			}
		}

		public void Resize(DateTime newFinish)
		{
			if (task != null)
			{
				task.InternalResizePart(this, GetAdjustedFinish(newFinish));
			}
			else
			{
				finish = newFinish;
				length = null;
			}
		}

		#region ITaskShapePart Members

		Controls.GanttChart.ITaskShape ITaskShapePart.Task
		{
			get { return task; }
		}

		DateTime ITaskShapePart.Start
		{
			get
			{
				// Without an owning project or timeline support, the stored start is returned
				// unchanged.
				if (OwnerProject == null || OwnerProject.TimelineSupport == null)
				{
					return start;
				}
				return OwnerProject.TimelineSupport.GetTimelineStart(start);
			}
		}

		DateTime ITaskShapePart.Finish
		{
			get
			{
				if (OwnerProject == null || OwnerProject.TimelineSupport == null)
				{
					return finish;
				}
				return OwnerProject.TimelineSupport.GetTimelineFinish(finish);
			}
		}

		Controls.GanttChart.ITaskShapePart ITaskShapePart.Previous
		{
			get { return Previous; }
		}


		Controls.GanttChart.ITaskShapePart ITaskShapePart.Next
		{
			get { return Next; }
		}

		#endregion
	}
}
