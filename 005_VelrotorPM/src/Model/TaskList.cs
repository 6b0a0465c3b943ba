/*
 * Holds a project's tasks in a hierarchy, giving each inserted task a unique id, binding it to the
 * project and its resources, and keeping a flat list of links fed by each task's Changed events.
 * Insertion requires a task with no links; removal first detaches its links, then unhooks the task
 * and resets its owner and id. Added, removed or changed links raise an item-changed notice for
 * the whole list before TaskChanged is forwarded. The list also serves the Gantt chart through
 * ITaskShapeList.
 */
using System;
using System.Collections.Generic;
using Velrotor.Data;

namespace Velrotor.PM.Model
{
	[Serializable]
	public class TaskList : HierarchicalList<Task>, Controls.GanttChart.ITaskShapeList
	{
		#region TaskChanged

		/// <summary>
		/// One stored delegate, so the handler added in InsertItem is the same one removed in
		/// RemoveItem.
		/// </summary>
		TaskChangedEventHandler taskChanged;
		public event TaskChangedEventHandler TaskChanged;

		#endregion

		#region Fields

		/// <summary>
		/// Holds the highest id seen, e.g. after ids 3 and 7 a new task gets 8.
		/// </summary>
		int identityValue; // we need own identity generator because we need move in/out tasks in the same project
		LinkList links;

		Project project;

		#endregion

		#region Constructors

		public TaskList(Project project)
		{
			this.project = project;
			taskChanged = Tasks_Changed;
			identityValue = 0;
			// Filled only by Tasks_Changed as links are added or removed.
			links = new LinkList(null);
		}

		#endregion

		#region Methods

		public override IDynamicItem CreateNew()
		{
			return base.CreateNew();
		}

		protected virtual void OnTaskChanged(TaskChangedEventArgs e)
		{
			if (TaskChanged != null)
			{
				TaskChanged(this, e);
			}
		}

		/// <summary>
		/// A summary spans its subtasks, so the old and new parent report their span again.
		/// </summary>
		protected override void OnItemParentChanged(HierarchicalItemParentChangedEventArgs e)
		{
			base.OnItemParentChanged(e);
			((Task)e.Item).InternalParentChanged(e.OldParent as Task);
		}

		protected override void InsertItem(int index, Task item)
		{
			// Links can be added only once the task is in the list.
			if (item.Predecessors.Count > 0 || item.Successors.Count > 0)
			{
				throw new InvalidOperationException(); // only return task has links
			}

			if (item.Id <= 0)
			{
				item.Id = ++identityValue;
			}
			else
			{
				identityValue = Math.Max(identityValue, item.Id);
			}
			// An id already present throws, even though identityValue may already have been
			// raised.
			if (GetById(item.Id) != null)
			{
				throw new ArgumentException(); // id must be unique
			}

			// assignments must be move with task
			foreach (Assignment a in item.Assignments)
			{
				// Checked before the task is touched, so a failed insert leaves it unsubscribed
				// and unowned.
				if (a.Resource == null && a.ResourceId > 0 && project.Resources.GetById(a.ResourceId) == null)
				{
					throw new InvalidOperationException(); // resource was not added to the project
				}
			}

			item.Changed += taskChanged;
			item.OwnerProject = project;

			base.InsertItem(index, item);

			// arrange assignments to resources
			foreach (Assignment a in item.Assignments)
			{
				// Rebinds by the serialized id; the Resource setter raises ResourceChanging first.
				if (a.Resource == null && a.ResourceId > 0)
				{
					a.Resource = project.Resources.GetById(a.ResourceId);
				}
			}
		}

		protected override void RemoveItem(int index)
		{
			Task task = this[index];

			// Each removal deletes the front predecessor link.
			while (task.Predecessors.Count > 0)
			{
				task.Predecessors.RemoveAt(0);
			}

			while (task.Successors.Count > 0)
			{
				// The loop relies on removing the link from the successor also removing it from
				// this task's Successors.
				task.Successors[0].Successor.Predecessors.Remove(task.Successors[0]);
			}

			task.Changed -= taskChanged;
			base.RemoveItem(index);

			// Id -1 makes a later reinsertion draw a fresh id.
			task.OwnerProject = null;
			task.Id = -1;
		}

		public Task GetById(int id)
		{
			// Linear scan; null when no task has the id.
			foreach (Task task in this)
			{
				if (task.Id == id)
				{
					return task;
				}
			}

			return null;
		}

		void Tasks_Changed(object sender, TaskChangedEventArgs e)
		{
			if (e.TaskChangedType == TaskChangedType.LinkAdded)
			{
				if (!links.Contains(e.Link))
				{
					links.Add(e.Link);
				}
			}
			else if (e.TaskChangedType == TaskChangedType.LinkRemoved)
			{
				if (links.Contains(e.Link))
				{
					links.Remove(e.Link);
				}
			}

			switch (e.TaskChangedType)
			{
				case TaskChangedType.LinkAdded:
				case TaskChangedType.LinkRemoved:
				case TaskChangedType.LinkChanged:
					// Index -1 marks the whole list as changed.
					OnListChanged(new System.ComponentModel.ListChangedEventArgs(System.ComponentModel.ListChangedType.ItemChanged, -1)); // need update whole list of tasks
					break;
			}
			OnTaskChanged(e);
		}
		#endregion

		#region ITaskShapeList

		IList<Controls.GanttChart.ILinkShape> Controls.GanttChart.ITaskShapeList.Links
		{
			get
			{
				return links;
			}
		}

		Controls.GanttChart.ITaskShape Controls.GanttChart.ITaskShapeList.CreateTask()
		{
			return CreateNew() as Controls.GanttChart.ITaskShape;
		}

		Controls.GanttChart.ITaskShapePart Controls.GanttChart.ITaskShapeList.CreateTaskPart()
		{
			// A new part starts today with a length of 1.
			return new TaskPart(DateTime.Now.Date, new Length(1));
		}

		Controls.GanttChart.ILinkShape Controls.GanttChart.ITaskShapeList.CreateLink(Controls.GanttChart.ITaskShape predecessor)
		{
			// New links drawn on the chart are always finish-to-start.
			return new Link(LinkType.FinishToStart, predecessor as Task);
		}

		#endregion

	}
}
