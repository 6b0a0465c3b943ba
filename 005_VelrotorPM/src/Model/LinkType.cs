/*
 * Three task link kinds with fixed integer values 0, 1 and 2.
 */
namespace Velrotor.PM.Model
{
	public enum LinkType : int
	{
		FinishToStart = 0,
		FinishToFinish = 1,
		StartToStart = 2,
	}
}
