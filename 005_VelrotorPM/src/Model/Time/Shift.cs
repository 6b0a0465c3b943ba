/*
 * Represents a working period within one day as a start and an end time of day. It keeps the
 * length in hours up to date and raises Changed when either end is set to a new value. The
 * TimeSpan constructor checks the order and range of its inputs. TotalHours is clamped at zero, so
 * an end earlier than the start gives a zero-length shift.
 */
namespace Velrotor.PM.Model.Time
{
    using System;

    [Serializable]
    public class Shift
    {
        private TimeSpan timeFrom;
        private TimeSpan timeTo;
        private double totalHours;

        public event EventHandler Changed;

        public Shift(TimeSpan timeFrom, TimeSpan timeTo)
        {
            if (timeFrom > timeTo)
            {
                throw new ArgumentException();
            }
            // Times up to exactly one day are accepted, so 24:00 can end a shift.
            if (timeFrom.TotalDays > 1 || timeTo.TotalDays > 1)
            {
                throw new ArgumentException();
            }
            this.timeFrom = timeFrom;
            this.timeTo = timeTo;

            this.UpdateTotalHours();
        }

        public Shift(double hourFrom, double hourTo)
        {
            // Hours are added to today's midnight and only the time of day is kept, so they wrap:
            // 8.5 gives 08:30, 24 gives 00:00 and 25 gives 01:00.
            this.timeFrom = DateTime.Now.Date.AddHours(hourFrom).TimeOfDay;
            this.timeTo = DateTime.Now.Date.AddHours(hourTo).TimeOfDay;

            this.UpdateTotalHours();
        }

        public TimeSpan TimeFrom
        {
            get { return this.timeFrom; }
            set
            {
                if (this.timeFrom != value)
                {
                    this.timeFrom = value;
                    this.UpdateTotalHours();

                    // Raised after TotalHours is updated, so handlers see the new length.
                    this.OnChanged(new EventArgs());
                }
            }
        }

        public TimeSpan TimeTo
        {
            get { return this.timeTo; }
            set
            {
                if (this.timeTo != value)
                {
                    this.timeTo = value;
                    this.UpdateTotalHours();

                    this.OnChanged(new EventArgs());
                }
            }
        }

        public double HourFrom
        {
            get { return this.timeFrom.TotalHours; }
        }

        public double HourTo
        {
            get { return this.timeTo.TotalHours; }
        }

        public double TotalHours
        {
            get { return this.totalHours; }
        }

        private void UpdateTotalHours()
        {
            // Example: 08:00 to 16:30 gives 16.5 - 8 = 8.5 hours.
            this.totalHours = this.timeTo.TotalHours - this.timeFrom.TotalHours;
            if (this.totalHours < 0)
            {
                this.totalHours = 0;
            }
        }

        private void OnChanged(EventArgs e)
        {
            if (this.Changed != null)
            {
                this.Changed(this, e);
            }
        }
    }
}
