/*
 * WorkingTime values sorted and keyed by date, with no behavior beyond the serializable base.
 */
using System;
using Velrotor.Collections;

namespace Velrotor.PM.Model.Time
{
	[Serializable]
	public class WorkingDayCollection : SortedDictionaryBase<DateTime, WorkingTime>
	{
		public WorkingDayCollection() : base() {}
	}
}
