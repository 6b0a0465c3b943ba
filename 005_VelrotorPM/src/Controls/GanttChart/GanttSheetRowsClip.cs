using System;
using System.Collections.Generic;
using Velrotor.Forms.Controls.Grids;
using Velrotor.PM.Model;

namespace Velrotor.PM.Controls.GanttChart
{
	/// <summary>
	/// Copied Gantt sheet rows together with the links between them. A link is kept as the
	/// positions of its two tasks among the copied rows, since the pasted tasks are new objects.
	/// </summary>
	[Serializable]
	public class GanttSheetRowsClip : DGVRowsClip
	{
		private List<LinkClip> links;

		public GanttSheetRowsClip(string name)
			: base(name)
		{
			this.links = new List<LinkClip>();
		}

		public List<LinkClip> Links
		{
			get { return this.links; }
		}

		/// <summary>
		/// A link between two copied rows, by their index in the clip's rows.
		/// </summary>
		[Serializable]
		public class LinkClip
		{
			private int predecessor;
			private int successor;
			private LinkType linkType;

			public LinkClip(int predecessor, int successor, LinkType linkType)
			{
				this.predecessor = predecessor;
				this.successor = successor;
				this.linkType = linkType;
			}

			public int Predecessor
			{
				get { return this.predecessor; }
			}

			public int Successor
			{
				get { return this.successor; }
			}

			public LinkType LinkType
			{
				get { return this.linkType; }
			}
		}
	}
}
