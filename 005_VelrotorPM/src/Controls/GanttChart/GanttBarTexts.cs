/*
 * Holds five optional label strings for a Gantt bar, one for each position: above, below, left,
 * right and inside. Each setter stores a value only when it differs from the current one, and
 * raises no notification. Code reading a text sees a new value only the next time it reads the
 * property.
 */
namespace Velrotor.PM.Controls.GanttChart
{
    public class GanttBarTexts
    {
        private string top;
        private string bottom;
        private string left;
        private string right;
        private string inner;

        public string Bottom 
        { 
            get { return bottom; } 
            set {
                // The equality check only skips a redundant assignment. Nothing else happens on
                // set, so storing the same string again has no visible effect.
                if (bottom != value)
                {
                    bottom = value;
                }
            } 
        }

        public string Top
        {
            get { return top; }
            set
            {
                if (top != value)
                {
                    top = value;
                }
            }
        }

        public string Left
        {
            get { return left; }
            set
            {
                if (left != value)
                {
                    left = value;
                }
            }
        }

        public string Right
        {
            get { return right; }
            set
            {
                if (right != value)
                {
                    right = value;
                }
            }
        }

        public string Inner
        {
            get { return inner; }
            set
            {
                if (inner != value)
                {
                    inner = value;
                }
            }
        }
    }
}
