/*
 * A sorted map from each day of the week to its working-time type.
 */
using System;

namespace Velrotor.PM.Controls
{
    using Velrotor.Collections;
    using Velrotor.PM.Model.Time;

    public class WorkingTimeDayOfWeekDictionary : SortedDictionaryBase<DayOfWeek,WorkingTimeType>
    {
    }
}
