using System;
using Velrotor.PM.Model.Time;

namespace Velrotor.PM.Model
{
	/// <summary>
	/// Converts between model dates and timeline dates using the working calendar, so that bars
	/// line up with working days.
	/// </summary>
	public interface ITimelineSupport
	{
		/// <summary>
		/// The unit a length falls back to when none is given.
		/// </summary>
		LengthUnit GetDefaultLengthUnit();
		/// <summary>
		/// Returns the modelDate from the timeline date that corresponds to the start of the workingday the timelineDate falls on
		/// </summary>
		/// <param name="timelineDate">the date in the timeline to obtain the model date for</param>
		/// <returns>the modelDate corresponding to the start of the working day the timelineDate falls on</returns>
		DateTime GetModelStart(DateTime timelineDate);
		/// <summary>
		/// Returns the modelDate from the timeline date that corresponds to the end of the workingday the timelineDate falls on
		/// </summary>
		/// <param name="timelineDate">the date in the timeline to obtain the model date for</param>
		/// <returns>the modelDate corresponding to the end of the working day the timelineDate falls on</returns>
		DateTime GetModelFinish(DateTime timelineDate);
		/// <summary>
		/// Given a modelDate, will return a timelineDate on the same working day that the modelDate falls on, if possible.  If 
		/// the calendar does not consider the day the modelDate falls on a working day, then the next or previous closets working
		/// day will be returned with the time part set to WorkingTimeStart and WorkingTimeFinish, respectively.
		/// </summary>
		/// <param name="modelDate">the modelDate to return a timelineDate for</param>
		/// <returns>a timelineDate on the same working day as modelDate</returns>
		DateTime GetTimelineStart(DateTime modelDate);
		/// <summary>
		/// Given a modelDate, will return a timelineDate on the same working day that the modelDate falls on, if possible.  If 
		/// the calendar does not consider the day the modelDate falls on a working day, then the next or previous closets working
		/// day will be returned with the time part set to WorkingTimeStart and WorkingTimeFinish, respectively.
		/// </summary>
		/// <param name="modelDate">the modelDate to return a timelineDate for</param>
		/// <returns>a timelineDate on the same working day as modelDate</returns>
		DateTime GetTimelineFinish(DateTime modelDate);
		/// <summary>
		/// Obtain the current working calendar
		/// </summary>
		IWorkingCalendar Calendar { get; set; }
	}
}
