using System;
using System.Drawing;

namespace Velrotor.PM.Controls
{
	/// <summary>
	/// An icon of an info cell, with the cell's position and the icon's bounds in grid
	/// coordinates.
	/// </summary>
	public class InfoCellEventArgs : EventArgs
	{
		private int columnIndex;
		private int rowIndex;
		private InfoIcon item;
		private Rectangle itemRectangle;

		public InfoCellEventArgs(int columnIndex, int rowIndex, InfoIcon item, Rectangle itemRectangle)
		{
			this.columnIndex = columnIndex;
			this.rowIndex = rowIndex;
			this.item = item;
			this.itemRectangle = itemRectangle;
		}

		public int ColumnIndex
		{
			get { return this.columnIndex; }
		}

		public int RowIndex
		{
			get { return this.rowIndex; }
		}

		public InfoIcon Item
		{
			get { return this.item; }
		}

		public Rectangle ItemRectangle
		{
			get { return this.itemRectangle; }
		}
	}
}
