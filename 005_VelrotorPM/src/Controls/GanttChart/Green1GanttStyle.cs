/*
 * Takes the default Gantt style and recolours it green. Task bars get a 50% hatch with a green
 * frame, split bars get vertical hatching, and the normal link style gets a darker green line and
 * arrow.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Velrotor.PM.Controls.GanttChart
{
    public class Green1GanttStyle : DefaultGanttStyle
    {
        public Green1GanttStyle()
        {
            Color color = Color.FromArgb(40, 180, 50);
            GanttBarStyle barStyle = this.Bars["Task"];
            barStyle.Middle.Fill = new HatchBrush(HatchStyle.Percent50, color, Color.White);
            barStyle.Middle.Frame = new Pen(color);
            barStyle = this.Bars["Split"];
            barStyle.Middle.Fill = new HatchBrush(HatchStyle.LightVertical, color, Color.White);

            Color linkColor = Color.FromArgb(30, 140, 40);
            GanttLinkStyle linkStyle = this.Links.GetStyle(GanttTaskCategory.Normal);
            linkStyle.Line = new Pen(linkColor);
            linkStyle.ArrowFill = new SolidBrush(linkColor);
        }
    }
}
