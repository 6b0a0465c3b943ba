/*
 * Provides a read-only, unsortable grid column whose InfoCell cells report info icons. When a cell
 * reports an icon as focused, the column places an overlay control over that icon's rectangle in
 * the grid, gives it the icon's tooltip text and keeps the event args. Clicks on the overlay
 * re-raise InfoIconClick or InfoIconDoubleClick with those stored args. Leaving the overlay clears
 * the args and shrinks it to zero size.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Velrotor.PM.Controls
{
	public class InfoColumn : DataGridViewTextBoxColumn
	{

		private ToolTip infoTooltip;
		private Control infoTooltipControl;
		private InfoCellEventArgs infoArgs;

		public event InfoCellEventHandler InfoIconClick;

		public event InfoCellEventHandler InfoIconDoubleClick;

		public InfoColumn()
		{
			Width = 50;
			ReadOnly = true;
			SortMode = DataGridViewColumnSortMode.NotSortable;
			HeaderCell = new InfoHeaderCell();
			infoTooltip = new ToolTip();
			infoTooltip.IsBalloon = false;
			infoTooltip.InitialDelay = 500;
			infoTooltip.ReshowDelay = 500;
			infoTooltip.Active = true;
			infoTooltipControl = new InfoTooltipControl();
			infoTooltipControl.MouseClick += infoTooltipControl_MouseClick;
			infoTooltipControl.MouseDoubleClick += infoTooltipControl_MouseDoubleClick;
			infoTooltipControl.MouseLeave += infoTooltipControl_MouseLeave;
			CellTemplate = new InfoCell();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				infoTooltip.Dispose();
			}
			base.Dispose(disposing);
		}

		internal void RaiseInfoIconClick(InfoCellEventArgs e)
		{
			if (InfoIconClick != null)
			{
				InfoIconClick(this, e);
			}
		}

		internal void RaiseInfoIconDoubleClick(InfoCellEventArgs e)
		{
			if (InfoIconDoubleClick != null)
			{
				InfoIconDoubleClick(this, e);
			}
		}

		/// <summary>
		/// The overlay is added to the grid's controls only on the first call, and later calls just
		/// move and resize it. The column must already be attached to a DataGridView here.
		/// </summary>
		internal void RaiseInfoIconFocused(InfoCellEventArgs e)
		{
			infoArgs = e;
			if (!DataGridView.Controls.Contains(infoTooltipControl))
			{
				DataGridView.Controls.Add(infoTooltipControl);
			}
			infoTooltipControl.Location = e.ItemRectangle.Location;
			infoTooltipControl.Size = e.ItemRectangle.Size;
			infoTooltip.SetToolTip(infoTooltipControl, e.Item.TooltipText);
		}

		void infoTooltipControl_MouseClick(object sender, MouseEventArgs e)
		{
			if (infoArgs != null)
			{
				RaiseInfoIconClick(infoArgs);
			}
		}

		void infoTooltipControl_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (infoArgs != null)
			{
				RaiseInfoIconDoubleClick(infoArgs);
			}
		}

		void infoTooltipControl_MouseLeave(object sender, EventArgs e)
		{
			infoArgs = null;
			// A zero size leaves nothing to hover or click until the next focus call places the
			// overlay again.
			infoTooltipControl.Size = new Size();
		}
	}
}
