/*
 * A dictionary from integer keys to pens, with no added behavior.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Velrotor.PM.Controls.Timeline
{
	public class TimelineGridlines : Dictionary<int, Pen>
	{
		public TimelineGridlines()
		{
		}
	}
}
