/*
 * Shows warning, complete and note icons in one info column of a DataGridView, one cell per Task
 * row. Setting DataGridView hooks that grid's DataSourceChanged event, and SetDataSource then
 * moves the ListChanged subscription to the new IBindingList and rebuilds the icons of every row.
 * After that, list events rebuild only the rows they affect. Rows are matched to list items by
 * index, and nothing is drawn until InfoColumn is set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Velrotor.PM.Controls;
using Velrotor.PM.Model;
using System.ComponentModel;

namespace Velrotor.ProjectManager.Forms.Controls
{
	internal class TaskInfoIcons 
	{

		/// <summary>
		/// These handlers are stored in fields so the same delegate instances can be removed again
		/// with -= when the grid or list changes.
		/// </summary>
		private ListChangedEventHandler listChanged;
		private IBindingList list;
		
		private EventHandler dataSourceChanged;

		private Bitmap imageSerious;
		private Bitmap imageComplete;
		private Bitmap imageNote;
		private InfoColumn infoColumn;
		
		private DataGridView dataGridView;
		
		
		public TaskInfoIcons() : base()
		{
			dataSourceChanged = new EventHandler(dataGridView_DataSourceChanged);
			listChanged = new ListChangedEventHandler(list_Changed);
			imageSerious = Velrotor.ProjectManager.Properties.Resources.Image_Warning;
			// Magenta pixels in each resource bitmap become transparent so the icons blend into
			// the cell.
			imageSerious.MakeTransparent(Color.Magenta);
			imageComplete = Velrotor.ProjectManager.Properties.Resources.Image_Complete;
			imageComplete.MakeTransparent(Color.Magenta);
			imageNote = Velrotor.ProjectManager.Properties.Resources.Image_Note;
			imageNote.MakeTransparent(Color.Magenta);
		}

		protected IBindingList List
		{
			get
			{
				return list;
			}
		}
		
		
		#region DataGridView

		public DataGridView DataGridView
		{
			get
			{
				return dataGridView;
			}
			set
			{
				if (dataGridView != value)
				{
					// The old grid is unhooked first, so it can no longer push its data source
					// into this instance.
					if (dataGridView != null)
					{
						dataGridView.DataSourceChanged -= dataSourceChanged;
					}
					dataGridView = value;
					if (dataGridView != null)
					{
						dataGridView.DataSourceChanged += dataSourceChanged;
						SetDataSource(dataGridView.DataSource);
					}
					else
					{
						SetDataSource(null);
					}
				}
			}
		}
		#endregion

		
		public InfoColumn InfoColumn
		{
			get
			{
				return infoColumn;
			}
			set
			{
				infoColumn = value;
			}
		}
	
		private void UpdateItemsIcons()
		{
			if (list != null)
			{
				for (int i = 0; i < list.Count; i++)
				{
					UpdateItemIcons(i);
				}
			}		
		}
		
		private void UpdateItemIcons(int index, Task task)
		{						
			// This assumes grid row index equals list index and that the info column holds
			// InfoCell cells. The old items are cleared so that repeated updates never duplicate
			// icons.
			InfoCell cell = dataGridView.Rows[index].Cells[infoColumn.Index] as InfoCell;			
			while (cell.Items.Count > 0) 
			{
				cell.Items.RemoveAt(0);
			}
			
			// Errors
			string serious = null;
			if (!task.IsMilestone)
			{
				if (task.Status == TaskStatus.Delayed)
				{
					serious = string.Format(Velrotor.ProjectManager.Properties.Resources.Text_TaskIsDelayed, task.Finish.ToShortDateString());
				}
				else if (task.Status == TaskStatus.BehindSchedule)
				{
					serious = Velrotor.ProjectManager.Properties.Resources.Text_TaskIsBehindSchedule;
				}
			}
			// Several problems are joined with blank lines into one text. For example, ActualWork
			// 12.7 and Work 10 report 2 hours over, because the int cast truncates.
			if (task.ActualWork.Value > task.Work.Value)
			{
				if (serious != null)
				{
					serious += "\n\n";
				}
				serious += string.Format(Velrotor.ProjectManager.Properties.Resources.Text_ActualWorkExceedsEstimate, (int)(task.ActualWork.Value - task.Work.Value));
			}
			if (task.Start < task.OwnerProject.Start)
			{
				if (serious != null)
				{
					serious += "\n\n";
				}
				serious += string.Format(Velrotor.ProjectManager.Properties.Resources.Text_TaskStartsBeforeProjectStart, task.OwnerProject.Start.ToShortDateString());
			}
			// One Warning icon carries every message found above.
			if (serious != null)
			{
				cell.Items.Add(new InfoIcon("Warning", serious, imageSerious));
			}
			
			// Complete
			if (task.Status == TaskStatus.Complete)
			{
				cell.Items.Add(new InfoIcon("Complete", Velrotor.ProjectManager.Properties.Resources.Text_TaskIsComplete, imageComplete));
			}

			// Note
			if (task.Notes != null && task.Notes.Trim() != string.Empty)
			{
				cell.Items.Add(new InfoIcon("Note", task.Notes, imageNote));
			}
		}

		private void UpdateItemIcons(int index)
		{
			if (list == null || infoColumn == null)
			{
				return;
			}

			Velrotor.PM.Model.Task item = GetTask(index);
			// Null or empty tasks keep whatever items their cell already holds.
			if (item == null || item.IsEmpty)
			{
				return;
			}

			UpdateItemIcons(index, item);
		}

		/// <summary>
		/// This maps a row index to its Task and can be overridden. Non-Task items become null and
		/// are skipped.
		/// </summary>
		protected virtual Task GetTask(int index)
		{
			return list[index] as Task;
		}
		
		private void dataGridView_DataSourceChanged(object sender, EventArgs e)
		{
			SetDataSource(dataGridView.DataSource);
		}
		
		private void SetDataSource(object dataSource)
		{
			if (list != null)
			{
				list.ListChanged -= listChanged;
			}
			// A data source that is not an IBindingList leaves list null, so no icons are produced
			// for it.
			list = dataSource as IBindingList;
			if(list != null)
			{
				list.ListChanged += listChanged;
				UpdateItemsIcons();
			}
		}

		private void list_Changed(object sender, ListChangedEventArgs e)
		{
			if (e.ListChangedType == ListChangedType.ItemAdded)
			{
				UpdateItemIcons(e.NewIndex);
			}
			else if (e.ListChangedType == ListChangedType.ItemChanged)
			{
				// Only changes to properties that feed the icons trigger a rebuild, and the index
				// must lie inside the list.
				if (e.NewIndex >= 0 && e.NewIndex < list.Count && e.PropertyDescriptor != null)
				{
					string name = e.PropertyDescriptor.Name;
					if (name == "Status" || name == "Notes" || name == "Start" || name == "Work" || name == "ActualWork" || name == "IsMilestone")
					{
						UpdateItemIcons(e.NewIndex);
					}
				}
			}
			// Do not handle ListChangedType.Deleted. The grid will not call its RowsAdded() method with a negative value for the row count, thus no InfoCell will exist for the deleted object anymore
			else if (e.ListChangedType == ListChangedType.Reset)
			{
				// A reset can reorder or replace every item, so all rows are rebuilt.
				UpdateItemsIcons();
			}
		}

	}
}
