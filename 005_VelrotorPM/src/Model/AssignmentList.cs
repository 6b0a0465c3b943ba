/*
 * Holds a task's assignments, binding each one to the task on insert and unbinding it on removal.
 * The resource of each inserted assignment is resolved or checked against the task's project. Each
 * assignment's ResourceChanging event is forwarded through the list's own event. Work and cost
 * totals are summed over all assignments.
 */
using System;
using System.Drawing.Design;
using System.Linq;
using Velrotor.Data;

namespace Velrotor.PM.Model
{
	[Serializable]
	public class AssignmentList : DynamicList<Assignment>
	{
		[NonSerialized]
		private Task task;

		[NonSerialized]
		private AssignmentResourceChangingEventHandler resourceChanging;

		public event AssignmentResourceChangingEventHandler ResourceChanging;

		public AssignmentList()
			: this(null)
		{
		}

		public AssignmentList(Task task)
		{
			// A single handler instance is kept so that RemoveItem can unsubscribe the same
			// delegate.
			this.resourceChanging = new AssignmentResourceChangingEventHandler(assignment_ResourceChanging);
			this.task = task;
		}

		protected Task Task
		{
			get { return this.task; }
		}

		[System.Runtime.Serialization.OnDeserialized]
		private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
		{
			// The handler field is not serialized, so it is rebuilt and attached again to every
			// restored assignment.
			this.resourceChanging = new AssignmentResourceChangingEventHandler(assignment_ResourceChanging);
			foreach (Assignment assignment in this)
			{
				assignment.ResourceChanging += resourceChanging;
			}
		}

		protected override void InsertItem(int index, Assignment item)
		{
			// An assignment that already belongs to a task is rejected.
			if (item.Task != null)
				throw new ArgumentException();

			if (item.Resource == null)
			{
				// The resource is looked up from a positive ResourceId only when the task is in a
				// project. An unknown id throws, while id 0 or no project leaves Resource null.
				if (item.ResourceId > 0 && task != null && task.OwnerProject != null)
				{
					item.Resource = task.OwnerProject.Resources.GetById(item.ResourceId);
					if (item.Resource == null)
						throw new InvalidOperationException();
				}
			}
			else
			{
				// A resource given directly must already belong to the owning project, if the
				// task is in one.
				if (task != null && task.OwnerProject != null && !task.OwnerProject.Resources.Contains(item.Resource))
					throw new InvalidOperationException();
			}

			item.Task = task;
			item.ResourceChanging += this.resourceChanging;
			base.InsertItem(index, item);
		}

		protected override void RemoveItem(int index)
		{
			Assignment assignment = this[index];
			assignment.Task = null;
			assignment.ResourceChanging -= this.resourceChanging;
			base.RemoveItem(index);
		}

		protected virtual void OnResourceChanging(AssignmentResourceChangingEventArgs e)
		{
			if (this.ResourceChanging != null)
				this.ResourceChanging(this, e);
		}

		public Work GetEstimatedWork(Length length)
		{
			Work result = new Work(0);
			foreach (Assignment assignment in this)
			{
				// The total starts at zero, so an empty list yields zero work.
				result = result.Add(assignment.GetEstimatedWork(length));
			}
			return result;
		}

		public Work GetEstimatedWork()
		{
			Work result = new Work(0);
			foreach (Assignment assignment in this)
			{
				result = result.Add(assignment.EstimatedWork);
			}
			return result;
		}

		public decimal GetEstimatedCost()
		{
			decimal result = 0;
			foreach (Assignment assignment in this)
			{
				result += assignment.EstimatedCost;
			}
			return result;
		}

		public void assignment_ResourceChanging(object sender, AssignmentResourceChangingEventArgs e)
		{
			OnResourceChanging(e);
		}
	}
}
