using Velrotor.Collections;

namespace Velrotor.PM.Controls.Timeline.Printing
{
	/// <summary>
	/// The pages of a timeline print document, in print order.
	/// </summary>
	public class TimelinePrintPageCollection : CollectionBase<TimelinePrintPage>
	{
	}
}
