/*
 * Maps Gantt bar anchors and link types to display strings. Start and finish names come from the
 * shared standard nouns, and all other names come from the project's resources. Both methods are
 * stateless static lookups.
 */
using System;
using Velrotor.PM.Controls.GanttChart;
using Velrotor.PM.Model;

namespace Velrotor.PM.Controls.GanttChart
{
    internal class GanttResourcesUtil
    {
        public static string GetBarAnchor(GanttBarAnchor anchor)
        {
            switch (anchor)
            {
                case GanttBarAnchor.Start:
                    return Globalization.StandardNouns.Start;

                case GanttBarAnchor.Finish:
                    return Globalization.StandardNouns.Finish;

                case GanttBarAnchor.Deadline:
                    return Properties.Resources.Text_Deadline;

                case GanttBarAnchor.Progress:
                    return Properties.Resources.Text_Progress;
            }

            // An anchor value that no case above covers ends here with an exception rather than an
            // empty label.
            throw new ArgumentException();
        }

        public static string GetLinkType(GanttLinkType linkType)
        {
            switch (linkType)
            {
                case GanttLinkType.FinishToFinish:
                    return Properties.Resources.Text_LinkType_FinishToFinish;

                case GanttLinkType.FinishToStart:
                    return Properties.Resources.Text_LinkType_FinishToStart;

                case GanttLinkType.StartToStart:
                    return Properties.Resources.Text_LinkType_StartToStart;
            }
            // Any link type other than the three listed throws here instead of returning a label.
            throw new ArgumentException();
        }
    }
}
