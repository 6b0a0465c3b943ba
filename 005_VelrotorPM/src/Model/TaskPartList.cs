using System;
using System.Collections.Generic;
using Velrotor.PM.Controls.GanttChart;

namespace Velrotor.PM.Model
{
	/// <summary>
	/// The parts of one task, kept in order of their start; also exposed as ITaskShapePart so
	/// chart code can add and remove parts. Items passed through that interface are cast to
	/// TaskPart.
	/// </summary>
	[Serializable]
	public class TaskPartList : Velrotor.Collections.CollectionBase<TaskPart>, IList<ITaskShapePart>
	{
		private Task task;

		public TaskPartList(Task task)
		{
			this.task = task;
		}

		protected internal Task Task
		{
			get { return task; }
		}

		/// <summary>
		/// The index is ignored: the owning task fits the part into its schedule and the part goes
		/// where its start puts it, so a part added by the chart into a gap lands between its
		/// neighbours.
		/// </summary>
		protected override void InsertItem(int index, TaskPart item)
		{
			Task.Snapshot snapshot = task.InternalPreparePart(item);

			index = 0;
			while (index < Count && this[index].Start <= item.Start)
			{
				index++;
			}
			base.InsertItem(index, item);

			task.InternalPartAdded(item, snapshot);
		}

		protected override void RemoveItem(int index)
		{
			TaskPart item = this[index];
			Task.Snapshot snapshot = task.TakeSnapshot();
			base.RemoveItem(index);
			item.Task = null;
			item.SplitAfter = null;

			task.InternalPartRemoved(item, index, snapshot);
		}

		/// <summary>
		/// Puts the parts back in order of their start after one of them was moved, without
		/// reporting them as removed and added.
		/// </summary>
		internal void InternalSort()
		{
			List<TaskPart> sorted = new List<TaskPart>(this);
			for (int i = 1; i < sorted.Count; i++)
			{
				TaskPart part = sorted[i];
				int j = i;
				while (j > 0 && sorted[j - 1].Start > part.Start)
				{
					sorted[j] = sorted[j - 1];
					j--;
				}
				sorted[j] = part;
			}
			for (int i = 0; i < sorted.Count; i++)
			{
				Items[i] = sorted[i];
			}
		}

		#region Implementation of IList<ITaskShapePart>

		int IList<ITaskShapePart>.IndexOf(ITaskShapePart item)
		{
			return IndexOf((TaskPart)item);
		}

		void IList<ITaskShapePart>.Insert(int index, ITaskShapePart item)
		{
			this.Insert(index, (TaskPart)item);
		}

		void IList<ITaskShapePart>.RemoveAt(int index)
		{
			RemoveAt(index);
		}

		/// <summary>
		/// The setter discards the assigned value; parts are added and removed, not replaced.
		/// </summary>
		ITaskShapePart IList<ITaskShapePart>.this[int index]
		{
			get
			{
				return this[index];
			}
			set
			{
			}
		}

		#endregion

		#region Implementation of ICollection<ITaskShapePart>

		void ICollection<ITaskShapePart>.Add(ITaskShapePart item)
		{
			this.Add((TaskPart)item);
		}

		void ICollection<ITaskShapePart>.Clear()
		{
			this.Clear();
		}

		bool ICollection<ITaskShapePart>.Contains(ITaskShapePart item)
		{
			return this.Contains(item as TaskPart);
		}

		void ICollection<ITaskShapePart>.CopyTo(ITaskShapePart[] array, int arrayIndex)
		{
			foreach (TaskPart part in this)
			{
				array[arrayIndex++] = part;
			}
		}

		int ICollection<ITaskShapePart>.Count
		{
			get { return this.Count; }
		}

		bool ICollection<ITaskShapePart>.IsReadOnly
		{
			get { return false; }
		}

		bool ICollection<ITaskShapePart>.Remove(ITaskShapePart item)
		{
			return Remove(item as TaskPart);
		}

		#endregion

		#region Implementation of IEnumerable<ITaskShapePart>

		IEnumerator<ITaskShapePart> IEnumerable<ITaskShapePart>.GetEnumerator()
		{
			foreach (ITaskShapePart item in this)
			{
				yield return item;
			}
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion
	}
}
