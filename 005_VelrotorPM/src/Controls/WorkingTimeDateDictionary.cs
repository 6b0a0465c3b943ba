/*
 * Sorted map from dates to their working-time type.
 */
using System;
using Velrotor.Collections;

namespace Velrotor.PM.Controls
{
	public class WorkingTimeDateDictionary : SortedDictionaryBase<DateTime, WorkingTimeType>
	{
		public WorkingTimeDateDictionary()
		{
		}
	}
}
