using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text;
using Velrotor.Data;
using Velrotor.PM.Controls.GanttChart;
using Velrotor.PM.Model.Time;

namespace Velrotor.PM.Model
{
	/// <summary>
	/// A task of a project: one or more parts laid out on the project calendar from BaseStart,
	/// pushed later by its predecessor links, with assignments that give its work and cost.
	/// </summary>
	[Serializable]
	public class Task : HierarchicalItem, ITaskShape
	{
		#region Fields

		/// <summary>
		/// Not serialized: a copy arrives unnumbered and gets a new Id from the list it is pasted
		/// into.
		/// </summary>
		[NonSerialized]
		int id;
		string name;
		string notes;
		string text1;
		string text2;
		string text3;
		/// <summary>
		/// The start the task asks for before its links are applied.
		/// </summary>
		DateTime baseStart;
		TaskPartList parts;
		/// <summary>
		/// Links are not serialized; a copy arrives unlinked and its links are added again.
		/// </summary>
		[NonSerialized]
		LinkList predecessors;
		[NonSerialized]
		LinkList successors;
		AssignmentList assignments;
		Work work;
		Work actualWork;
		decimal cost;
		decimal actualCost;
		decimal progress;
		bool isMilestone;
		bool isCritical;
		DateTime? deadline;
		GanttTaskDrag allowedDrag;
		[NonSerialized]
		Project ownerProject;
		/// <summary>
		/// Set while the task lays itself out and reports it, so a link cycle cannot recurse.
		/// </summary>
		[NonSerialized]
		bool relocating;

		/// <summary>
		/// The calendar of tasks that belong to no project.
		/// </summary>
		static ISchedulingCalendar defaultCalendar;

		#endregion

		#region Events

		[field: NonSerialized]
		public event TaskChangedEventHandler Changed;

		#endregion

		#region Constructors

		public Task()
		{
			parts = new TaskPartList(this);
			work = new Work(0);
			actualWork = new Work(0);
			allowedDrag = GanttTaskDrag.All;
			CreateLinkLists();
			SetAssignments(new AssignmentList(this));
		}

		#endregion

		#region Identity and texts

		/// <summary>
		/// 0 or below means unnumbered; TaskList gives the Id on insert.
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

		public string Text1
		{
			get { return text1; }
			set
			{
				if (text1 != value)
				{
					text1 = value;
					OnPropertyChanged("Text1");
				}
			}
		}

		public string Text2
		{
			get { return text2; }
			set
			{
				if (text2 != value)
				{
					text2 = value;
					OnPropertyChanged("Text2");
				}
			}
		}

		public string Text3
		{
			get { return text3; }
			set
			{
				if (text3 != value)
				{
					text3 = value;
					OnPropertyChanged("Text3");
				}
			}
		}

		public override string ToString()
		{
			return name;
		}

		#endregion

		#region Ownership

		/// <summary>
		/// Set by TaskList. A task put into a project is laid out again on the project calendar.
		/// </summary>
		public Project OwnerProject
		{
			get { return ownerProject; }
			internal set
			{
				if (ownerProject != value)
				{
					ownerProject = value;
					if (ownerProject != null)
					{
						Relocate();
					}
				}
			}
		}

		/// <summary>
		/// The project calendar, or a default calendar while the task belongs to no project.
		/// </summary>
		public ISchedulingCalendar Calendar
		{
			get
			{
				if (ownerProject != null)
				{
					return ownerProject.Calendar;
				}
				if (defaultCalendar == null)
				{
					defaultCalendar = SchedulingCalendar.DefaultCalendar;
				}
				return defaultCalendar;
			}
		}

		/// <summary>
		/// A task without parts and without subtasks has no schedule.
		/// </summary>
		public override bool IsEmpty
		{
			get { return parts.Count == 0 && Childs.Count == 0; }
		}

		#endregion

		#region Dates and length

		/// <summary>
		/// Start of the first part or of the earliest subtask, DateTime.MinValue while the task has
		/// neither parts nor scheduled subtasks. Setting it moves
		/// the whole task, the parts keeping their gaps; on an empty task it creates a first part.
		/// </summary>
		public DateTime Start
		{
			get { return GetSpan(true); }
			set
			{
				if (parts.Count == 0)
				{
					AddFirstPart(value, new Length(DefaultLengthUnit, 1));
					return;
				}
				Snapshot s = TakeSnapshot();
				baseStart = value;
				Reschedule(s);
			}
		}

		/// <summary>
		/// Finish of the last part or of the latest subtask, DateTime.MinValue while the task has
		/// neither parts nor scheduled subtasks. Setting it keeps
		/// the start and changes the length of the last part.
		/// </summary>
		public DateTime Finish
		{
			get { return GetSpan(false); }
			set { Resize(value); }
		}

		/// <summary>
		/// The earliest start (or latest finish) of the parts and of the subtasks that are not
		/// empty: a summary spans its subtasks.
		/// </summary>
		private DateTime GetSpan(bool start)
		{
			DateTime value = parts.Count == 0 ? DateTime.MinValue : start ? parts[0].Start : parts[parts.Count - 1].Finish;
			foreach (Task child in Childs)
			{
				DateTime date = start ? child.Start : child.Finish;
				if (date != DateTime.MinValue && (value == DateTime.MinValue || (start ? date < value : date > value)))
				{
					value = date;
				}
			}
			return value;
		}

		/// <summary>
		/// The start asked for before the links are applied; setting it lays the task out again.
		/// </summary>
		public DateTime BaseStart
		{
			get { return baseStart; }
			set
			{
				if (baseStart != value)
				{
					baseStart = value;
					Relocate();
				}
			}
		}

		/// <summary>
		/// The sum of the part lengths, in the unit all parts share; for a summary the working time
		/// from its start to its finish; null for an empty task.
		/// Setting it keeps the start: the parts are taken in order until the new length is used
		/// up, the last one kept ends where the length does, and the rest are removed. On an empty
		/// task it creates a first part.
		/// </summary>
		public Length Length
		{
			get
			{
				if (Childs.Count > 0)
				{
					return Calendar.GetLength(Start, Finish, LengthUnit);
				}
				if (parts.Count == 0)
				{
					return null;
				}
				decimal value = 0;
				foreach (TaskPart part in parts)
				{
					value += part.Length.Value;
				}
				return new Length(LengthUnit, value);
			}
			set
			{
				if (value == null)
				{
					return;
				}
				if (parts.Count == 0)
				{
					AddFirstPart(DefaultStart, value);
					return;
				}

				// the lengths of the parts in the new unit, measured from their dates when the unit changes
				decimal remaining = value.Value;
				int keep = 0;
				decimal[] lengths = new decimal[parts.Count];
				for (; keep < parts.Count; keep++)
				{
					TaskPart part = parts[keep];
					lengths[keep] = part.Length.Unit == value.Unit
						? part.Length.Value
						: Calendar.GetLength(part.Start, part.Finish, value.Unit).Value;
					if (keep == parts.Count - 1 || lengths[keep] >= remaining)
					{
						lengths[keep] = remaining;
						break;
					}
					remaining -= lengths[keep];
				}
				while (parts.Count > keep + 1)
				{
					parts.RemoveAt(parts.Count - 1);
				}

				Snapshot s = TakeSnapshot();
				UpdateSplits(value.Unit);
				for (int i = 0; i < parts.Count; i++)
				{
					parts[i].Length = new Length(value.Unit, lengths[i]);
				}
				Reschedule(s);
				OnChanged(new TaskChangedEventArgs(this, parts[parts.Count - 1], TaskChangedType.PartChanged));
			}
		}

		/// <summary>
		/// The parts in order of their start.
		/// </summary>
		public TaskPartList Parts
		{
			get { return parts; }
		}

		/// <summary>
		/// The unit the parts share: that of the first part, or the default unit.
		/// </summary>
		private LengthUnit LengthUnit
		{
			get { return parts.Count == 0 ? DefaultLengthUnit : parts[0].Length.Unit; }
		}

		private LengthUnit DefaultLengthUnit
		{
			get
			{
				if (ownerProject != null && ownerProject.TimelineSupport != null)
				{
					return ownerProject.TimelineSupport.GetDefaultLengthUnit();
				}
				return LengthUnit.Day;
			}
		}

		private DateTime DefaultStart
		{
			get
			{
				if (baseStart != DateTime.MinValue)
				{
					return baseStart;
				}
				return ownerProject != null ? ownerProject.Start : DateTime.Now.Date;
			}
		}

		/// <summary>
		/// Same as setting Start.
		/// </summary>
		public void Move(DateTime newStart)
		{
			Start = newStart;
		}

		/// <summary>
		/// Keeps the start and lets the last part end at newFinish.
		/// </summary>
		public void Resize(DateTime newFinish)
		{
			if (parts.Count > 0)
			{
				InternalResizePart(parts[parts.Count - 1], newFinish);
			}
		}

		#endregion

		#region Scheduling

		/// <summary>
		/// Lays the task out again from BaseStart, pushed later by its predecessors: FinishToStart
		/// starts it no earlier than the predecessor's finish, StartToStart no earlier than its
		/// start, FinishToFinish ends it no earlier than its finish. Start and Finish are reported
		/// only when they really change, which relocates the successors in turn.
		/// </summary>
		internal void Relocate()
		{
			if (relocating || parts.Count == 0)
			{
				return;
			}
			Reschedule(TakeSnapshot());
		}

		/// <summary>
		/// Lays the parts out and reports what changed since the snapshot. While it runs, a
		/// Relocate reaching this task again through a link cycle does nothing.
		/// </summary>
		private void Reschedule(Snapshot snapshot)
		{
			bool wasRelocating = relocating;
			relocating = true;
			try
			{
				Schedule();
				RaiseScheduleChanged(snapshot);
			}
			finally
			{
				relocating = wasRelocating;
			}
		}

		private void Schedule()
		{
			if (parts.Count == 0)
			{
				return;
			}

			DateTime start = baseStart;
			DateTime minFinish = DateTime.MinValue;
			foreach (Link link in predecessors)
			{
				Task predecessor = link.Predecessor;
				if (predecessor.IsEmpty)
				{
					continue;
				}
				switch (link.Type)
				{
					case LinkType.StartToStart:
						if (predecessor.Start > start)
						{
							start = predecessor.Start;
						}
						break;
					case LinkType.FinishToFinish:
						if (predecessor.Finish > minFinish)
						{
							minFinish = predecessor.Finish;
						}
						break;
					default:
						if (predecessor.Finish > start)
						{
							start = predecessor.Finish;
						}
						break;
				}
			}

			LayoutParts(start);
			DateTime finish = parts[parts.Count - 1].Finish;
			if (minFinish > finish)
			{
				// moved later by the time between its finish and the predecessor's finish
				LayoutParts(Calendar.AddLength(parts[0].Start, Calendar.GetLength(finish, minFinish, LengthUnit)));
			}
		}

		/// <summary>
		/// The first part starts at the nearest working time from start, each part ends its length
		/// later and the next one starts its SplitAfter after that.
		/// </summary>
		private void LayoutParts(DateTime start)
		{
			ISchedulingCalendar calendar = Calendar;
			DateTime time = start;
			for (int i = 0; i < parts.Count; i++)
			{
				TaskPart part = parts[i];
				if (i > 0 && parts[i - 1].SplitAfter != null)
				{
					time = calendar.AddLength(time, parts[i - 1].SplitAfter);
				}
				part.Start = time;
				part.Finish = calendar.AddLength(part.Start, part.Length);
				time = part.Finish;
			}
		}

		/// <summary>
		/// Every part but the last keeps the gap to the next one in the given unit.
		/// </summary>
		private void UpdateSplits(LengthUnit unit)
		{
			for (int i = 0; i < parts.Count; i++)
			{
				if (i == parts.Count - 1)
				{
					parts[i].SplitAfter = null;
				}
				else
				{
					parts[i].SplitAfter = NotNegative(Calendar.GetLength(parts[i].Finish, parts[i + 1].Start, unit));
				}
			}
		}

		private static Length NotNegative(Length length)
		{
			return length.Value < 0 ? new Length(length.Unit, 0) : length;
		}

		private void AddFirstPart(DateTime start, Length length)
		{
			parts.Add(new TaskPart(start, length));
		}

		#endregion

		#region Parts

		/// <summary>
		/// Fits a part into the task before TaskPartList inserts it. A part drawn on the chart
		/// comes with a start and a finish but no length: its length is measured between them in
		/// the unit of the task.
		/// </summary>
		internal Snapshot InternalPreparePart(TaskPart part)
		{
			Snapshot s = TakeSnapshot();
			LengthUnit unit = LengthUnit;
			part.Task = this;
			if (part.Length == null)
			{
				part.Length = NotNegative(Calendar.GetLength(part.Start, part.Finish, unit));
			}
			else if (parts.Count > 0 && part.Length.Unit != unit)
			{
				part.Length = NotNegative(Calendar.GetLength(part.Start, Calendar.AddLength(part.Start, part.Length), unit));
			}
			part.Start = part.Start;
			part.Finish = Calendar.AddLength(part.Start, part.Length);
			return s;
		}

		/// <summary>
		/// A new first part gives the task its start.
		/// </summary>
		internal void InternalPartAdded(TaskPart part, Snapshot snapshot)
		{
			UpdateSplits(LengthUnit);
			if (parts.IndexOf(part) == 0)
			{
				baseStart = part.Start;
			}
			Reschedule(snapshot);
			OnChanged(new TaskChangedEventArgs(this, part, TaskChangedType.PartAdded));
		}

		internal void InternalPartRemoved(TaskPart part, int index, Snapshot snapshot)
		{
			UpdateSplits(LengthUnit);
			if (index == 0 && parts.Count > 0)
			{
				baseStart = parts[0].Start;
			}
			Reschedule(snapshot);
			OnChanged(new TaskChangedEventArgs(this, part, TaskChangedType.PartRemoved));
		}

		/// <summary>
		/// Moves one part keeping its length; the gaps to its neighbours change, and a moved first
		/// part moves the start of the task.
		/// </summary>
		internal void InternalMovePart(TaskPart part, DateTime newStart)
		{
			Snapshot s = TakeSnapshot();
			part.Start = newStart;
			part.Finish = Calendar.AddLength(part.Start, part.Length);
			parts.InternalSort();
			UpdateSplits(LengthUnit);
			baseStart = parts[0].Start;
			Reschedule(s);
			OnChanged(new TaskChangedEventArgs(this, part, TaskChangedType.PartChanged));
		}

		/// <summary>
		/// Keeps the start of the part and measures its new length up to newFinish.
		/// </summary>
		internal void InternalResizePart(TaskPart part, DateTime newFinish)
		{
			Snapshot s = TakeSnapshot();
			part.Length = NotNegative(Calendar.GetLength(part.Start, newFinish, part.Length.Unit));
			part.Finish = Calendar.AddLength(part.Start, part.Length);
			UpdateSplits(LengthUnit);
			Reschedule(s);
			OnChanged(new TaskChangedEventArgs(this, part, TaskChangedType.PartChanged));
		}

		#endregion

		#region Links

		public LinkList Predecessors
		{
			get { return predecessors; }
		}

		/// <summary>
		/// Filled only from the successors' Predecessors.
		/// </summary>
		public LinkList Successors
		{
			get { return successors; }
		}

		private void CreateLinkLists()
		{
			predecessors = new LinkPredecessorList(this);
			predecessors.ItemAdded += predecessors_ItemAdded;
			predecessors.ItemRemoved += predecessors_ItemRemoved;
			successors = new LinkSuccessorList(this);
		}

		/// <summary>
		/// A link put into Predecessors goes into the predecessor's Successors too, and the task
		/// is laid out again.
		/// </summary>
		private void predecessors_ItemAdded(object sender, CollectionChangeEventArgs e)
		{
			Link link = (Link)e.Element;
			link.Predecessor.Successors.Add(link);
			OnChanged(new TaskChangedEventArgs(link, TaskChangedType.LinkAdded));
			Relocate();
		}

		private void predecessors_ItemRemoved(object sender, CollectionChangeEventArgs e)
		{
			Link link = (Link)e.Element;
			link.Predecessor.Successors.Remove(link);
			OnChanged(new TaskChangedEventArgs(link, TaskChangedType.LinkRemoved));
			Relocate();
		}

		/// <summary>
		/// A changed link type lays the task out again.
		/// </summary>
		internal void RaiseChanged(TaskChangedEventArgs e)
		{
			OnChanged(e);
			if (e.TaskChangedType == TaskChangedType.LinkChanged)
			{
				Relocate();
			}
		}

		protected virtual void OnChanged(TaskChangedEventArgs e)
		{
			if (Changed != null)
			{
				Changed(this, e);
			}
		}

		#endregion

		#region Resources, work and cost

		public AssignmentList Assignments
		{
			get { return assignments; }
		}

		private void SetAssignments(AssignmentList list)
		{
			assignments = list;
			assignments.ItemAdded += assignments_ItemAdded;
			assignments.ItemRemoved += assignments_ItemRemoved;
			assignments.ListChanged += assignments_ListChanged;
		}

		/// <summary>
		/// The assigned resources as "Name" or "Name[50%]", separated by commas.
		/// </summary>
		public string ResourceNames
		{
			get
			{
				StringBuilder names = new StringBuilder();
				foreach (Assignment assignment in assignments)
				{
					if (names.Length > 0)
					{
						names.Append(", ");
					}
					names.Append(assignment.ToString());
				}
				return names.ToString();
			}
		}

		/// <summary>
		/// Estimated work, kept in hours: a value in another unit is converted by the calendar,
		/// null (text that does not parse) leaves it as it is.
		/// While the task has assignments it follows their estimate.
		/// </summary>
		public Work Work
		{
			get { return work; }
			set
			{
				if (value == null)
				{
					return;
				}
				value = ToHours(value);
				if (!Work.Equals(work, value))
				{
					work = value;
					OnPropertyChanged("Work");
				}
			}
		}

		/// <summary>
		/// Work done so far, kept in hours; null leaves it as it is.
		/// </summary>
		public Work ActualWork
		{
			get { return actualWork; }
			set
			{
				if (value == null)
				{
					return;
				}
				value = ToHours(value);
				if (!Work.Equals(actualWork, value))
				{
					actualWork = value;
					OnPropertyChanged("ActualWork");
				}
			}
		}

		private Work ToHours(Work value)
		{
			return value.Unit == WorkUnit.Hour ? value : value.ConvertTo(WorkUnit.Hour, false, Calendar);
		}

		/// <summary>
		/// Estimated cost; while the task has assignments it follows their estimate.
		/// </summary>
		public decimal Cost
		{
			get { return cost; }
			set
			{
				if (cost != value)
				{
					cost = value;
					OnPropertyChanged("Cost");
				}
			}
		}

		public decimal ActualCost
		{
			get { return actualCost; }
			set
			{
				if (actualCost != value)
				{
					actualCost = value;
					OnPropertyChanged("ActualCost");
				}
			}
		}

		/// <summary>
		/// Work and cost take the estimate of the assignments, if there are any and the task is
		/// scheduled.
		/// </summary>
		private void UpdateFromAssignments(Length length)
		{
			if (assignments.Count == 0 || parts.Count == 0)
			{
				return;
			}
			Work = length == null ? assignments.GetEstimatedWork() : assignments.GetEstimatedWork(length);
			Cost = assignments.GetEstimatedCost();
		}

		private void assignments_ItemAdded(object sender, CollectionChangeEventArgs e)
		{
			OnChanged(new TaskChangedEventArgs((Assignment)e.Element, TaskChangedType.AssignmentAdded));
			OnPropertyChanged("ResourceNames");
			UpdateFromAssignments(null);
		}

		private void assignments_ItemRemoved(object sender, CollectionChangeEventArgs e)
		{
			OnChanged(new TaskChangedEventArgs((Assignment)e.Element, TaskChangedType.AssignmentRemoved));
			OnPropertyChanged("ResourceNames");
			UpdateFromAssignments(null);
		}

		private void assignments_ListChanged(object sender, ListChangedEventArgs e)
		{
			if (e.ListChangedType == ListChangedType.ItemChanged && e.NewIndex >= 0 && e.NewIndex < assignments.Count)
			{
				OnChanged(new TaskChangedEventArgs(assignments[e.NewIndex], TaskChangedType.AssignmentChanged));
				OnPropertyChanged("ResourceNames");
				UpdateFromAssignments(null);
			}
		}

		#endregion

		#region State

		/// <summary>
		/// The share of the task done, from 0 to 1.
		/// </summary>
		public decimal Progress
		{
			get { return progress; }
			set
			{
				if (progress != value)
				{
					TaskStatus oldStatus = Status;
					progress = value;
					OnPropertyChanged("Progress");
					if (Status != oldStatus)
					{
						OnPropertyChanged("Status");
					}
				}
			}
		}

		public bool IsMilestone
		{
			get { return isMilestone; }
			set
			{
				if (isMilestone != value)
				{
					isMilestone = value;
					OnPropertyChanged("IsMilestone");
				}
			}
		}

		public bool IsCritical
		{
			get { return isCritical; }
			set
			{
				if (isCritical != value)
				{
					isCritical = value;
					OnPropertyChanged("IsCritical");
				}
			}
		}

		/// <summary>
		/// Null when the task has no deadline.
		/// </summary>
		public DateTime? Deadline
		{
			get { return deadline; }
			set
			{
				if (deadline != value)
				{
					deadline = value;
					OnPropertyChanged("Deadline");
				}
			}
		}

		/// <summary>
		/// Complete when all is done; Delayed when the finish has passed the project's current
		/// date; BehindSchedule when less is done than the share of its working time already
		/// elapsed; otherwise Scheduled.
		/// </summary>
		public TaskStatus Status
		{
			get
			{
				if (parts.Count == 0)
				{
					return TaskStatus.Scheduled;
				}
				if (progress >= 1)
				{
					return TaskStatus.Complete;
				}
				DateTime now = ownerProject != null ? ownerProject.CurrentDate : DateTime.Now.Date;
				if (Finish < now)
				{
					return TaskStatus.Delayed;
				}
				if (Start < now)
				{
					double total = Calendar.GetHoursBetween(Start, Finish);
					if (total > 0 && (double)progress < Calendar.GetHoursBetween(Start, now) / total)
					{
						return TaskStatus.BehindSchedule;
					}
				}
				return TaskStatus.Scheduled;
			}
		}

		/// <summary>
		/// Summary for a task with subtasks, else Milestone or Normal; Critical is added for a
		/// critical task. Setting it sets IsMilestone and IsCritical from the flags.
		/// </summary>
		public GanttTaskCategory Category
		{
			get
			{
				GanttTaskCategory category;
				if (Childs.Count > 0)
				{
					category = GanttTaskCategory.Summary;
				}
				else if (isMilestone)
				{
					category = GanttTaskCategory.Milestone;
				}
				else
				{
					category = GanttTaskCategory.Normal;
				}
				if (isCritical)
				{
					category |= GanttTaskCategory.Critical;
				}
				return category;
			}
			set
			{
				IsMilestone = (value & GanttTaskCategory.Milestone) != 0;
				IsCritical = (value & GanttTaskCategory.Critical) != 0;
			}
		}

		/// <summary>
		/// An ordinary task, neither summary nor milestone: only its parts are moved and resized
		/// one by one.
		/// </summary>
		public bool IsNormal
		{
			get { return Childs.Count == 0 && !isMilestone; }
		}

		/// <summary>
		/// A summary task offers no move, resize or progress handles: its subtasks carry them.
		/// </summary>
		public GanttTaskDrag AllowedDrag
		{
			get
			{
				if (Childs.Count > 0)
				{
					return allowedDrag & ~(GanttTaskDrag.Move | GanttTaskDrag.Resize | GanttTaskDrag.Progress);
				}
				return allowedDrag;
			}
			set { allowedDrag = value; }
		}

		#endregion

		#region Change reports

		/// <summary>
		/// The values that are reported when a change of the schedule alters them, with those of
		/// the parent, whose span follows its subtasks.
		/// </summary>
		internal class Snapshot
		{
			public DateTime Start;
			public DateTime Finish;
			public Length Length;
			public bool IsEmpty;
			public TaskStatus Status;
			public Task Parent;
			public Snapshot ParentSnapshot;
		}

		internal Snapshot TakeSnapshot()
		{
			Snapshot s = new Snapshot();
			s.Start = Start;
			s.Finish = Finish;
			s.Length = Length;
			s.IsEmpty = IsEmpty;
			s.Status = Status;
			s.Parent = Parent as Task;
			if (s.Parent != null)
			{
				s.ParentSnapshot = s.Parent.TakeSnapshot();
			}
			return s;
		}

		/// <summary>
		/// "Start" relocates StartToStart successors, "Finish" the others and the project finish;
		/// a new length gives the assignments a new estimate.
		/// </summary>
		private void RaiseScheduleChanged(Snapshot old)
		{
			if (old.IsEmpty != IsEmpty)
			{
				OnPropertyChanged("IsEmpty");
			}
			if (old.Start != Start)
			{
				OnPropertyChanged("Start");
			}
			if (old.Finish != Finish)
			{
				OnPropertyChanged("Finish");
			}
			Length length = Length;
			if (!Length.Equals(old.Length, length))
			{
				OnPropertyChanged("Length");
				UpdateFromAssignments(length);
			}
			if (old.Status != Status)
			{
				OnPropertyChanged("Status");
			}
			if (old.Parent != null)
			{
				old.Parent.RaiseScheduleChanged(old.ParentSnapshot);
			}
		}

		/// <summary>
		/// A subtask added, indented or outdented changes the span of its old and new parent and
		/// of their ancestors. Called by TaskList once the list has moved the subtask.
		/// </summary>
		internal void InternalParentChanged(Task oldParent)
		{
			RaiseSpanChanged(oldParent);
			RaiseSpanChanged(Parent as Task);
		}

		private static void RaiseSpanChanged(Task task)
		{
			for (; task != null; task = task.Parent as Task)
			{
				task.OnPropertyChanged("Start");
				task.OnPropertyChanged("Finish");
				task.OnPropertyChanged("Length");
				task.OnPropertyChanged("IsEmpty");
			}
		}

		#endregion

		#region Serialization

		/// <summary>
		/// The links and the owner of the assignment list are not serialized: the link lists are
		/// made again, empty, and the assignments move into a new list owned by this task.
		/// </summary>
		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			CreateLinkLists();
			AssignmentList list = new AssignmentList(this);
			foreach (Assignment assignment in assignments)
			{
				list.Add(assignment);
			}
			SetAssignments(list);
		}

		#endregion

		#region ITaskShape Members

		IList<ILinkShape> ITaskShape.Predecessors
		{
			get { return predecessors; }
		}

		IList<ILinkShape> ITaskShape.Successors
		{
			get { return successors; }
		}

		IList<ITaskShapePart> ITaskShape.Parts
		{
			get { return parts; }
		}

		/// <summary>
		/// DateTime.MinValue for an empty task; otherwise the start as the timeline shows it, like
		/// the start of the first part.
		/// </summary>
		DateTime ITaskShape.Start
		{
			get
			{
				if (Start == DateTime.MinValue || ownerProject == null || ownerProject.TimelineSupport == null)
				{
					return Start;
				}
				return ownerProject.TimelineSupport.GetTimelineStart(Start);
			}
		}

		DateTime ITaskShape.Finish
		{
			get
			{
				if (Finish == DateTime.MinValue || ownerProject == null || ownerProject.TimelineSupport == null)
				{
					return Finish;
				}
				return ownerProject.TimelineSupport.GetTimelineFinish(Finish);
			}
		}

		#endregion
	}
}
