/*
 * Maps resource utilization values to vertical pixel positions on the usage chart, using the
 * timeline geometry from TimelineMath. The public SetParameters stores the largest utilization
 * together with the layout, and GetUnitsY scales against it. It must therefore be called first;
 * until then the maximum is zero and every value maps to the baseline.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using Velrotor.Forms;

using Velrotor.PM.Controls.Timeline;

namespace Velrotor.PM.Controls.ResourceUsage
{
    public class ResourceUsageMath : TimelineMath
    {
        GResourceUsageChart chart;
        private decimal maximumUtilization;

        public ResourceUsageMath(GResourceUsageChart chart)
            : base(chart)
        {
            this.chart = chart;
        }

        void SetParameters(Rectangle clientRect,
            int startRowIndex, DateTime startDate, double cellWidth)
        {
            base.SetParameters(clientRect, startRowIndex, startDate, cellWidth);
        }

        /// <summary>
        /// Scales linearly from the baseline up to 20 pixels below the grid top, against the larger
        /// of the maximum and chart.AvailableUnits. Example: baseline 200, top 40, maximum 2 and
        /// units 1 give 200 - 160 * 1 / 2 = 120.
        /// </summary>
        public int GetUnitsY(decimal units)
        {
            int zero = GetClientYFromGrid(1);
            if (maximumUtilization == 0)
            {
                return zero;
            }
            int top = GridRectangle.Top + 20;
            decimal maxUnits = Math.Max(maximumUtilization, 
                chart.AvailableUnits);

            return (int)Math.Round(zero - ((zero - top) * units)/ maxUnits);
        }

        public void SetParameters(Rectangle clientRect,
            int startRowIndex, DateTime startDate, double cellWidth,
            decimal maxUtilization)
        {
            base.SetParameters(clientRect, startRowIndex, startDate, cellWidth);
            maximumUtilization = maxUtilization;
        }

    }
}
