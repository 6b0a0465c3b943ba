/*
 * Extends the tree-view copy and paste support for a Gantt sheet so that copied task rows keep the
 * dependency links between them, and pasted tasks drop assignments to resources the target project
 * lacks. CopyRows runs the base copy, then records each link whose two ends were both copied as a
 * pair of row positions plus its link type. PasteRows runs the base paste and then rebuilds those
 * links from the stored positions. PasteRow filters each task's assignments before handing the row
 * to the base.
 */
using System;
using Velrotor.Forms.Controls.Grids;
using Velrotor.Forms.Controls.Grids.Hierarchy;
using Velrotor.PM.Model;

namespace Velrotor.PM.Controls.GanttChart
{
	public class GanttSheetSupport : GDataTreeViewSupport
	{
		#region Init

		public GanttSheetSupport()
		{
		}

		public GanttSheetSupport(System.ComponentModel.IContainer container)
			: base(container)
		{
		}

		#endregion

		#region Properties

		protected override string RowsFormatName
		{
			get
			{
				return "GGanttSheetRowsClip";
			}
		}

		public new GGanttSheet DataGridView
		{
			get
			{
				return base.DataGridView as GGanttSheet;
			}
			set
			{
				base.DataGridView = value;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// The clip made here is what CopyRows and PasteRows later cast to GanttSheetRowsClip.
		/// </summary>
		protected override DGVRowsClip CreateRowsClip(string name)
		{
			return new GanttSheetRowsClip(name);
		}

		protected override bool CopyRows(DGVRowsClip clip)
		{
			if (!base.CopyRows(clip))
			{
				return false;
			}
			GanttSheetRowsClip ganttSheetClip = clip as GanttSheetRowsClip;
			foreach (Task task in clip.Rows)
			{
				foreach (Link link in task.Predecessors)
				{
					// A link is kept only if its predecessor was copied too, and it is stored by
					// position, e.g. rows [A, B] with A before B gives LinkClip(0, 1, type).
					if (ganttSheetClip.Rows.Contains(link.Predecessor))
					{
						ganttSheetClip.Links.Add(new GanttSheetRowsClip.LinkClip(
							clip.Rows.IndexOf(link.Predecessor), clip.Rows.IndexOf(task), link.Type));
					}
				}
			}
			return true;
		}

		protected override void PasteRows(DGVRowsClip clip)
		{
			base.PasteRows(clip);
			GanttSheetRowsClip ganttSheetClip = clip as GanttSheetRowsClip;
			Task predecessor, successor;
			foreach (GanttSheetRowsClip.LinkClip lc in ganttSheetClip.Links)
			{
				// Positions recorded in CopyRows are resolved against clip.Rows, so each link
				// joins the rows at those same positions.
				predecessor = clip.Rows[lc.Predecessor] as Task;
				successor = clip.Rows[lc.Successor] as Task;
				successor.Predecessors.Add(new Link(lc.LinkType, predecessor));
			}
		}

		protected override void PasteRow(int index, object row)
		{
			Project project = DataGridView.Project;
			// With no project the row is not pasted at all, since the base call below is skipped.
			if (project == null)
			{
				return;
			}

			Task task = row as Task;
			// Walks backwards so RemoveAt does not shift the assignments still to be checked.
			for (int i = task.Assignments.Count - 1; i >= 0; i--)
			{
				if (project.Resources.GetById(task.Assignments[i].ResourceId) == null)	// if no resource of that id
				{
					task.Assignments.RemoveAt(i);
				}
			}
			base.PasteRow(index, row);
		}
		#endregion
	}
}
