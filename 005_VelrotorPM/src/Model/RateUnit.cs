/*
 * Rate basis with fixed values: per day is 0, per hour is 1.
 */
namespace Velrotor.PM.Model
{
	public enum RateUnit
	{
		PerDay = 0, 
		PerHour = 1
	}
}
