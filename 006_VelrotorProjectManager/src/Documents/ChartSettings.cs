/*
 * Holds a chart's view settings as plain mutable values: the timescale zoom level, the first date
 * shown on the timescale and the theme name, each given a default when constructed.
 */
using System;
using Velrotor.ProjectManager.Forms.Themes;

namespace Velrotor.ProjectManager.Documents
{
    internal class ChartSettings
    {
        #region Fields

        private int timescaleZoom;
        private DateTime timescaleStartDate;
		private string themeName;

        #endregion


        #region Constructors

        internal ChartSettings()
        {
            this.timescaleZoom = 3;
            // This is the date part of local now minus one day: at 15:30 on the 10th it gives
            // midnight on the 9th.
            this.timescaleStartDate = DateTime.Now.Date.AddDays(-1);
			this.themeName = ThemeNames.Blue1;
        }

        #endregion

        #region Properties

        internal DateTime TimescaleStartDate
        {
            get { return timescaleStartDate; }
            set { timescaleStartDate = value; }
        }

        internal int TimescaleZoom
        {
            get { return timescaleZoom; }
            set { timescaleZoom = value; }
        }

		#region ThemeName

		internal string ThemeName
		{
			get { return themeName; }
			set
			{
				themeName = value;
			}
		}
 
	#endregion

        #endregion
    }
}
