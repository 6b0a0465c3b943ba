using Velrotor.PM.Controls.GanttChart;
using Velrotor.PM.Controls.GanttChart.Printing;

namespace Velrotor.ProjectManager.Forms.Themes
{
	/// <summary>
	/// Base of the named themes. The print style exists from construction, with the default sheet
	/// print style, so a subclass may change only its Gantt style.
	/// </summary>
	internal abstract class ThemeImpl : ITheme
	{
		#region Fields

		private string name;
		private IGanttTheme chartTheme;
		private GanttPrintDocumentStyle chartPrintStyle;

		#endregion

		#region Constructors

		internal ThemeImpl(string name)
		{
			this.name = name;
			this.chartPrintStyle = new GanttPrintDocumentStyle();
			this.chartPrintStyle.SheetStyle = new DefaultSheetPrintStyle();
		}

		#endregion

		#region ITheme Members

		public string Name
		{
			get { return name; }
		}

		public IGanttTheme ChartTheme
		{
			get { return chartTheme; }
			protected set { chartTheme = value; }
		}

		public GanttPrintDocumentStyle ChartPrintStyle
		{
			get { return chartPrintStyle; }
			protected set { chartPrintStyle = value; }
		}

		#endregion
	}
}
