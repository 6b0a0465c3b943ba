using System;
using System.ComponentModel;

namespace Velrotor.PM.Controls.Timeline
{
	/// <summary>
	/// One row of a GTimeline. A height of 0 means unset; the row collection then gives it the
	/// style's default height. Hidden rows take no height.
	/// </summary>
	public class TimelineRow
	{
		#region Fields

		private TimelineCellCollection cells;
		private int height;
		private bool visible;
		private GTimeline timeline;

		#endregion

		public TimelineRow()
		{
			this.visible = true;
			this.cells = new TimelineCellCollection();
			// Cells added later are bound to the row's timeline as well.
			this.cells.ItemAdded += new EventHandler<CollectionChangeEventArgs>(this.cells_ItemAdded);
		}

		public TimelineCellCollection Cells
		{
			get { return this.cells; }
		}

		public int Height
		{
			get { return this.height; }
			set
			{
				if (this.height != value)
				{
					this.height = value;
					this.InvalidateTimeline();
				}
			}
		}

		public bool Visible
		{
			get { return this.visible; }
			set
			{
				if (this.visible != value)
				{
					this.visible = value;
					this.InvalidateTimeline();
				}
			}
		}

		/// <summary>
		/// Attaching the row attaches its cells, so their inherited styles can be read.
		/// </summary>
		internal GTimeline Timeline
		{
			get { return this.timeline; }
			set
			{
				this.timeline = value;
				foreach (TimelineCell cell in this.cells)
				{
					cell.Timeline = value;
				}
			}
		}

		private void InvalidateTimeline()
		{
			if (this.timeline != null)
			{
				this.timeline.Invalidate();
			}
		}

		private void cells_ItemAdded(object sender, CollectionChangeEventArgs e)
		{
			((TimelineCell)e.Element).Timeline = this.timeline;
		}
	}
}
