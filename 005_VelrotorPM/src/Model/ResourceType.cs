/*
 * Splits resources into two kinds: human and material.
 */
namespace Velrotor.PM.Model
{
	public enum ResourceType
	{
		Human,
		Material
	}
}
