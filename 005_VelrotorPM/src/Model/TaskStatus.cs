/*
 * Four task states: Scheduled, BehindSchedule, Delayed and Complete.
 */
namespace Velrotor.PM.Model
{
	public enum TaskStatus
	{
		Scheduled,
		BehindSchedule,
		Delayed,
		Complete
	}
}
