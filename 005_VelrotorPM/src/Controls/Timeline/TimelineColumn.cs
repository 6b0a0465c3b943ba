/*
 * Holds one timeline column's header cell and width. Whenever either the header cell or the owning
 * timeline is replaced, the header cell is pointed at the current timeline. A width change
 * notifies the timeline through RaiseColumnWidthChanged.
 */
using System;

namespace Velrotor.PM.Controls.Timeline
{
	public class TimelineColumn
	{
		private TimelineCell headerCell;
		private int width;
		private GTimeline timeline;

		public TimelineColumn(string caption)
		{
			width = 50;
			headerCell = new TimelineHeaderCell();
			headerCell.Text = caption;
		}

		public string Caption
		{
			get
			{
				return headerCell.Text;
			}
			set
			{
				headerCell.Text = value;
			}
		}

		public TimelineCell HeaderCell
		{
			get
			{
				return headerCell;
			}
			set
			{
				headerCell = value;
				headerCell.Timeline = timeline;
			}
		}

		public int Index
		{
			get
			{
				return timeline.Columns.IndexOf(this);
			}
		}

		internal GTimeline Timeline
		{
			get
			{
				return timeline;
			}
			set
			{
				timeline = value;
				headerCell.Timeline = timeline;
			}
		}

		public int Width
		{
			get
			{
				return width;
			}
			set
			{
				// Only an actual change is reported, and the owning Timeline must be set by then
				// because OnWidthChanged dereferences it.
				if (value != width)
				{
					width = value;
					OnWidthChanged(new EventArgs());
				}
			}
		}

		private void OnWidthChanged(EventArgs e)
		{
			timeline.RaiseColumnWidthChanged(new TimelineColumnEventArgs(this));
		}
	}
}
