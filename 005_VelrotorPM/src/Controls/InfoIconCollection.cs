using Velrotor.Collections;

namespace Velrotor.PM.Controls
{
	/// <summary>
	/// The icons of an info cell, in display order; the cell repaints on ItemAdded and ItemRemoved.
	/// </summary>
	public class InfoIconCollection : CollectionBase<InfoIcon>
	{
	}
}
