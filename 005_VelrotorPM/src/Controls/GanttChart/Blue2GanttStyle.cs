using System.Drawing;
using System.Drawing.Drawing2D;

namespace Velrotor.PM.Controls.GanttChart
{
    public class Blue2GanttStyle : DefaultGanttStyle
    {
        public Blue2GanttStyle()
        {
            // Task bars are hatched 50% blue on white with a blue frame; split gaps get a
            // vertical hatch in the same blue.
            Color color = Color.FromArgb(50, 90, 200);
            GanttBarStyle barStyle = this.Bars["Task"];
            barStyle.Middle.Fill = new HatchBrush(HatchStyle.Percent50, color, Color.White);
            barStyle.Middle.Frame = new Pen(color);
            barStyle = this.Bars["Split"];
            barStyle.Middle.Fill = new HatchBrush(HatchStyle.LightVertical, color, Color.White);

            // Links for normal tasks use a darker blue than the bars.
            Color linkColor = Color.FromArgb(30, 50, 140);
            GanttLinkStyle linkStyle = this.Links.GetStyle(GanttTaskCategory.Normal);
            linkStyle.Line = new Pen(linkColor);
            linkStyle.ArrowFill = new SolidBrush(linkColor);
        }
    }
}
