using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velrotor.Data;
using Velrotor.Forms.Controls.Grids.Hierarchy;

namespace Velrotor.PM.Controls.Timeline
{
	/// <summary>
	/// A sheet (tree grid) beside a timeline, both bound to the same list. Row i of the sheet and
	/// row i of the timeline show the same item, so the two are kept aligned: the timeline takes
	/// the sheet's row heights, hidden (collapsed) rows and first displayed row, and the sheet's
	/// column header takes the height of the timescale header.
	/// </summary>
	public class GTimelineChart : Control
	{
		#region Fields

		private IContainer components;
		private TimelineSplitContainer splitContainer;
		private GTimeline timeline;
		private GDataTreeView sheet;
		private IHierarchicalList dataSource;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="GTimelineChart"/> class. The sheet and the
		/// timeline are made by CreateSheetInstance and CreateTimelineInstance.
		/// </summary>
		public GTimelineChart()
		{
			InitializeComponent();

			this.Size = new Size(300, 300);

			this.sheet = CreateSheetInstance();
			this.timeline = CreateTimelineInstance();

			// Without a border the sheet's header and rows start at the same y as the timeline's.
			this.sheet.BorderStyle = BorderStyle.None;
			this.sheet.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.sheet.Dock = DockStyle.Fill;
			this.timeline.Dock = DockStyle.Fill;

			this.splitContainer = new TimelineSplitContainer();
			this.splitContainer.Dock = DockStyle.Fill;
			this.splitContainer.Panel1.Controls.Add(this.sheet);
			this.splitContainer.Panel2.Controls.Add(this.timeline);
			this.Controls.Add(this.splitContainer);

			this.sheet.RowsAdded += new DataGridViewRowsAddedEventHandler(this.sheet_RowsAdded);
			this.sheet.RowsRemoved += new DataGridViewRowsRemovedEventHandler(this.sheet_RowsRemoved);
			this.sheet.RowHeightChanged += new DataGridViewRowEventHandler(this.sheet_RowHeightChanged);
			this.sheet.RowStateChanged += new DataGridViewRowStateChangedEventHandler(this.sheet_RowStateChanged);
			this.sheet.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.sheet_DataBindingComplete);
			this.sheet.Scroll += new ScrollEventHandler(this.sheet_Scroll);
			this.sheet.Paint += new PaintEventHandler(this.sheet_Paint);
			this.timeline.Rows.ItemAdded += new EventHandler<CollectionChangeEventArgs>(this.timelineRows_ItemAdded);
			this.timeline.Layout += new LayoutEventHandler(this.timeline_Layout);

			this.SyncHeaderHeight();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the timeline.
		/// </summary>
		[Browsable(false)]
		public GTimeline Timeline
		{
			get { return this.timeline; }
		}

		/// <summary>
		/// Gets the sheet.
		/// </summary>
		[Browsable(false)]
		public GDataTreeView Sheet
		{
			get { return this.sheet; }
		}

		/// <summary>
		/// Gets or sets the list shown by both the sheet and the timeline.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public IHierarchicalList DataSource
		{
			get { return this.dataSource; }
			set
			{
				this.dataSource = value;
				// The timeline's rows exist before the sheet binds, so the sheet's new rows find
				// their timeline rows to align.
				this.timeline.DataSource = value;
				this.sheet.DataSource = value;
				this.SyncRows();
			}
		}

		/// <summary>
		/// Gets the index of the last row whose item is not empty, or -1.
		/// </summary>
		[Browsable(false)]
		public int LastNonEmptyRowIndex
		{
			get { return this.sheet.LastNonEmptyRowIndex; }
		}

		/// <summary>
		/// Gets or sets the width of the sheet.
		/// </summary>
		public int SplitterDistance
		{
			get { return this.splitContainer.SplitterDistance; }
			set { this.splitContainer.SplitterDistance = value; }
		}

		#endregion

		#region Factories

		/// <summary>
		/// Creates the timeline; called from the constructor.
		/// </summary>
		protected virtual GTimeline CreateTimelineInstance()
		{
			return new GTimeline();
		}

		/// <summary>
		/// Creates the sheet; called from the constructor.
		/// </summary>
		protected virtual GDataTreeView CreateSheetInstance()
		{
			return new GDataTreeView();
		}

		#endregion

		#region Alignment

		/// <summary>
		/// Gives timeline row i the height and visibility of sheet row i, for the rows both have
		/// (the sheet may end in a row for new items).
		/// </summary>
		private void SyncRows()
		{
			int count = Math.Min(this.sheet.Rows.Count, this.timeline.Rows.Count);
			for (int i = 0; i < count; i++)
			{
				this.SyncRow(i);
			}
			this.SyncScroll();
		}

		private void SyncRow(int rowIndex)
		{
			if (rowIndex < 0 || rowIndex >= this.sheet.Rows.Count || rowIndex >= this.timeline.Rows.Count)
			{
				return;
			}
			DataGridViewRow sheetRow = this.sheet.Rows[rowIndex];
			TimelineRow timelineRow = this.timeline.Rows[rowIndex];
			timelineRow.Height = sheetRow.Height;
			timelineRow.Visible = sheetRow.Visible;
		}

		private void SyncScroll()
		{
			this.timeline.RowScrollOffset = Math.Max(this.sheet.FirstDisplayedScrollingRowIndex, 0);
		}

		private void SyncHeaderHeight()
		{
			int height = this.timeline.ShowHeader ? this.timeline.HeaderHeight : 0;
			if (height > 0 && this.sheet.ColumnHeadersHeight != height)
			{
				this.sheet.ColumnHeadersHeight = height;
			}
		}

		private void sheet_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
		{
			for (int i = e.RowIndex; i < e.RowIndex + e.RowCount; i++)
			{
				this.SyncRow(i);
			}
		}

		private void sheet_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
		{
			this.SyncRows();
		}

		private void sheet_RowHeightChanged(object sender, DataGridViewRowEventArgs e)
		{
			this.SyncRow(e.Row.Index);
		}

		/// <summary>
		/// Hiding a row is reported as a change of Visible, or of Displayed under Mono.
		/// </summary>
		private void sheet_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
		{
			this.SyncRow(e.Row.Index);
		}

		private void sheet_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
		{
			this.SyncRows();
		}

		private void sheet_Scroll(object sender, ScrollEventArgs e)
		{
			if (e.ScrollOrientation == ScrollOrientation.VerticalScroll)
			{
				this.SyncScroll();
			}
		}

		/// <summary>
		/// The sheet also scrolls without a Scroll event (keyboard, collapsed rows); every repaint
		/// after it brings the timeline to the same first row.
		/// </summary>
		private void sheet_Paint(object sender, PaintEventArgs e)
		{
			this.SyncScroll();
		}

		/// <summary>
		/// A row the timeline inserts after the sheet has added its own takes the sheet row's
		/// height and visibility.
		/// </summary>
		private void timelineRows_ItemAdded(object sender, CollectionChangeEventArgs e)
		{
			this.SyncRow(this.timeline.Rows.IndexOf((TimelineRow)e.Element));
		}

		private void timeline_Layout(object sender, LayoutEventArgs e)
		{
			this.SyncHeaderHeight();
		}

		#endregion

		#region Designer

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion
	}
}
