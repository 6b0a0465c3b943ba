/*
 * A typed collection of timeline columns, with a helper that builds a column from a caption, adds
 * it and returns it.
 */
namespace Velrotor.PM.Controls.Timeline
{
    using Velrotor.Collections;

    public class TimelineColumnCollection : CollectionBase<TimelineColumn>
    {
        public TimelineColumn Add(string caption)
        {
            var c = new TimelineColumn(caption);
            c.Caption = caption;
            Add(c);
            return c;
        }
    }
}
