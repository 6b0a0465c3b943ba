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

	/// <summary>
	/// The calendar dialog names the same values Working (hours other than the default),
	/// WorkingDefault and Nonworking.
	/// </summary>
	public enum WorkingTimeType
	{
		DefaultWorkingTime = 0,
		NondefaultWorkingTime = 1,
		NonworkingTime = 2,
		WorkingDefault = DefaultWorkingTime,
		Working = NondefaultWorkingTime,
		Nonworking = NonworkingTime
	}

	/// <summary>
	/// The selection a working-time editor is about to take; setting Cancel keeps the current
	/// one. Either the days or the days of week are given, the other array is empty.
	/// </summary>
	public class WorkingTimeSelectionEventArgs : System.ComponentModel.CancelEventArgs
	{
		private DateTime[] selectedDays;
		private DayOfWeek[] selectedDaysOfWeek;

		public WorkingTimeSelectionEventArgs(DateTime[] selectedDays, DayOfWeek[] selectedDaysOfWeek)
		{
			this.selectedDays = selectedDays;
			this.selectedDaysOfWeek = selectedDaysOfWeek;
		}

		public DateTime[] SelectedDays
		{
			get { return this.selectedDays; }
		}

		public DayOfWeek[] SelectedDaysOfWeek
		{
			get { return this.selectedDaysOfWeek; }
		}
	}
}
