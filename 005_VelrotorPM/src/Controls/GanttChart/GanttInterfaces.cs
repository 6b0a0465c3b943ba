/*
 * Contracts the Gantt chart works against. A task shape exposes its dates, category, progress,
 * optional deadline, parts, and link lists in both directions. A link shape joins a predecessor to
 * a successor. A bindable task list also holds the links and creates tasks, parts and links. Start
 * and Finish have no setters, so dates change only through Move and Resize.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Velrotor.PM.Controls.GanttChart
{
	public interface ILinkShape
	{
		ITaskShape Predecessor { get; }

		ITaskShape Successor { get; }

		GanttLinkType Type { get; set; }
	}

	public interface ITaskShape
	{
		GanttTaskDrag AllowedDrag { get; set; }

		GanttTaskCategory Category { get; set; }

		DateTime? Deadline { get; set; }

		DateTime Finish { get; }

		int Index { get; }

		bool IsNormal { get; }

		IList<ILinkShape> Predecessors { get; }

		IList<ILinkShape> Successors { get; }

		string Name { get; set; }

		decimal Progress { get; set; }

		IList<ITaskShapePart> Parts { get; }

		DateTime Start { get; }

		void Move(DateTime newStart);

		void Resize(DateTime newFinish);
	}

	public interface ITaskShapeList : IBindingList
	{
		IList<ILinkShape> Links { get; }

		ITaskShape CreateTask();

		ITaskShapePart CreateTaskPart();

		/// <summary>
		/// A link is created from its predecessor alone, since Successor has no setter.
		/// </summary>
		ILinkShape CreateLink(ITaskShape predecessor);
	}
}
