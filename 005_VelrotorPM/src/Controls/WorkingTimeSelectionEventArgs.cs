using System;

namespace Velrotor.PM.Controls
{
	/// <summary>
	/// Delegates and enums for working-time selection in the calendar controls.
	/// </summary>
	public delegate void InfoCellEventHandler(object sender, InfoCellEventArgs e);

	public delegate void WorkingTimeSelectionEventHandler(object sender, WorkingTimeSelectionEventArgs e);

	public enum WorkingTimeSelectionType
	{
		DayOfWeek = 0,
		Date = 1
	}

	public enum WorkingTimeType
	{
		DefaultWorkingTime = 0,
		NondefaultWorkingTime = 1,
		NonworkingTime = 2
	}
}
