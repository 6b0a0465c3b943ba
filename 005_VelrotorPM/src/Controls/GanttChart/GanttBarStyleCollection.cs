using Velrotor.Collections;

namespace Velrotor.PM.Controls.GanttChart
{
	/// <summary>
	/// The bar styles of a Gantt style, in draw order: later styles are drawn over earlier ones.
	/// </summary>
	public class GanttBarStyleCollection : CollectionBase<GanttBarStyle>
	{
		/// <summary>
		/// The style of that name, or null.
		/// </summary>
		public GanttBarStyle this[string name]
		{
			get
			{
				foreach (GanttBarStyle barStyle in this)
				{
					if (barStyle.Name == name)
					{
						return barStyle;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// The main bar of a task of that category, the one that spans the task: from start to
		/// finish, or, for a point such as a milestone, from start to start. Null when none
		/// matches.
		/// </summary>
		public GanttBarStyle GetStyle(GanttTaskCategory category)
		{
			GanttBarStyle barStyle = GetStyle(category, GanttBarAnchor.Start, GanttBarAnchor.Finish);
			if (barStyle == null)
			{
				barStyle = GetStyle(category, GanttBarAnchor.Start, GanttBarAnchor.Start);
			}
			return barStyle;
		}

		/// <summary>
		/// Searches from the end, so a later style overrides an earlier one (a critical task's bar
		/// over the plain task bar). A style matches when all its ShowForTasks flags are present in
		/// the category and it has both anchors. Returns null when none matches.
		/// </summary>
		public GanttBarStyle GetStyle(GanttTaskCategory category, GanttBarAnchor anchorFrom, GanttBarAnchor anchorTo)
		{
			for (int i = Count - 1; i >= 0; i--)
			{
				GanttBarStyle barStyle = this[i];
				if ((barStyle.ShowForTasks & category) == barStyle.ShowForTasks &&
					barStyle.AnchorFrom == anchorFrom && barStyle.AnchorTo == anchorTo)
				{
					return barStyle;
				}
			}
			return null;
		}
	}
}
