using System;
using System.Collections;

namespace Velrotor.Forms.Controls.Grids
{
	/// <summary>
	/// Rows copied from a grid: the bound items in copy order, under a clipboard format name. The
	/// clip is serialized with its items, so a pasted clip holds new objects.
	/// </summary>
	[Serializable]
	public class DGVRowsClip
	{
		#region Fields

		private string name;
		private ArrayList rows;

		#endregion

		#region Constructors

		public DGVRowsClip(string name)
		{
			this.name = name;
			this.rows = new ArrayList();
		}

		#endregion

		#region Properties

		/// <summary>
		/// The clipboard format name of the clip.
		/// </summary>
		public string Name
		{
			get { return name; }
		}

		public ArrayList Rows
		{
			get { return rows; }
		}

		#endregion
	}
}
