/*
 * Four units for amounts of work: hour, day, week and month.
 */
namespace Velrotor.PM.Model
{
	public enum WorkUnit
	{
		Hour, Day, Week, Month
	}
}
