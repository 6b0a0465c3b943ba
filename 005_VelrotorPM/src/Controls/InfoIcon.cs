using System.Drawing;

namespace Velrotor.PM.Controls
{
	/// <summary>
	/// An icon shown in an info cell, with the text of its tooltip.
	/// </summary>
	public class InfoIcon
	{
		private string name;
		private string tooltipText;
		private Image image;

		public InfoIcon(string name, string tooltipText, Image image)
		{
			this.name = name;
			this.tooltipText = tooltipText;
			this.image = image;
		}

		public string Name
		{
			get { return this.name; }
		}

		public string TooltipText
		{
			get { return this.tooltipText; }
		}

		public Image Image
		{
			get { return this.image; }
		}
	}
}
