/*
 * Calendar time units from minute to year, including quarter and half.
 */
using System;

namespace Velrotor.PM.Model
{
	public enum TimeUnit
	{
		Minute,
		Hour,
		Day,
		Week,
		Month,
		Quarter,
		Half,
		Year
	}
}
