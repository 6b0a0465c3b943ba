/*
 * Converts between times on a Gantt timeline and task model times, snapping to a grid chosen by
 * the timeline's bottom timescale tier. GetModelStart and GetModelFinish round a clicked or
 * dragged timeline point through RoundTime to the nearest day, hour, five minutes, week or month.
 * GetTimelineStart and GetTimelineFinish move a model time out to a tier-cell or day boundary when
 * only non-working time lies between them. The working calendar lives in the Calendar property and
 * must be set before week rounding, the single-day finish case or either timeline conversion is
 * used, as those paths read it without a null check.
 */
using System;
using Velrotor.PM.Controls.Timeline;
using Velrotor.PM.Model;
using Velrotor.PM.Model.Time;

namespace Velrotor.PM.Controls.GanttChart
{
    public class TimelineSupport : ITimelineSupport
    {
        /// <summary>
        /// Source of the bottom tier, and of the timeline's own calendar, which aligns times to
        /// tier cells in the timeline conversions.
        /// </summary>
        GTimeline timeline;

        /// <summary>
        /// Working calendar used for week starts, daily working hours and working-time checks; it
        /// is null until Calendar is assigned, and the setter refuses to set it back to null once
        /// it holds a value.
        /// </summary>
        IWorkingCalendar calendar;
        /// <summary>
        /// Taken once from the timeline at construction; its Unit and Count are read on every call
        /// and decide the snapping.
        /// </summary>
        TimescaleTier bottomTier;

        public TimelineSupport(GTimeline timeline)
        {
            this.timeline = timeline;
            this.bottomTier = timeline.BottomTier;
        }

        /// <summary>
        /// Rounds to the nearest boundary of unit, with an exact half rounding down: the time is
        /// floored to the start of its unit, and the elapsed part decides whether to keep that
        /// start or step one unit on. Quarter, Half, Year and any other unit throw
        /// ArgumentException.
        /// </summary>
        protected virtual DateTime RoundTime(DateTime time, TimeUnit unit)
        {
            DateTime rounded;
            switch (unit)
            {
                case TimeUnit.Day:
                    // At 14:00 the elapsed fraction is 0.583, so the result is next midnight;
                    // exactly 12:00 stays on the same day.
                    rounded = time.Date;
                    double dayRate = (time - rounded).TotalDays;
                    if (dayRate <= 0.5)
                    {
                        return rounded;
                    }
                    else
                    {
                        return rounded.AddDays(1);
                    }
                case TimeUnit.Hour:
                    rounded = new DateTime(time.Year, time.Month, time.Day, time.Hour, 0, 0);
                    double hourRate = (time - rounded).TotalHours;
                    if (hourRate <= 0.5)
                    {
                        return rounded;
                    }
                    else
                    {
                        return rounded.AddHours(1);
                    }
                case TimeUnit.Minute:
                    // Minutes snap to a five-minute grid: 10:07 floors to 10:05 with 2 minutes
                    // elapsed and stays, while 10:08 has 3 minutes, over 2.5, and becomes 10:10.
                    // Seconds count toward the elapsed time but are dropped from the floor.
                    rounded = new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute / 5 * 5, 0);
                    double minuteRate = (time - rounded).TotalMinutes;
                    if (minuteRate <= 2.5)
                    {
                        return rounded;
                    }
                    else
                    {
                        return rounded.AddMinutes(5);
                    }
                case TimeUnit.Week:
                    // Week starts come from the working calendar, so this case needs Calendar set;
                    // past three and a half days the next week start is taken.
                    rounded = calendar.GetStart(time, TimeUnit.Week);
                    double weekRate = (time - rounded).TotalDays;
                    if (weekRate <= 3.5)
                    {
                        return rounded;
                    }
                    else
                    {
                        return rounded.AddDays(7);
                    }
                case TimeUnit.Month:
                    rounded = new DateTime(time.Year, time.Month, 1);
                    // Elapsed days, time of day included, divided by the month's length: on 16
                    // February of a 28-day year, 15 / 28 = 0.54, so the result is 1 March.
                    double monthRate = (time - rounded).TotalDays / DateTime.DaysInMonth(time.Year, time.Month);
                    if (monthRate <= 0.5)
                    {
                        return rounded;
                    }
                    else
                    {
                        return rounded.AddMonths(1);
                    }
                default:
                    throw new ArgumentException();
            }
        }

        #region ITimelineSupport 成员

        /// <summary>
        /// 获取或时间轴工作日程表
        /// </summary>
        public IWorkingCalendar Calendar
        {
            get { return this.calendar; }
            set
            {
                if (this.calendar != value)
                {
                    if (value == null)
                        throw new ArgumentException();
                    this.calendar = value;
                }
            }
        }

        /// <summary>
        /// 获取时间轴上的时间点对应的模型开始时间
        /// </summary>
        /// <param name="timelineDate"></param>
        /// <returns></returns>
        public virtual DateTime GetModelStart(DateTime timelineDate)
        {
            // The model grid is finer than the tier: Day and Week tiers snap to days, a Month tier
            // to weeks, and Quarter, Half and Year tiers to months; any other unit throws
            // ArgumentException.
            switch (this.bottomTier.Unit)
            {
                case TimeUnit.Day:
                case TimeUnit.Week:
                    return RoundTime(timelineDate, TimeUnit.Day);
                case TimeUnit.Hour:
                    return RoundTime(timelineDate, TimeUnit.Hour);
                case TimeUnit.Minute:
                    return RoundTime(timelineDate, TimeUnit.Minute);
                case TimeUnit.Month:
                    return RoundTime(timelineDate, TimeUnit.Week);
                case TimeUnit.Quarter:
                case TimeUnit.Half:
                case TimeUnit.Year:
                    return RoundTime(timelineDate, TimeUnit.Month);
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// 获取时间轴上的时间点对应的模型结束时间
        /// </summary>
        /// <param name="timelineDate"></param>
        /// <returns></returns>
        public virtual DateTime GetModelFinish(DateTime timelineDate)
        {
            // Only a Day tier with a count of one gets a half-day finish; a Day tier with a larger
            // count rounds to whole days, and every other tier uses the same rounding as
            // GetModelStart.
            if (this.bottomTier.Unit == TimeUnit.Day)
            {
                if (bottomTier.Count > 1)
                {
                    return RoundTime(timelineDate, TimeUnit.Day);
                }
                else
                {
                    // Fraction of the day elapsed: above 0.7 (about 16:48) the finish is next
                    // midnight, at or below 0.3 (about 07:12) it is this midnight, and in between
                    // it is the middle of that day's working hours.
                    double r = timelineDate.TimeOfDay.TotalDays;
                    if (r > 0.7)
                    {
                        return timelineDate.Date.AddDays(1);
                    }
                    else if (r > 0.3)
                    {
                        WorkingTime wt;
                        wt = calendar.GetWorkingTime(timelineDate.Date);
                        // Half of the day's working hours is added through the WorkingTime to a
                        // zero offset, giving a time of day that is then added to midnight.
                        TimeSpan time = wt.AddHours(new TimeSpan(), wt.TotalHours / 2);
                        return timelineDate.Date.Add(time);
                    }
                    else
                    {
                        return timelineDate.Date;
                    }
                }
            }
            else
            {
                return GetModelStart(timelineDate);
            }
        }

        /// <summary>
        /// 获取模型时间点对应的时间轴时间
        /// </summary>
        /// <param name="modelDate"></param>
        /// <returns></returns>
        public virtual DateTime GetTimelineStart(DateTime modelDate)
        {
            // For fine tiers the candidate boundary is the start of the bottom-tier cell, with its
            // count, that holds modelDate; for coarser tiers it is midnight. The boundary is
            // returned only when the calendar reports no working time between it and modelDate, so
            // a start sitting in leading non-working time is drawn from the cell start.
            if (this.bottomTier.Unit == TimeUnit.Day ||
                this.bottomTier.Unit == TimeUnit.Hour ||
                this.bottomTier.Unit == TimeUnit.Minute)
            {
                DateTime d = timeline.Calendar.GetStart(modelDate, bottomTier.Unit, bottomTier.Count);
                if (!calendar.IsWorkingTimeBetween(d, modelDate))
                {
                    return d;
                }
                return modelDate;
            }
            else
            {
                DateTime c = modelDate.Date;
                if (!calendar.IsWorkingTimeBetween(c, modelDate))
                {
                    return c;
                }
                return modelDate;
            }
        }

        /// <summary>
        /// 获取模型时间点对应的时间轴时间
        /// </summary>
        /// <param name="modelDate"></param>
        /// <returns></returns>
        public virtual DateTime GetTimelineFinish(DateTime modelDate)
        {
            if (this.bottomTier.Unit == TimeUnit.Day ||
                this.bottomTier.Unit == TimeUnit.Hour ||
                this.bottomTier.Unit == TimeUnit.Minute)
            {
                DateTime start = timeline.Calendar.GetStart(modelDate, bottomTier.Unit, bottomTier.Count);
                if (!calendar.IsWorkingTimeBetween(start, modelDate))
                {
                    return start;
                }

                // When modelDate is already the cell start the end is not advanced; otherwise it
                // is the start plus one tier cell from the timeline's calendar. A finish followed
                // only by non-working time up to that end is drawn at the end.
                DateTime end = modelDate == start ? start :
                    timeline.Calendar.AddTime(start, bottomTier.Unit, bottomTier.Count);
                if (!calendar.IsWorkingTimeBetween(modelDate, end))
                {
                    return end;
                }
                return modelDate;
            }
            else
            {
                DateTime start = modelDate.Date;
                if (!calendar.IsWorkingTimeBetween(start, modelDate))
                {
                    return start;
                }

                // Same rule as above, with a one-day cell running from this midnight to the next.
                DateTime end = modelDate == start ? start : start.AddDays(1.0);
                if (!calendar.IsWorkingTimeBetween(modelDate, end))
                {
                    return end;
                }
                return modelDate;
            }
        }


        /// <summary>
        /// 返回默认的长度表示单位。
        /// </summary>
        /// <returns></returns>
        public LengthUnit GetDefaultLengthUnit()
        {
            // Minute and Hour tiers measure lengths in their own unit, Quarter, Half and Year
            // tiers in months, and Day, Week, Month and any other tier in days.
            switch (this.bottomTier.Unit)
            {
                case TimeUnit.Minute:
                    return LengthUnit.Minute;
                case TimeUnit.Hour:
                    return LengthUnit.Hour;
                case TimeUnit.Quarter:
                case TimeUnit.Half:
                case TimeUnit.Year:
                    return LengthUnit.Month;
                default:
                    return LengthUnit.Day;
            }
        }

        #endregion
    }
}
