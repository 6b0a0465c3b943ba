/*
 * Holds the look of one end of a Gantt bar: a brush to fill it, a shape, and a pen to outline it.
 * A new instance has no brush, no pen and the None shape. Setters store a changed value and raise
 * no event, so any redraw is up to the caller.
 */
namespace Velrotor.PM.Controls.GanttChart
{
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;

    public class GanttBarEndStyle
    {
        private Brush fill;
        private GanttBarEndShape shape;
        private Pen frame;

        public GanttBarEndStyle()
        {
            this.fill = null;
            this.shape = GanttBarEndShape.None;
            this.frame = null;
        }

        public Brush Fill
        {
            get { return this.fill; }
            set
            {
                // Brush has no equality operator of its own, so this compares references, and a
                // different but identical brush still replaces the stored one.
                if (this.fill != value)
                {
                    this.fill = value;
                }
            }
        }

        public GanttBarEndShape Shape
        {
            get { return this.shape; }
            set
            {
                if (this.shape != value)
                {
                    this.shape = value;
                }
            }
        }

        public Pen Frame
        {
            get { return this.frame; }
            set
            {
                if (this.frame != value)
                {
                    this.frame = value;
                }
            }
        }
    }
}
