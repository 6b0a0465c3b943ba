/*
 * A serializable, typed collection of shifts with no members of its own.
 */
namespace Velrotor.PM.Model.Time
{
    using System;
    using Velrotor.Collections;

    [Serializable]
    public class ShiftCollection : CollectionBase<Shift>
    {
    }
}
