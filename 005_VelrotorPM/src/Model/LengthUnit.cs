/*
 * Length units from minute to year, each with an Absolute counterpart.
 */
namespace Velrotor.PM.Model
{
	public enum LengthUnit
	{
		Minute,
		Hour,
		Day,
		Week,
		Month,
		Year,
		AbsoluteMinute,
		AbsoluteHour,
		AbsoluteDay,
		AbsoluteWeek,
		AbsoluteMonth,
		AbsoluteYear
	}
}
