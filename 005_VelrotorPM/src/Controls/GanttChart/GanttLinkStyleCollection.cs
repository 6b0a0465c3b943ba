/*
 * Scans link styles from the last entry backward, so later styles win, and returns the first whose
 * ShowForPredecessor flags all appear in the category, or null.
 */
using Velrotor.Collections;

namespace Velrotor.PM.Controls.GanttChart
{
	public class GanttLinkStyleCollection : CollectionBase<GanttLinkStyle>
	{
		public GanttLinkStyle GetStyle(GanttTaskCategory category)
		{
			for (int i = Count - 1; i >= 0; i--)
			{
				GanttLinkStyle linkStyle = this[i];
				if ((linkStyle.ShowForPredecessor & category) == linkStyle.ShowForPredecessor)
				{
					return linkStyle;
				}
			}
			return null;
		}
	}
}
