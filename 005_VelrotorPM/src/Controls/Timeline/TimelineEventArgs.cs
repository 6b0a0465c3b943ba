/*
 * Event data for the timeline: a timescale tier, a column, a row index, a deleted row with its
 * index, and a header drag with its point and the earlier start date. Each value is set in the
 * constructor and is read-only afterwards.
 */
using System;

namespace Velrotor.PM.Controls.Timeline
{
	public class TimescaleTierEventArgs : EventArgs
	{
		private TimescaleTier tier;

		public TimescaleTierEventArgs(TimescaleTier tier)
		{
			this.tier = tier;
		}

		public TimescaleTier Tier
		{
			get { return this.tier; }
		}
	}

	public class TimelineColumnEventArgs : EventArgs
	{
		private TimelineColumn column;

		public TimelineColumnEventArgs(TimelineColumn column)
		{
			this.column = column;
		}

		public TimelineColumn Column
		{
			get { return this.column; }
		}
	}

	public class TimelineRowEventArgs : EventArgs
	{
		private int rowIndex;

		public TimelineRowEventArgs(int rowIndex)
		{
			this.rowIndex = rowIndex;
		}

		public int RowIndex
		{
			get { return this.rowIndex; }
		}
	}

	public class TimelineRowDeleteEventArgs : TimelineRowEventArgs
	{
		/// <summary>
		/// The row object travels alongside the index kept by the base class.
		/// </summary>
		private TimelineRow row;

		public TimelineRowDeleteEventArgs(int rowIndex, TimelineRow row) : base(rowIndex)
		{
			this.row = row;
		}

		public TimelineRow Row
		{
			get { return this.row; }
		}
	}

	/// <summary>
	/// Carries a point and the start date as they stood when the arguments were created.
	/// </summary>
	public class TimelineHeaderDragArgs : EventArgs
	{
		private System.Drawing.Point location;
		private DateTime oldStartDate;

		public TimelineHeaderDragArgs(System.Drawing.Point location, DateTime oldStartDate)
		{
			this.location = location;
			this.oldStartDate = oldStartDate;
		}

		public DateTime OldStartDate
		{
			get { return this.oldStartDate; }
		}

		public System.Drawing.Point Location
		{
			get { return this.location; }
		}
	}

}
