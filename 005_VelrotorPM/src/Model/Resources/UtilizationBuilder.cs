/*
 * Builds a step profile of assigned units over time from a list of assignments. GetUtilizationList
 * finds the earliest task start and the latest task finish, then widens that span to whole
 * calendar periods. It walks the span period by period, asking GetUnitsBetween for the total units
 * active in each one. Runs of periods with equal totals are merged into single Utilization
 * entries.
 */
using System;
using System.Collections.Generic;
using Velrotor.PM.Model.Time;

namespace Velrotor.PM.Model.Resources
{
    public class UtilizationBuilder
    {
        public UtilizationBuilder()
        {

        }

        /// <summary>
        /// Adds an assignment's units at most once per period, stopping at the first of its task's
        /// parts that overlaps. It counts only tasks with no child tasks, whose own span overlaps
        /// the period and whose calendar has working time in it. Overlap is strict, so a part
        /// ending exactly at start does not count.
        /// </summary>
        private decimal GetUnitsBetween(IList<Assignment> assignments, DateTime start, DateTime finish)
        {
            decimal units = 0;
            foreach (Assignment assignment in assignments)
            {
                Task task = assignment.Task;
                if (task.Calendar.IsWorkingTimeBetween(start, finish) && (task.Childs.Count <= 0)
                    && (task.Start < finish) && (task.Finish > start))
                {
                    foreach (TaskPart part in task.Parts)
                    {
                        if ((part.Start < finish) && (part.Finish > start))
                        {
                            units += assignment.Units;
                            break;
                        }
                    }
                }
            }

            return units;
        }

        public UtilizationList GetUtilizationList(Model.Time.ICalendar calendar, IList<Assignment> assignments, TimeUnit unit)
        {
            return GetUtilizationList(calendar, assignments, unit, 1);
        }

        public UtilizationList GetUtilizationList(Model.Time.ICalendar calendar, IList<Assignment> assignments, TimeUnit unit, int countFilter)
        {
            // DateTime.MinValue stands for "not set yet". With an empty list, both stay MinValue.
            DateTime start = DateTime.MinValue;
            DateTime finish = DateTime.MinValue;
            foreach (Assignment assignment in assignments)
            {
                if ((start == DateTime.MinValue) || (assignment.Task.Start < start))
                {
                    start = assignment.Task.Start;
                }

                if ((finish == DateTime.MinValue) || (assignment.Task.Finish > finish))
                {
                    finish = assignment.Task.Finish;
                }
            }

            start = calendar.GetStart(start, unit, countFilter);
            finish = calendar.AddTime(calendar.GetStart(finish, unit, countFilter), unit, countFilter);

            UtilizationList res = new UtilizationList();

            DateTime s = start;
            DateTime periodStart = s;
            DateTime nextStart;
            decimal newPeriodUnits = 0;
            decimal prevPeriodUnits = 0;

            // An entry is written only when the total changes, spanning from periodStart to the
            // period where the change happens. For totals 0,1,1,2,0 over P0..P4, the output is
            // [P1,P3) at 1 and [P3,P4) at 2. The leading zero run is dropped because res is still
            // empty. A zero run between non-zero runs would be kept once res has entries.
            for (; s <= finish; s = nextStart)
            {
                // Weeks are sampled one day at a time, so a change inside a week starts a new run
                // at that day boundary.
                if (unit == TimeUnit.Week)
                {
                    nextStart = s.AddDays(1);
                }
                else
                {
                    nextStart = calendar.AddTime(s, unit, countFilter);
                }

                newPeriodUnits = GetUnitsBetween(assignments, s, nextStart);

                if (newPeriodUnits != prevPeriodUnits)
                {
                    if ((prevPeriodUnits > 0) || (res.Count > 0))
                    {
                        res.Add(new Utilization(periodStart, s, prevPeriodUnits));
                    }

                    prevPeriodUnits = newPeriodUnits;
                    periodStart = s;
                }
            }

            // Closes the last open run. Here s is the first period start past finish. A trailing
            // zero run is never written.
            if (newPeriodUnits > 0)
            {
                res.Add(new Utilization(periodStart, s, newPeriodUnits));
            }

            return res;
        }
    }
}
