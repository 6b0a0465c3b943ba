namespace Velrotor.PM.Controls.GanttChart
{
	/// <summary>
	/// One bar drawn for the tasks whose category holds all the ShowForTasks flags: it runs from
	/// the AnchorFrom date to the AnchorTo date of the task, with a start, a middle and an end
	/// part, and optional texts around it. The name is the key in the bar style collection.
	/// </summary>
	public class GanttBarStyle
	{
		private string name;
		private GanttBarAnchor anchorFrom;
		private GanttBarAnchor anchorTo;
		private GanttTaskCategory showForTasks;
		private GanttBarEndStyle start;
		private GanttBarMiddleStyle middle;
		private GanttBarEndStyle end;
		private GanttBarTexts texts;

		/// <summary>
		/// The three parts exist from the start (and draw nothing), so callers may set their fill
		/// and frame directly; the texts stay null until set.
		/// </summary>
		public GanttBarStyle(string name, GanttTaskCategory showForTasks, GanttBarAnchor anchorFrom, GanttBarAnchor anchorTo)
		{
			this.name = name;
			this.showForTasks = showForTasks;
			this.anchorFrom = anchorFrom;
			this.anchorTo = anchorTo;
			this.start = new GanttBarEndStyle();
			this.middle = new GanttBarMiddleStyle();
			this.end = new GanttBarEndStyle();
		}

		public string Name
		{
			get { return this.name; }
		}

		public GanttBarAnchor AnchorFrom
		{
			get { return this.anchorFrom; }
			set { this.anchorFrom = value; }
		}

		public GanttBarAnchor AnchorTo
		{
			get { return this.anchorTo; }
			set { this.anchorTo = value; }
		}

		public GanttTaskCategory ShowForTasks
		{
			get { return this.showForTasks; }
			set { this.showForTasks = value; }
		}

		public GanttBarEndStyle Start
		{
			get { return this.start; }
		}

		public GanttBarMiddleStyle Middle
		{
			get { return this.middle; }
		}

		public GanttBarEndStyle End
		{
			get { return this.end; }
		}

		/// <summary>
		/// May be null: the bar then has no texts.
		/// </summary>
		public GanttBarTexts Texts
		{
			get { return this.texts; }
			set { this.texts = value; }
		}
	}
}
