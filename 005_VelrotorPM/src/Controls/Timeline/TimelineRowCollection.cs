/*
 * Holds a timeline's rows. InsertItem pads each row's cells up to the column count, gives a zero
 * height the style's default row height and links the row to the timeline. RemoveItem unlinks the
 * row and raises RowRemoved with its old index. The public mutators throw
 * InvalidOperationException while the timeline has a DataSource, but the internal variants skip
 * that check.
 */
using System;
using Velrotor.Collections;
using System.Collections.Generic;

namespace Velrotor.PM.Controls.Timeline
{
	public class TimelineRowCollection : CollectionBase<TimelineRow>
	{
		private GTimeline timeline;

		public event TimelineRowDeleteEventHandler RowRemoved;

		public TimelineRowCollection(GTimeline timeline)
		{
			this.timeline = timeline;
		}

		private void CheckNotBound()
		{
			if (timeline.DataSource != null)
			{
				throw new InvalidOperationException();
			}
		}

		protected virtual void OnRowRemoved(TimelineRowDeleteEventArgs e)
		{
			if (RowRemoved != null)
			{
				RowRemoved(this, e);
			}
		}

		protected override void InsertItem(int index, TimelineRow item)
		{
			// Cells are only ever added here, so a row that already has more cells than columns
			// keeps its extra cells.
			while (item.Cells.Count < timeline.Columns.Count)
			{
				item.Cells.Add(new TimelineCell());
			}
			if (item.Height == 0)
			{
				item.Height = timeline.TimelineStyle.DefaultRowHeight;
			}
			item.Timeline = timeline;
			base.InsertItem(index, item);
		}

		protected override void RemoveItem(int index)
		{
			TimelineRow item = this[index];
			item.Timeline = null;
			base.RemoveItem(index);
			// The event fires after the base removal, so handlers see the collection without the
			// row.
			OnRowRemoved(new TimelineRowDeleteEventArgs(index, item));
		}

		public void Add(TimelineRow row)
		{
			CheckNotBound();
			base.Add(row);
		}

		public void Remove(TimelineRow row)
		{
			CheckNotBound();
			base.Remove(row);
		}

		public void RemoveAt(int index)
		{
			CheckNotBound();
			base.RemoveAt(index);
		}

		public void Clear()
		{
			CheckNotBound();
			base.Clear();
		}

		public void Insert(int index, TimelineRow item)
		{
			CheckNotBound();
			base.Insert(index, item);
		}

		internal void InternalInsert(int index, TimelineRow item)
		{
			base.Insert(index, item);
		}

		internal void InternalRemoveAt(int index)
		{
			base.RemoveAt(index);
		}

		internal void InternalClear()
		{
			base.Clear();
		}

		internal void InternalAdd(TimelineRow item)
		{
			base.Add(item);
		}
	}
}
