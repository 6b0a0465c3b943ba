/*
 * A units value over the interval from start to finish, fixed at construction. The resource usage
 * renderer draws its chart from lists of these.
 */
using System;

namespace Velrotor.PM.Model.Resources
{
	public class Utilization
	{
		private DateTime start;
		private DateTime finish;
		private decimal units;

		public Utilization(DateTime start, DateTime finish, decimal units)
		{
			this.start = start;
			this.finish = finish;
			this.units = units;
		}

		public DateTime Finish
		{
			get { return this.finish; }
		}

		public DateTime Start
		{
			get { return this.start; }
		}

		public decimal Units
		{
			get { return this.units; }
		}
	}
}
