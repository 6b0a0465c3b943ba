/*
 * Value sets for Gantt bars, links, task categories and allowed drag actions. The two [Flags]
 * enums hold bit values that can be combined.
 */
using System;

namespace Velrotor.PM.Controls.GanttChart
{
	public enum GanttBarAnchor
	{
		Start = 0,
		Finish = 1,
		Progress = 2,
		Deadline = 3
	}

	public enum GanttBarEndShape
	{
		None = 0,
		Diamond = 1,
		Gauge = 2,
		GaugeLeft = 3,
		GaugeRight = 4,
		ArrowDown = 5
	}

	public enum GanttBarMiddleShape
	{
		None = 0,
		Full = 1,
		FullRounded = 2,
		HalfUpper = 3,
		HalfLower = 4,
		LineTop = 5,
		LineMiddle = 6,
		LineBottom = 7,
		LineThickTop = 8,
		LineThickMiddle = 9,
		LineThickBottom = 10
	}

	public enum GanttLinkType
	{
		StartToStart = 0,
		FinishToFinish = 1,
		FinishToStart = 2
	}

	/// <summary>
	/// Values are powers of two, so Summary | Critical is 12.
	/// </summary>
	[Flags]
	public enum GanttTaskCategory
	{
		None = 0,
		Normal = 1,
		Milestone = 2,
		Summary = 4,
		Critical = 8,
		External = 16,
		Split = 32,
		ProjectSummary = 64
	}

	[Flags]
	public enum GanttTaskDrag
	{
		None = 0,
		Add = 1,
		Move = 2,
		Resize = 4,
		Link = 8,
		Progress = 16,
		Deadline = 32,
		/// <summary>
		/// 63 is 1+2+4+8+16+32, every other flag at once.
		/// </summary>
		All = 63
	}
}
