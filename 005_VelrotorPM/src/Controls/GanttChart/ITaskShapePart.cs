/*
 * Describes one dated segment of a task shape, chained to neighbouring segments and able to move
 * or resize.
 */
using System;

namespace Velrotor.PM.Controls.GanttChart
{
	public interface ITaskShapePart
	{
		ITaskShape Task { get; }
		DateTime Start { get; }
		DateTime Finish { get; }
		ITaskShapePart Previous { get; }
		ITaskShapePart Next { get; }
		int Index { get; }
		void Move(DateTime newStart);
		void Resize(DateTime newFinish);
	}
}
