using System;
using System.Drawing;

namespace Velrotor.PM.Controls.Timeline.Printing
{
	/// <summary>
	/// The page being printed and the graphics to print it on.
	/// </summary>
	public class TimelinePrintPageEventArgs : EventArgs
	{
		private Graphics graphics;
		private TimelinePrintPage page;

		public TimelinePrintPageEventArgs(Graphics graphics, TimelinePrintPage page)
		{
			this.graphics = graphics;
			this.page = page;
		}

		public Graphics Graphics
		{
			get { return this.graphics; }
		}

		public TimelinePrintPage Page
		{
			get { return this.page; }
		}
	}
}
