#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using Velrotor;
using Velrotor.Forms;
using Velrotor.Forms.Controls.Grids;
using Velrotor.Globalization;
using Velrotor.PM.Controls.Timeline;
using Velrotor.PM.Properties;

#endregion

namespace Velrotor.PM.Controls.GanttChart
{
	/// <summary>
	/// Represents a Windows Timeline control for gantt charts.
	/// </summary>
	public class GGanttTimelineBase: GTimeline
	{
		#region Private members
		
		private IContainer components = null;
		
		// settings...
		bool allowReverseLinks;
		IFormatProvider barTextFormatter;
		
		// graphics...
		GanttTimelineMath math; // calculates visual coordinates based on chart properties
		GanttStyle ganttStyle;

		// interaction...
		GanttTaskDrag drag; // holds current drag mode
		GanttTaskDragEventArgs dragArgs;
		/// <summary>
		/// Pixel offset between the pointer and the grabbed handle at mouse down.
		/// </summary>
		int dragDelta;
		Point dragOrigin;
		DateTime dragOriginDate;
		/// <summary>
		/// True while the inverted drag frame is on screen.
		/// </summary>
		bool isDragInverted;
		Timer dragTimer;
		GanttTaskDragTooltip dragTooltip;
		/// <summary>
		/// Last focus result, kept so focus changes are raised only when something differs.
		/// </summary>
		GanttTaskDragEventArgs focusArgs;
		
		// rendering...
		GanttTimelineRenderer renderer; // renderer used to draw the control
		/// <summary>
		/// Set when the header area needs repainting.
		/// </summary>
		bool needsRenderHeader;
		
		// tooltips...
		ToolTip tooltip;

		// misc flags...
		bool isDragging;
		bool linkTooltipOn;
		MouseEventArgs lastMouse;
		bool readOnly;
		bool showTooltips;
		bool taskTooltipOn;
		
		// handlers...
		private ListChangedEventHandler listChanged;
		
		#endregion
		
		#region Protected members
		
		/// <summary>
		/// Disposes the control and the children.
		/// </summary>
		/// <param name="disposing">True if called manually, false if called by .NET.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null ) {
				components.Dispose();
			}
			// The list outlives the chart, so the handler leaves it; the timer and the tooltips
			// are the chart's own.
			if ( disposing ) {
				if ( DataSource != null ) {
					DataSource.ListChanged -= this.listChanged;
				}
				this.dragTimer.Dispose();
				this.tooltip.Dispose();
				if ( this.dragTooltip != null ) {
					this.dragTooltip.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Forms Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
		
		#region Events

		/// <summary>
		/// Occurs when a task bar is about to be added (cancelable).
		/// </summary>
		public event GanttTaskDragEventHandler TaskAdding;

		/// <summary>
		/// Occurs when a task bar has been added.
		/// </summary>
		public event GanttTaskEventHandler TaskAdded;
		
		/// <summary>
		/// Occurs when a task bar is about to be moved (cancelable).
		/// </summary>
		public event GanttTaskDragEventHandler TaskMoving;

		/// <summary>
		/// Occurs when a task bar has been moved.
		/// </summary>
		public event GanttTaskEventHandler TaskMoved;

		/// <summary>
		/// Occurs when a task bar is about to be resized (cancelable).
		/// </summary>
		public event GanttTaskDragEventHandler TaskResizing;

		/// <summary>
		/// Occurs when a task bar has been resized.
		/// </summary>
		public event GanttTaskEventHandler TaskResized;

		/// <summary>
		/// Occurs when a resized task bar is about to be merged (cancelable).
		/// </summary>
		/// <remarks>
		/// Before a task bar can be merged with others, it gets resized and then one
		/// of the new parts is merged with the bars that match the start or finish dates.
		/// This way one task bar may be used to merge several other bars, resulting
		/// in just one task part.
		/// </remarks>
		public event GanttTaskMergeEventHandler TaskMerging;

		/// <summary>
		/// Occurs when a resized task bar has been merged.
		/// </summary>
		public event GanttTaskEventHandler TaskMerged;
		
		/// <summary>
		/// Occurs when a task bar's progress is about to be changed (cancelable).
		/// </summary>
		public event GanttTaskDragEventHandler TaskProgressChanging;

		/// <summary>
		/// Occurs when a task bar's deadline is about to be changed (cancelable).
		/// </summary>
		public event GanttTaskDragEventHandler TaskDeadlineChanging;
		
		/// <summary>
		/// Occurs when the user hovers the mouse or clicks on a task bar.
		/// </summary>
		public event GanttTaskMouseEventHandler TaskClick;

		/// <summary>
		/// Occurs when a link is about to be added between two tasks (cancelable).
		/// </summary>
		public event GanttLinkCancelEventHandler LinkAdding;

		/// <summary>
		/// Occurs when a task link has been added.
		/// </summary>
		public event GanttLinkEventHandler LinkAdded;

		/// <summary>
		/// Occurs when the user clicks over a task link.
		/// </summary>
		public event GanttLinkMouseEventHandler LinkClick;
		
		#endregion
		
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="GGanttTimelineBase"/> class.
		/// </summary>
		public GGanttTimelineBase()
		{
			InitializeComponent();
			
			this.listChanged = new ListChangedEventHandler( DataSource_ListChanged );
			
			this.allowReverseLinks = true;
			this.barTextFormatter = new GanttBarTextFormatterBase();
			
			this.dragTimer = new Timer();
			this.dragTimer.Tick += new EventHandler( dragTimer_Tick );
			this.dragTimer.Enabled = false;
			// 100 ms between auto-scroll steps while dragging outside the control.
			this.dragTimer.Interval = 100;
			
			this.math = new GanttTimelineMath( this );
			// The same math object is handed to the base timeline, so both work from one set of
			// coordinates.
			this.TimelineMath = math;

			this.ganttStyle = new SystemGanttStyle();
			this.tooltip = new ToolTip();
			this.tooltip.InitialDelay = 600;
			this.tooltip.ReshowDelay = 600;
			// The tooltip stays inactive until a task or link tooltip is shown.
			this.tooltip.Active = false;
			this.tooltip.IsBalloon = false;
			// Ensures the first paint draws the header.
			this.needsRenderHeader = true;
			
			this.showTooltips = true;
			
			this.Renderer = new DefaultGanttTimelineRenderer();
			this.ganttStyle = new DefaultGanttStyle();
		}
		
		#endregion
		
		#region Public properties
		
		/// <summary>
		/// Gets or sets the data source (which must be an <see cref="ITaskShapeList"/> object).
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public override IBindingList DataSource
		{
			get { return base.DataSource; }
			set
			{
				// Only an ITaskShapeList or null is accepted, and anything else throws
				// ArgumentException.
				if ( value != null && !(value is ITaskShapeList) ) {
					throw new ArgumentException();
				}
				// The handler moves from the old list to the new one, so only the current list
				// triggers repaints. The cached listChanged delegate is what lets the removal
				// match the earlier subscription.
				if ( DataSource != null ) {
					DataSource.ListChanged -= this.listChanged;
				}
				base.DataSource = value;
				if ( DataSource != null ) {
					DataSource.ListChanged += this.listChanged;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether chart users can create links
		/// between tasks that go from a successor backwards to a predecessor.
		/// </summary>
		/// <remarks>
		/// Having a link going from a successor backwards to a predecessor can
		/// involve performance hits in applications like Microsoft Project.
		/// However Microsoft Project does support it in most circumstances.
		/// </remarks>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool AllowReverseLinks
		{
			get { return this.allowReverseLinks; }
			set { this.allowReverseLinks = value; }
		}

		/// <summary>
		/// Gets or sets the text formatter used to render the task bar captions.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public IFormatProvider BarTextFormatter
		{
			get { return this.barTextFormatter; }
			set
			{
				if ( value != this.barTextFormatter )
				{
					this.barTextFormatter = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the gantt style used to render the bar area.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public GanttStyle GanttStyle
		{
			get { return this.ganttStyle; }
			set
			{
				if ( this.ganttStyle != value ) {
					this.ganttStyle = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the gantt chart can be modified.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool ReadOnly
		{
			get { return this.readOnly; }
			set { this.readOnly = value; }
		}
		
		/// <summary>
		/// Gets or sets the renderer used to draw the control.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public GanttTimelineRenderer Renderer
		{
			get { return this.renderer; }
			set
			{
				this.renderer = value;
				// The renderer gets its back-reference to this control before the next paint.
				this.renderer.Timeline = this;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether tooltips are enabled for the chart.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public bool ShowTooltips
		{
			get { return this.showTooltips; }
			set
			{
				if ( value != this.showTooltips ) {
					this.showTooltips = value;
				}
			}
		}
		
		#endregion
		
		#region Misc
		
		/// <summary>
		/// With no Graphics it draws straight onto the window handle, for use outside paint events.
		/// </summary>
		private void DrawInvertedFrame( Graphics g, Rectangle rect )
		{
			if ( g == null ) {
				RectangleDraw.DrawInvertedFrame(Handle, rect, this.ganttStyle.InvertedFrameWidth, InvertedBrushes.Solid);
			}
			else {
				RectangleDraw.DrawInvertedFrame(g, rect, this.ganttStyle.InvertedFrameWidth, InvertedBrushes.Solid);
			}
		}

		/// <summary>
		/// Merges neighbouring parts of a task that touch, one pair at a time, each after a
		/// cancelable TaskMerging. Returns true when at least one merge was done.
		/// </summary>
		private bool TryMergeTasks( ITaskShape task )
		{
			for ( int i = 0; i < task.Parts.Count - 1; i++ ) {
				ITaskShapePart part = task.Parts[i];
				ITaskShapePart mergePart = task.Parts[i + 1];
				// Parts touch only when one finishes exactly when the next starts. A gap of any
				// length keeps them apart.
				if ( part.Finish == mergePart.Start ) {
					GanttTaskMergeEventArgs a = new GanttTaskMergeEventArgs( task.Index, task, part, mergePart );
					OnTaskMerging( a );
					if ( !a.Cancel ) {
						// The later part is removed and the earlier one is resized to a.NewFinish,
						// so a TaskMerging handler can decide the merged finish.
						task.Parts.Remove( mergePart );
						part.Resize( a.NewFinish );
						OnTaskMerged( new GanttTaskEventArgs( task ) );
						// Removing a part shifts the indexes, so the scan starts over from the
						// first part. A pair cancelled earlier is offered to TaskMerging again in
						// the rescan. A cancelled pair is skipped and the loop goes on with the
						// next one.
						TryMergeTasks( task );
						return true;
					}
				}
			}
			return false;
		}
		
		#endregion

		#region Interaction logic

		// all the logic pertaining interactions with the chart control (moving mouse,
		// clicking, etc.) is found in this region.
		
		private void StartDrag()
		{
			// Runs on left mouse down and only records what would be dragged. Nothing changes
			// until the pointer moves, which sets isDragging, and the button is released.
			int rowIndex;
			ITaskShape task;
			ITaskShapePart taskPart;
			
			// decide what we're about to do with this mouse down...
			this.drag = GetTaskDragAt( this.lastMouse.Location, out rowIndex, out task, out taskPart, out this.dragDelta );

			if ( this.drag != GanttTaskDrag.None ) {
				// remember the start point...
				this.dragOrigin = this.lastMouse.Location;
				// The grid date under the pointer is the reference for all later deltas.
				this.dragOriginDate = this.math.GetDateFromGrid( this.math.GetGridXFromClient( this.dragOrigin.X ) );

				this.dragArgs = new GanttTaskDragEventArgs( this.drag, rowIndex, task, taskPart );
				
				// initialize default settings...
				if ( this.drag == GanttTaskDrag.Deadline ) {
					// GetTaskDragAt only offers deadline drags on tasks with a deadline, so Value
					// is present here.
					this.dragArgs.NewDeadline = task.Deadline.Value;
				}
				// A new bar starts as zero-length at the origin date.
				if ( this.drag == GanttTaskDrag.Add ) {
					this.dragArgs.NewStart = this.dragOriginDate;
					this.dragArgs.NewFinish = this.dragOriginDate;
				}
				
				// remember it's not dragging yet (just mouse down so far)
				this.isDragging = false;

				// draw the feedback rectangle...
				OnTaskDragStart( this.dragArgs );
			}
		}
		
		private void UpdateDrag()
		{
			// Every drag is computed from the date under the pointer minus dragOriginDate, not
			// from the previous move, so the result depends only on the current pointer position.
			DateTime itemDate = this.math.GetDateFromGrid( this.math.GetGridXFromClient( this.lastMouse.X ) );
			TimeSpan delta = itemDate - this.dragOriginDate;
			DateTime minStart, maxFinish;
			
			// Row positions are relative to the scroll offset. The inclusive bounds decide when a
			// move leaves the row.
			int rowY = this.math.GetClientYFromGrid( this.dragArgs.RowIndex - RowScrollOffset );
			int rowBottom = rowY + this.math.GetRowHeight( this.dragArgs.RowIndex );
			bool insideRow = this.lastMouse.Y >= rowY && this.lastMouse.Y <= rowBottom;

			switch ( this.drag ) {
				// The range is ordered so that dragging left of the origin works too, then clamped
				// to the free range around the origin date. Example: origin on the 10th and
				// pointer on the 7th gives 7th to 10th. If a part of this row finishes on the 8th,
				// the start becomes the 8th.
				case GanttTaskDrag.Add:
					// adding a task to the grid area...
					DateTime minDate = itemDate < this.dragOriginDate ? itemDate : this.dragOriginDate;
					DateTime maxDate = itemDate < this.dragOriginDate ? this.dragOriginDate : itemDate;
					GetTaskDragDateBounds( this.dragArgs.Task, this.dragOriginDate, out minStart, out maxFinish );
					if ( minDate < minStart ) {
						minDate = minStart;
					}
					if ( maxDate > maxFinish ) {
						maxDate = maxFinish;
					}
					this.dragArgs.NewStart = minDate;
					this.dragArgs.NewFinish = maxDate;
					break;
				case GanttTaskDrag.Move:
					// moving a task to another location, or forming a link if the
					// user moved outside the current row...
					if ( !insideRow ) {
						// make it draw a link...
						this.dragArgs = new GanttTaskDragEventArgs( GanttTaskDrag.Link, this.dragArgs.RowIndex, this.dragArgs.Task, null );
						// Leaving the row turns a move into a link drag for the rest of this drag,
						// and the new args carry no part. The tooltip is hidden and shown again
						// because the drag tooltip is only positioned when it is created.
						this.drag = GanttTaskDrag.Link;
						OnDragTooltipHide( new EventArgs() );
						ShowDragTooltip();
					}
					else {
						// move task...
						if ( this.dragArgs.Task.IsNormal ) {
							// delta is shortened so the part stays between its neighbours.
							// Example: part 5th–8th, next part starting on the 10th, delta of 4
							// days. The finish would be the 12th, so delta becomes 2 and the part
							// lands on 7th–10th.
							GetTaskDragDateBounds( this.dragArgs.Task, this.dragArgs.TaskPart, out minStart, out maxFinish );
							if ( this.dragArgs.TaskPart.Start + delta < minStart ) {
								delta = minStart - this.dragArgs.TaskPart.Start;
							}
							if ( this.dragArgs.TaskPart.Finish + delta > maxFinish ) {
								delta = maxFinish - this.dragArgs.TaskPart.Finish;
							}
						}
						// TaskPart is null when the whole task is dragged, because GetTaskDragAt
						// gives no part for tasks that are not normal. The task's own dates are
						// shifted instead.
						if ( this.dragArgs.TaskPart == null ) {
							this.dragArgs.NewStart = this.dragArgs.Task.Start.Add( delta );
							this.dragArgs.NewFinish = this.dragArgs.Task.Finish.Add( delta );
						}
						else {
							this.dragArgs.NewStart = this.dragArgs.TaskPart.Start.Add( delta );
							this.dragArgs.NewFinish = this.dragArgs.TaskPart.Finish.Add( delta );
						}
					}
					break;
				case GanttTaskDrag.Resize:
					// resize task end...
					if ( this.dragArgs.Task.IsNormal ) {
						// A resize only moves the finish, so only the upper bound applies.
						GetTaskDragDateBounds( this.dragArgs.Task, this.dragArgs.TaskPart, out minStart, out maxFinish );
						if ( this.dragArgs.TaskPart.Finish + delta > maxFinish ) {
							delta = maxFinish - this.dragArgs.TaskPart.Finish;
						}
					}
					DateTime newStart = this.dragArgs.TaskPart == null ? this.dragArgs.Task.Start : this.dragArgs.TaskPart.Start;
					DateTime newFinish = this.dragArgs.TaskPart == null ? this.dragArgs.Task.Finish.Add( delta ) : this.dragArgs.TaskPart.Finish.Add( delta );
					// A finish before the start is ignored and NewFinish keeps its last accepted
					// value, so the bar never turns inside out.
					if ( newFinish < newStart ) {
						break;
					}
					this.dragArgs.NewFinish = newFinish;
					break;
				// The deadline moves by the date delta from its original value, which keeps the
				// grab offset instead of snapping to the pointer's date.
				case GanttTaskDrag.Deadline:
					// resize task deadline...
					this.dragArgs.NewDeadline = this.dragArgs.Task.Deadline.Value.Add( delta );
					break;
				case GanttTaskDrag.Progress:
					// resize task progress...
					this.dragArgs.NewProgress = this.math.GetProgressFromX( this.lastMouse.X - this.dragDelta, this.dragArgs.Task );
					// Clamping to 0..1 first means dragging past either end of the bar never gives
					// negative or over-100 percent progress.
					this.dragArgs.NewProgress = Math.Min( Math.Max( this.dragArgs.NewProgress, 0M ), 1M );
					// Progress snaps to 5 percent steps after clamping. Example: 0.437 / 0.05 =
					// 8.74, which rounds to 9 and gives 0.45. Decimal Math.Round rounds halves to
					// even, so 0.125 gives 2.5, rounds to 2 and becomes 0.10, not 0.15.
					this.dragArgs.NewProgress = Math.Round( this.dragArgs.NewProgress / 0.05M ) * 0.05M;
					break;
				case GanttTaskDrag.Link:
					// link from a task to another task...
					ITaskShape newSuccessor = GetFocusedTaskAt( this.lastMouse.Location );
					if ( newSuccessor == this.dragArgs.Task ) {
						newSuccessor = null; // can't link a task to itself
					}
					// With reverse links off, a successor on an earlier row than the dragged task
					// is rejected. A null successor means no link is made on mouse up.
					if ( newSuccessor != null && newSuccessor.Index < this.dragArgs.RowIndex && !this.allowReverseLinks ) {
						// exists at a previous index and the user can't create a reverse link,
						// so don't allow the drag operation...
						newSuccessor = null;
					}
					if ( newSuccessor != this.dragArgs.NewSuccessor ) {
						this.dragArgs.NewSuccessor = newSuccessor;
					}
					break;
			}
		}

		/// <summary>
		/// Applies the drag on mouse up. Each kind raises its cancelable event with dragArgs first
		/// and changes the data only when not cancelled. The state is reset afterwards either way.
		/// </summary>
		private void EndDrag()
		{
			ITaskShape task = this.dragArgs.Task;
			ITaskShapePart taskPart = this.dragArgs.TaskPart;

			switch ( this.drag ) {
				case GanttTaskDrag.Move:
					OnTaskMoving( this.dragArgs );
					if ( !this.dragArgs.Cancel ) {
						if ( taskPart == null ) {
							task.Move( this.dragArgs.NewStart );
						}
						else {
							taskPart.Move( this.dragArgs.NewStart );
						}
						OnTaskMoved( new GanttTaskEventArgs( task ) );
						// Merging runs after TaskMoved, so TaskMoved handlers see the parts before
						// any merge. The resize and add branches follow the same order.
						TryMergeTasks( task );
					}
					break;
				case GanttTaskDrag.Resize:
					OnTaskResizing( this.dragArgs );
					if ( !this.dragArgs.Cancel ) {
						if ( taskPart == null ) {
							task.Resize( this.dragArgs.NewFinish );
						}
						else {
							taskPart.Resize( this.dragArgs.NewFinish );
						}
						OnTaskResized( new GanttTaskEventArgs( task ) );
						TryMergeTasks( task );
					}
					break;
				case GanttTaskDrag.Deadline:
					OnTaskDeadlineChanging( this.dragArgs );
					if ( !this.dragArgs.Cancel ) {
						this.dragArgs.Task.Deadline = this.dragArgs.NewDeadline;
					}
					break;
				case GanttTaskDrag.Progress:
					OnTaskProgressChanging( this.dragArgs );
					if ( !this.dragArgs.Cancel ) {
						this.dragArgs.Task.Progress = this.dragArgs.NewProgress;
					}
					break;
				case GanttTaskDrag.Add:
					OnTaskAdding( this.dragArgs );
					if ( !this.dragArgs.Cancel ) {
						// add the new task to the collection (used by the data-bound methods)...
						task = this.dragArgs.Task;
						// The new part comes from the data source, which is why DataSource must be
						// an ITaskShapeList. It gets its start and finish before being added to
						// the task.
						taskPart = (DataSource as ITaskShapeList).CreateTaskPart();
						taskPart.Move( this.dragArgs.NewStart );
						taskPart.Resize( this.dragArgs.NewFinish );
						task.Parts.Add( taskPart );
						OnTaskAdded( new GanttTaskEventArgs( task ) );
						TryMergeTasks( task );
					}
					break;
				case GanttTaskDrag.Link:
					// A null successor means the button was not released over a valid task, and
					// nothing is added.
					if ( this.dragArgs.NewSuccessor != null ) {
						bool exists = false;
						foreach ( ILinkShape link in this.dragArgs.Task.Successors ) {
							if ( link.Successor == this.dragArgs.NewSuccessor ) {
								exists = true;
								break;
							}
						}
						// A link to the same successor is never created twice.
						if ( !exists ) {
							// The link is created before LinkAdding so handlers can inspect it. It
							// is attached to the successor's predecessors only when not cancelled.
							ILinkShape linkShape = (DataSource as ITaskShapeList).CreateLink( this.dragArgs.Task );
							GanttLinkCancelEventArgs a = new GanttLinkCancelEventArgs( linkShape );
							OnLinkAdding( a );
							if ( !a.Cancel ) {
								this.dragArgs.NewSuccessor.Predecessors.Add( linkShape );
								OnLinkAdded( new GanttLinkEventArgs( linkShape ) );
							}
						}
					}
					break;
			}
			// OnDragTooltipHide disposes the tooltip, and OnTaskDragEnd restores the default
			// cursor.
			this.isDragging = false;
			this.isDragInverted = false;
			this.dragArgs = null;
			this.drag = GanttTaskDrag.None;
			OnDragTooltipHide( new EventArgs() ); // hide it
			OnTaskDragEnd( new EventArgs() ); // hide menu, etc.
		}

		/// <summary>
		/// Drops the drag without raising any changing event, and repaints to remove the frame.
		/// Does nothing when no drag is active.
		/// </summary>
		private void CancelDrag()
		{
			if ( this.drag != GanttTaskDrag.None ) {
				this.isDragging = false;
				this.isDragInverted = false;
				this.dragArgs = null;
				this.drag = GanttTaskDrag.None;
				OnDragTooltipHide( new EventArgs() ); // hide it
				OnTaskDragEnd( new EventArgs() ); // hide menu, etc.
				Invalidate(); // erase graphics
			}
		}

		private void ShowDragTooltip()
		{
			GanttTaskDragTooltipEventArgs a = new GanttTaskDragTooltipEventArgs( this.dragArgs.Drag, this.dragArgs.RowIndex, this.dragArgs.Task, this.dragArgs.TaskPart );
			a.NewDeadline = this.dragArgs.NewDeadline;
			a.NewFinish = this.dragArgs.NewFinish;
			a.NewProgress = this.dragArgs.NewProgress;
			a.NewStart = this.dragArgs.NewStart;
			a.NewSuccessor = this.dragArgs.NewSuccessor;
            // Prepare fills the title and rows before the tooltip is shown.
            OnDragTooltipPrepare( a );
			OnDragTooltipShow( a );
		}

		private void ShowTaskTooltip( ITaskShape task, ITaskShapePart taskPart, GanttBarStyle barStyle )
		{
			GanttTaskTooltipEventArgs a = new GanttTaskTooltipEventArgs( task, taskPart, task.Start, task.Finish, barStyle );
			DateTime start = a.Task.Start;
			DateTime finish = a.Task.Finish;
			if ( a.TaskPart != null ) {
				start = a.TaskPart.Start;
				finish = a.TaskPart.Finish;
			}
			else if ( a.Task.IsNormal && (a.BarStyle.ShowForTasks & GanttTaskCategory.Split) == GanttTaskCategory.Split ) {
				// an actual piece of a split task hasn't been detected yet,
				// so find one by checking for the left-over pieces of the task...
				DateTime itemDate = this.math.GetDateFromGrid( this.math.GetGridXFromClient( this.lastMouse.X ) );
				// find the part that's after where the user clicked...
				foreach ( ITaskShapePart part in a.Task.Parts ) {
					// For a split style with no part, the tooltip covers the gap after the
					// pointer. The first part starting at or after the pointer date that has a
					// previous part gives the gap's start and finish.
					if ( part.Start >= itemDate && part.Previous != null ) {
						// task was found, break this loop...
						start = part.Previous.Finish;
						finish = part.Start;
						break;
					}
				}
			}
			a.Start = start;
			a.Finish = finish;
			
			// A prepare handler can cancel. taskTooltipOn is set only when the tooltip is actually
			// shown.
			OnTaskTooltipPrepare( a );
			if ( !a.Cancel ) {
				OnTaskTooltipShow( a );
				this.taskTooltipOn = true;
			}
		}
		
		private void ShowLinkTooltip( ILinkShape link )
		{
			GanttLinkTooltipEventArgs a = new GanttLinkTooltipEventArgs( link );			
			OnLinkTooltipPrepare( a );
			if ( !a.Cancel ) {
				OnLinkTooltipShow( a );
				this.linkTooltipOn = true;
			}
		}
		
		private void UpdateTaskFocus()
		{
			int rowIndex;
			ITaskShape task;
			ITaskShapePart taskPart;
			int delta;
			GanttTaskDrag drag = GetTaskDragAt( this.lastMouse.Location, out rowIndex, out task, out taskPart, out delta );
			
			// Blank cells report Add, but they should not change focus or the cursor, so Add is
			// treated as None.
			if ( drag == GanttTaskDrag.Add ) {
				drag = GanttTaskDrag.None;
			}

			if ( task == null ) {
				task = GetFocusedTaskAt( this.lastMouse.Location );
			}

			// OnTaskFocusChange runs only when the task or drag kind under the pointer changes,
			// not on every move.
			if ( (this.focusArgs == null && task != null) || (this.focusArgs != null && (this.focusArgs.Task != task || this.focusArgs.Drag != drag)) ) {
				this.focusArgs = new GanttTaskDragEventArgs( drag, rowIndex, task, taskPart );
				OnTaskFocusChange( this.focusArgs );
			}
		}
		
		/// <summary>
		/// Computes the feedback frame for the current drag from dragArgs and lastMouse. When no
		/// drag is active it throws InvalidOperationException. A null style gives an empty
		/// rectangle.
		/// </summary>
		private Rectangle GetTaskDragRectangle( out GanttBarStyle style )
		{
			int x1, x2;
			int y = this.math.GetBarY( this.dragArgs.RowIndex );
            style = this.dragArgs.Task != null ? this.GanttStyle.Bars.GetStyle(this.dragArgs.Task.Category) : this.GanttStyle.Bars.GetStyle(GanttTaskCategory.Normal);
            switch (this.drag)
            {
				case GanttTaskDrag.Link:
                    return this.math.GetBarBounds(this.dragArgs.Task, style);
				case GanttTaskDrag.Move:
				    x1 = this.math.GetClientXFromDate( this.dragArgs.NewStart );
				    x2 = this.math.GetClientXFromDate( this.dragArgs.NewFinish );
				    break;
				case GanttTaskDrag.Resize:
				    x1 = this.math.GetClientXFromDate( this.dragArgs.TaskPart == null ? this.dragArgs.Task.Start : this.dragArgs.TaskPart.Start );
				    x2 = this.math.GetClientXFromDate( this.dragArgs.NewFinish );
				    break;
				// The deadline frame is zero-width at the new deadline and uses the
				// deadline-to-deadline style.
				case GanttTaskDrag.Deadline:
					x1 = this.math.GetClientXFromDate( this.dragArgs.NewDeadline );
					x2 = x1;
					style = this.GanttStyle.Bars.GetStyle( this.dragArgs.Task.Category, GanttBarAnchor.Deadline, GanttBarAnchor.Deadline );
				    break;
				case GanttTaskDrag.Progress:
					x1 = this.math.GetBarX( this.dragArgs.Task, GanttBarAnchor.Start );
					// The progress frame runs from the bar start to the pointer less the grab
					// offset, matching the value UpdateDrag computes.
					x2 = this.lastMouse.X - this.dragDelta;
					style = this.GanttStyle.Bars.GetStyle( this.dragArgs.Task.Category, GanttBarAnchor.Start, GanttBarAnchor.Progress );
				    break;
				case GanttTaskDrag.Add:
				    x1 = this.math.GetClientXFromDate( this.dragArgs.NewStart );
				    x2 = this.math.GetClientXFromDate( this.dragArgs.NewFinish );
				    break;
				default:
					throw new InvalidOperationException();
			}
		
			if ( style == null ) {
				return new Rectangle();
			}
			
			if ( style.Middle.Shape != GanttBarMiddleShape.None ) {
				RectangleF dragRect = GanttBarDraw.MeasureBarMiddleRect( style.Middle.Shape, x2 - x1, this.ganttStyle.BarHeight );
				dragRect.Offset( x1, y );
				return new Rectangle( (int)dragRect.X, (int)dragRect.Y, (int)dragRect.Width, (int)dragRect.Height );
			}
			else {
				return new Rectangle( x1, y, x2 - x1, this.ganttStyle.BarHeight );
			}
		}
		
		#endregion
		
		#region Logic
		
		// this region represents methods that search for certain stuff at a certain
		// point (graphical coords) and return it to the calling method
		
		/// <summary>
		/// Gets the link at a specific client position (screen coordinates).
		/// </summary>
		/// <param name="p">Client position.</param>
		/// <returns>
		/// The <see cref="ILinkShape"/> object hovering over the client position,
		/// or null if not found.
		/// </returns>
		protected virtual ILinkShape GetFocusedLinkAt(Point p)
		{
			if(DataSource == null) { return null; }

			// we don't want to stay looping through all of the data source's items
			// if they are off-screen...
			int maxRow = this.math.GetGridYFromClient( ClientRectangle.Bottom ) + RowScrollOffset + 1;
			// maxRow is the last visible row plus one, used to end the scan early.
			int row1Index, row2Index;
			Rectangle rect1, rect2;
			PointF[] pts;
			PointF pt1, pt2, swap;
			RectangleF rectLink;
			
			foreach ( ITaskShape task in DataSource ) {
				// if task has no start date, don't process it...
				if ( task.Start == DateTime.MinValue ) {
					// Tasks without a start date are empty rows and have no bars to link from.
					continue;
				}
				
				foreach ( ILinkShape link in task.Successors ) {
					row1Index = link.Predecessor.Index;
					row2Index = link.Successor.Index;
					// The whole search stops at the first link whose predecessor is past maxRow.
					// This relies on DataSource listing tasks in row order.
					if ( row1Index > maxRow ) {
						return null;
					}

					// if one of the rows isn't visible, don't go further...
					if ( !Rows[row1Index].Visible || !Rows[row2Index].Visible ) {
						continue;
					}

					// get coordinates for both...
					rect1 = this.math.GetBarBounds( link.Predecessor, this.GanttStyle.Bars.GetStyle( link.Predecessor.Category ) );
					rect2 = this.math.GetBarBounds( link.Successor, this.GanttStyle.Bars.GetStyle( link.Successor.Category ) );
					pts = GanttLinkDraw.GetLinkPath( rect1, rect2, link.Type, this.ganttStyle.LinkArrowSize, false );

					// for each line...
					for ( int i = 0; i < pts.Length - 1; i++ ) {
						pt1 = pts[i];
						pt2 = pts[i + 1];
						
						// normalize X...
						if ( pt1.X > pt2.X || pt1.Y > pt2.Y ) {
							// Endpoints are swapped so the box below gets a non-negative width and
							// height for a segment running left or up.
							swap = pt2;
							pt2 = pt1;
							pt1 = swap;
						}
						
						rectLink = new RectangleF( pt1.X, pt1.Y, pt2.X - pt1.X, pt2.Y - pt1.Y );
						// Each segment's box is widened by 4 pixels on every side as hit
						// tolerance. Example: a segment from (10,20) to (50,20) gives the box
						// (6,16,48,8).
						rectLink.Inflate( 4, 4 );
						if ( rectLink.Contains( p ) ) {
							return link;
						}
					}
				}
			}
			return null;
		}
	
		/// <summary>
		/// Gets the task by its client position on the chart area.
		/// </summary>
		/// <param name="p">Graphical position on the chart area.</param>
		private ITaskShape GetFocusedTaskAt( Point p )
		{
			RectangleF rect;
			GanttBarStyle barStyle;
			ITaskShapePart taskPart;
			return GetFocusedTaskAt( p, out rect, out barStyle, out taskPart );
		}

		/// <summary>
		/// Gets the task by its client position on the chart area.
		/// </summary>
		/// <param name="p">Graphical position on the chart area.</param>
		/// <param name="barRect">The screen coordinates of the bar under the point
		/// (for producing a tooltip).</param>
		/// <param name="barStyle">The style used for rendering the bar under the point
		/// (for producing a tooltip).</param>
		/// <param name="taskPart">The task part (null if not split task).</param>
		protected virtual ITaskShape GetFocusedTaskAt( Point p, out RectangleF barRect, out GanttBarStyle barStyle, out ITaskShapePart taskPart )
		{
			barRect = new Rectangle();
			barStyle = null;
			taskPart = null;

			if ( DataSource == null ) {
				return null;
			}
			
			// grid offset is row offset + undefined rows offset...
			int rowIndex = this.math.GetGridYFromClient( p.Y ) + RowScrollOffset;
			if ( rowIndex < 0 || rowIndex >= Rows.Count ) {
				return null;
			}

			ITaskShape task = DataSource[rowIndex] as ITaskShape;
			
			// return null if collection doesn't have an item at this position...
			if ( task.Start == DateTime.MinValue ) { // detect empty items
				return null;
			}

			// get the colors to use for highlighting the task...
			int c = this.ganttStyle.Bars.Count;
			// Styles are tested from the last to the first, and the first style whose bar contains
			// the point decides the result.
			while ( c > 0 ) {
				c--;
				GanttBarStyle bs = this.ganttStyle.Bars[c];
				// A style matches when all its ShowForTasks flags are in the task's category. For
				// normal tasks any style flagged Split matches too.
				bool isCategory = (bs.ShowForTasks & task.Category) == bs.ShowForTasks;
				// if it's a split task, display a middle bar...
				bool isSplit = false;
				if ( task.IsNormal ) {
					isSplit = (bs.ShowForTasks & GanttTaskCategory.Split) != 0;
					isCategory |= isSplit;
				}
				if ( isCategory ) {
					// bar without deadline...
					if ( (bs.AnchorFrom == GanttBarAnchor.Deadline || bs.AnchorTo == GanttBarAnchor.Deadline) && task.Deadline == null ) {
						// Styles anchored to a deadline have no bar on tasks without one.
						continue;
					}
					int x1 = this.math.GetBarX( task, bs.AnchorFrom );
					int x2 = this.math.GetBarX( task, bs.AnchorTo );
					int y  = this.math.GetBarY( task.Index );
					// having each segment of the split task takes priority...
					if ( bs.Middle.Shape != GanttBarMiddleShape.None && task.IsNormal && task.Parts.Count > 1 ) {
						// middle bar without ends...
						foreach ( ITaskShapePart part in task.Parts ) {
							// for a split task, get the area in between the parts...
							int minx, maxx;
							// Split styles hit-test the gaps between parts and return no part.
							// Other middle styles hit-test each part and return that part.
							if ( isSplit ) {
								if ( part.Next == null ) {
									break; // it's the last part
								}
								minx = this.math.GetClientXFromDate( part.Finish );
								maxx = this.math.GetClientXFromDate( part.Next.Start );
							}
							else {
								minx = this.math.GetClientXFromDate( part.Start );
								maxx = this.math.GetClientXFromDate( part.Finish );
							}
							// Each span is clipped to the style's anchors, x1 to x2.
							minx = minx < x1 ? x1 : minx;
							maxx = maxx > x2 ? x2 : maxx;
							barRect = GanttBarDraw.MeasureBarMiddleRect( bs.Middle.Shape, maxx - minx, this.ganttStyle.BarHeight );
							barRect.Offset( minx, y );
							if ( barRect.Contains( p ) ) {
								barStyle = bs;
								if ( !isSplit ) {
									taskPart = part;
								}
								return task;
							}
						}
					}
					else if ( !isSplit ) {
						// don't process split tasks in this section...
						// calculate bounds...
						barRect = GanttBarDraw.MeasureBarMiddleRect( bs.Middle.Shape, x2 - x1, this.ganttStyle.BarHeight );
						// For single-bar styles the middle rectangle is joined with the end
						// shapes, so hovering an end shape counts as hovering the bar.
						barRect.Offset( x1, y );
						if ( bs.Start.Shape != GanttBarEndShape.None ) {
							RectangleF rectEnd = GanttBarDraw.MeasureBarEndRect( bs.Start.Shape, this.ganttStyle.BarHeight );
							rectEnd.Offset( x1, y );
							barRect = RectangleF.Union( barRect, rectEnd );
						}
						if ( bs.End.Shape != GanttBarEndShape.None ) {
							RectangleF rectEnd = GanttBarDraw.MeasureBarEndRect( bs.End.Shape, this.ganttStyle.BarHeight );
							rectEnd.Offset( x2, y );
							barRect = RectangleF.Union( barRect, rectEnd );
						}
						if ( barRect.Contains( p ) ) {
							barStyle = bs;
							return task;
						}
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Gets the type of drag being performed at a specific row and point.
		/// </summary>
		protected GanttTaskDrag GetTaskDragAt( Point p, out int rowIndex, out ITaskShape task, out ITaskShapePart taskPart, out int delta )
		{
			task = null;
			taskPart = null;
			delta = 0;
			rowIndex = 0;

			if ( DataSource == null ) {
				return GanttTaskDrag.None;
			}
			
			// grid offset is row offset + undefined rows offset...
			rowIndex = this.math.GetGridYFromClient( p.Y ) + RowScrollOffset;
			if ( rowIndex < 0 || rowIndex >= Rows.Count ) {
				return GanttTaskDrag.None;
			}
			// Rows beyond RowCount hold no data item to drag.
			if ( rowIndex >= RowCount ) {
				return GanttTaskDrag.None;
			}
			task = DataSource[rowIndex] as ITaskShape;
			// return null if collection doesn't have an item at this position...
			if ( task.Start == DateTime.MinValue ) { // detect empty items
				// A row whose item has no start date is empty, and dragging there adds its first
				// bar.
				return GanttTaskDrag.Add;
			}
			taskPart = null;

			// get the colors to use for highlighting the task...
			GanttBarStyle barStyle = this.GanttStyle.Bars.GetStyle( task.Category );
			if ( barStyle == null ) {
				return GanttTaskDrag.None;
			}
			
			// calculate boundaries...
			int barRight = this.math.GetBarX( task, barStyle.AnchorTo );
			// Handles are tested in a fixed order: progress, resize, deadline, move, add, link.
			// Where hit areas overlap, the earlier one wins.
			int y  = this.math.GetBarY( task.Index );

			// see if they're positioned right on top of the progress drag handle...
			if ( (task.AllowedDrag & GanttTaskDrag.Progress) == GanttTaskDrag.Progress ) {
				int x = this.math.GetXFromProgress( task );
				// The handle is a zero-size rectangle at the bar's vertical centre, inflated by 3
				// into a 6 by 6 pixel target. Example: x = 100 covers 97 through 102 horizontally.
				Rectangle rectHandle = new Rectangle( x, y + this.ganttStyle.BarHeight / 2, 0, 0 );
				rectHandle.Inflate( 3, 3 );
				if ( rectHandle.Contains( p ) ) {
					// delta is the pointer's offset from the handle, kept so the handle does not
					// jump to the pointer when dragging starts.
					delta = p.X - x;
					return GanttTaskDrag.Progress;
				}
			}
			
			if ( (task.AllowedDrag & GanttTaskDrag.Resize) == GanttTaskDrag.Resize ) {
				if ( task.IsNormal ) {
					// see if the handle resides somewhere on a split task...
					foreach ( ITaskShapePart part in task.Parts ) {
						// For normal tasks each part's finish has its own resize handle, 6 pixels
						// wide and as tall as the bar. The matching part is returned so only that
						// part is resized. Example: with BarHeight 12 the target spans y to y+12.
						int x = this.math.GetClientXFromDate( part.Finish );
						Rectangle rectHandle = new Rectangle( x, y + this.ganttStyle.BarHeight / 2, 0, 0 );
						rectHandle.Inflate( 3, this.ganttStyle.BarHeight / 2 );
						if ( rectHandle.Contains( p ) ) {
							delta = p.X - x;
							taskPart = part;
							return GanttTaskDrag.Resize;
						}
					}
				}
				else {
					// fixed task, just resize...
					Rectangle rectHandle = new Rectangle( barRight, y + this.ganttStyle.BarHeight / 2, 0, 0 );
					rectHandle.Inflate( 3, this.ganttStyle.BarHeight / 2 );
					if ( rectHandle.Contains( p ) ) {
						delta = p.X - barRight;
						return GanttTaskDrag.Resize;
					}
				}
			}
			
			if ( (task.AllowedDrag & GanttTaskDrag.Deadline) == GanttTaskDrag.Deadline ) {
				if ( task.Deadline != null ) {
					// see if the handle resides on top of the deadline...
					int x = this.math.GetBarX( task, GanttBarAnchor.Deadline );
					Rectangle rectHandle = new Rectangle( x, y + this.ganttStyle.BarHeight / 2, 0, 0 );
					// The deadline target is a square as wide as the bar is high, centred on the
					// deadline.
					rectHandle.Inflate( this.ganttStyle.BarHeight / 2, this.ganttStyle.BarHeight / 2 );
					if ( rectHandle.Contains( p ) ) {
						delta = p.X - x;
						return GanttTaskDrag.Deadline;
					}
				}
			}
			
            Rectangle rectBar = this.math.GetBarBounds(task, this.GanttStyle.Bars.GetStyle(task.Category));
			if ( (task.AllowedDrag & GanttTaskDrag.Move) == GanttTaskDrag.Move ) {
				if ( task.IsNormal ) {
					// see if the handle resides on top of one of the task parts (normal task)...
					foreach ( ITaskShapePart part in task.Parts ) {
						int x1 = this.math.GetClientXFromDate( part.Start );
						int x2 = this.math.GetClientXFromDate( part.Finish );
						// The first and last parts use the bar bounds for their outer edges, so
						// end shapes drawn outside the dates still start a move.
						if ( part == task.Parts[0] ) {
							x1 = rectBar.Left;
						}
						if ( part == task.Parts[task.Parts.Count - 1] ) {
							x2 = rectBar.Right;
						}
						Rectangle rectHandle = new Rectangle( x1, y, x2 - x1, this.ganttStyle.BarHeight );
						if ( rectHandle.Contains( p ) ) {
							taskPart = part;
							return GanttTaskDrag.Move;
						}
					}
				}
				else {
					// fixed task, just move...
					if ( rectBar.Contains( p ) ) {
						return GanttTaskDrag.Move;
					}
				}
			}

			// create a new task every time the user clicks a blank field...
			// but don't let the user create another task on top of a split task, because that would be too confusing...
			if ( (task.AllowedDrag & GanttTaskDrag.Add) == GanttTaskDrag.Add && task.IsNormal ) {
				// A new bar may only be drawn on an empty spot. A pointer within any part's x
				// range, at any height in the row, gives no drag.
				foreach ( ITaskShapePart part in task.Parts ) {
					int x1 = this.math.GetClientXFromDate( part.Start );
					int x2 = this.math.GetClientXFromDate( part.Finish );
					if ( x1 <= p.X && x2 >= p.X ) {
						return GanttTaskDrag.None;
					}
				}
				return GanttTaskDrag.Add;
			}
			
			// create a new task link every time the cursor goes over a task bar...
			if ( (task.AllowedDrag & GanttTaskDrag.Link) == GanttTaskDrag.Link && rectBar.Contains( p ) ) {
				// Reached only when adding is not allowed or the task is not normal.
				return GanttTaskDrag.Link;
			}
			
			return GanttTaskDrag.None;
		}

		private void GetTaskDragDateBounds( ITaskShape task, ITaskShapePart taskPart, out DateTime minStart, out DateTime maxFinish )
		{
			// MinValue and MaxValue mean no limit on that side.
			minStart = DateTime.MinValue;
			maxFinish = DateTime.MaxValue;
			
			// the neighbouring parts limit how far this part can go...
			if ( taskPart != task.Parts[0] ) { // only calculate boundaries if it's not the first part...
				// The first part has no lower limit and the last part has no upper limit. Any
				// other part is kept between its neighbours' finish and start. The comparisons are
				// by reference against Parts[0] and the last entry.
				minStart = taskPart.Previous.Finish;
			}
			if ( taskPart != task.Parts[task.Parts.Count - 1] ) { // don't calculate if it's the last...
				maxFinish = taskPart.Next.Start;
			}
		}
		
		private void GetTaskDragDateBounds( ITaskShape task, DateTime start, out DateTime minStart, out DateTime maxFinish )
		{
			minStart = DateTime.MinValue;
			maxFinish = DateTime.MaxValue;
			
			// null task = no limits on the start/finish dates...
			if ( task == null ) {
				return;
			}
			
			// date outside of bounds of the task...
			if ( start < task.Start ) {
				// A new bar started before the task's first date must finish by task.Start. One
				// started after task.Finish must begin after it. Only one bound is set in each
				// case.
				maxFinish = task.Start;
				return;
			}
			if ( start > task.Finish ) {
				minStart = task.Finish;
				return;
			}
			
			// calculate boundaries...
			int i = 0;
			// Otherwise start lies inside the task span, and the first part starting after it
			// marks the gap. The new bar may run from the previous part's finish to that part's
			// start. Example: parts 1st–3rd and 6th–9th with start on the 4th give the range 3rd
			// to 6th.
			foreach ( ITaskShapePart taskPart in task.Parts ) {
				if ( start < taskPart.Start ) {
					minStart = task.Parts[i - 1].Finish;
					maxFinish = taskPart.Start;
					break;
				}
				i++;
			}
			
			// When no part starts after the date, minStart is still MinValue. The date then lies
			// within a part rather than a gap, and InvalidOperationException is thrown because
			// there is no free range for a new bar.
			if ( minStart == DateTime.MinValue ) {
				throw new InvalidOperationException();
			}
		}
		
		#endregion
		#region Overridables
		
		#region Drag Tooltip
		
		/// <summary>
		/// Preprocesses the tooltip for when a user is dragging over the gantt chart.
		/// </summary>
		protected virtual void OnDragTooltipPrepare( GanttTaskDragTooltipEventArgs e )
		{
			switch ( this.dragArgs.Drag ) {
				case GanttTaskDrag.Add:
				    e.Title = Resources.Text_AddTask;
				    e.Rows.Add( StandardNouns.Start, FormatTooltipDate( e.NewStart ) );
				    e.Rows.Add( StandardNouns.Finish, FormatTooltipDate( e.NewFinish ) );
					break;
				case GanttTaskDrag.Link:
				    e.Title = Resources.Text_AddLink;
				    e.Rows.Add( Resources.Text_LinkFrom, e.Task.ToString() );
				    // Left empty until a valid successor is under the pointer.
				    e.Rows.Add( Resources.Text_LinkTo, e.NewSuccessor == null ? "" : e.NewSuccessor.ToString() );
					break;
				case GanttTaskDrag.Move:
				    e.Title = Resources.Text_MoveTask;
				    e.Rows.Add( StandardNouns.Start, FormatTooltipDate( e.NewStart ) );
				    e.Rows.Add( StandardNouns.Finish, FormatTooltipDate( e.NewFinish ) );
					break;
				case GanttTaskDrag.Resize:
				    e.Title = Resources.Text_ResizeTask;
				    e.Rows.Add( StandardNouns.Finish, FormatTooltipDate( e.NewFinish ) );
					break;
				case GanttTaskDrag.Deadline:
				    e.Title = Resources.Text_Deadline;
				    e.Rows.Add( Resources.Text_Deadline, FormatTooltipDate( e.NewDeadline ) );
					break;
					
				case GanttTaskDrag.Progress:
				    e.Title = Resources.Text_Progress;
				    e.Rows.Add( StandardNouns.Start, FormatTooltipDate( e.Task.Start ) );
				    e.Rows.Add( Resources.Text_Progress, e.NewProgress.ToString( "P0" ) );
					break;
			}
		}

		// used by the method above...
		private string FormatTooltipDate( DateTime date )
		{
			return date.ToString( Resources.Text_LongDateFormat );
		}
		
		/// <summary>
		/// Shows the drag tooltip.
		/// </summary>
		protected virtual void OnDragTooltipShow( GanttTaskDragTooltipEventArgs e )
		{
			// The position is fixed when the tooltip is created, and later calls only update its
			// content. Hiding disposes it, so the next show places it anew.
			if ( this.dragTooltip == null ) {
				this.dragTooltip = new GanttTaskDragTooltip( this );
				Point clientLoc;
				bool alwaysAbove = false;
				if ( e.Task != null ) {
					// The tooltip is anchored at the task's finish. For an empty row with no
					// finish date, the pointer's X is used.
					int x = e.Task.Finish == DateTime.MinValue ? this.lastMouse.X : this.math.GetClientXFromDate( e.Task.Finish );
					clientLoc = new Point( x, this.lastMouse.Y );
					if ( e.Drag == GanttTaskDrag.Link ) {
						alwaysAbove = true;
					}
				}
				else {
					clientLoc = this.lastMouse.Location;
				}
				Screen s = Screen.FromControl( this );
				// keep it within the width of the screen...
				Point screenLoc = PointToScreen(clientLoc);
				// Caps X at 30 pixels short of the screen's right edge, so the tooltip is not placed
				// off the right side.
				screenLoc.X = Math.Min( screenLoc.X, s.Bounds.Right - 30);
				clientLoc = PointToClient(screenLoc);
				this.dragTooltip.MoveTo( clientLoc, alwaysAbove );
				this.dragTooltip.SetTooltip( e );
				this.dragTooltip.Visible = true;
				// Mono gives the shown tooltip the keyboard focus, whatever ShowWithoutActivation
				// says. The chart takes it back, so that Esc reaches it and the focus is not lost
				// with the tooltip once the drag ends.
				if ( !this.Focused ) {
					Focus();
				}
			}
			else {
				this.dragTooltip.SetTooltip( e );
			}
		}

		/// <summary>
		/// Hides the drag tooltip.
		/// </summary>
		protected virtual void OnDragTooltipHide( EventArgs e )
		{
			if ( this.dragTooltip != null ) {
				this.dragTooltip.Hide();
				this.dragTooltip.Dispose();
				this.dragTooltip = null;
			}
		}
		
		#endregion
		
		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Control.KeyDown"></see> event.
		/// Handles the Escape key and deselects anything being selected.
		/// </summary>
		/// <param name="e">A <see cref="T:System.Windows.Forms.KeyEventArgs"></see> that contains the event data.</param>
		protected override void OnKeyDown( KeyEventArgs e )
		{
			base.OnKeyDown( e );
			
			// cancel drag using Esc...
			if ( e.KeyCode == Keys.Escape && this.drag != GanttTaskDrag.None ) {
				// Esc drops the drag without applying it.
				CancelDrag();
			}
		}
		
		/// <summary>
		/// Processes a mouse down (okay, runs StartDrag as well).
		/// </summary>
		protected override void OnMouseDown( MouseEventArgs e )
		{
			base.OnMouseDown( e );
			this.lastMouse = e;

			// Drags start only with the left button, when the chart is editable and no drag is
			// active.
			if ( (e.Button & MouseButtons.Left) == MouseButtons.Left && !this.readOnly && this.drag == GanttTaskDrag.None ) {
				Focus(); // activating the chart lets the user remove link lines...
				StartDrag();
			}
		}
		
		/// <summary>
		/// Processes a mouse move.
		/// </summary>
		protected override void OnMouseMove( MouseEventArgs e )
		{
			base.OnMouseMove( e );
			if ( this.lastMouse != null ) {
				// MouseMove can arrive without the pointer moving, and such events are ignored.
				if ( e.Location == this.lastMouse.Location ) {
					return; // no coords change
				}
			}

			// only redraw the thing if it's drag mode...
			if ( this.drag != GanttTaskDrag.None && this.isDragInverted ) {
				// The frame at the old position is drawn again to remove it, and this must happen
				// before lastMouse is replaced. GetTaskDragRectangle reads lastMouse for progress
				// drags, so doing it later would draw at the new position and leave the old frame
				// behind.
				this.isDragInverted = false;
				OnPaintDrag( null );
			}
			
			this.lastMouse = e;
			if ( this.drag == GanttTaskDrag.None ) {
				// display a tooltip if not dragging...
				if ( e.Button == MouseButtons.None ) {
					// Hover tooltips and focus are updated only when no button is held.
					RectangleF barRect;
					GanttBarStyle barStyle;
					ITaskShapePart taskPart;
					ITaskShape task = GetFocusedTaskAt( this.lastMouse.Location, out barRect, out barStyle, out taskPart );
					UpdateTaskFocus();

					if ( task != null ) {
						// taskTooltipOn stops the tooltip from being set again on every move over
						// the same task. It is cleared only when the pointer is over neither a
						// task nor a link.
						if ( this.showTooltips && !this.taskTooltipOn ) {
							ShowTaskTooltip( task, taskPart, barStyle );
						}
					}
					// not over a task, so look for a link...
					else {
						ILinkShape link = GetFocusedLinkAt( this.lastMouse.Location );
						if ( link != null ) {
							if ( this.showTooltips && !this.linkTooltipOn ) {
								ShowLinkTooltip( link );
							}
						}
						else {
							if ( this.taskTooltipOn ) {
								OnTaskTooltipHide( new EventArgs() );
								this.taskTooltipOn = false;
							}
							if ( this.linkTooltipOn ) {
								OnLinkTooltipHide( new EventArgs() );
								this.linkTooltipOn = false;
							}
						}
					}
				}
				return;
			}
			
			// dragging...
			if ( !this.isDragging ) {
				// The first move after mouse down marks a real drag. OnMouseUp uses isDragging to
				// tell a drag from a click.
				this.isDragging = true;
			}
			
			// scroll as much as the visible range of the grid to simplify moving tasks...
			if ( e.X < 0 || e.X > this.ClientRectangle.Right ) {
				// Leaving the client area sideways starts auto-scroll, and the timer keeps
				// scrolling while the pointer stays still.
				if ( !this.dragTimer.Enabled ) {
					this.dragTimer.Start();
				}
			}
			
			// update position info...
			UpdateDrag();
			// display a tooltip so the user can track the exact position of the fill...
			ShowDragTooltip();
			// draw the feedback rectangle...
			if ( !this.isDragInverted) {
				// isDragInverted records that the frame is on screen. The next move and the next
				// repaint rely on it to erase or restore the frame.
				this.isDragInverted = true;
				OnPaintDrag( null );
			}
		}

		/// <summary>
		/// Runs EndDrag.
		/// </summary>
		protected override void OnMouseUp( MouseEventArgs e )
		{
			base.OnMouseUp( e );
			this.lastMouse = e;
			
			// The final pointer position goes through UpdateDrag before the drag is committed.
			if ( this.isDragging ) {
				if ( this.dragTimer.Enabled ) {
					this.dragTimer.Stop();
				}
				UpdateDrag();
				EndDrag();
				Invalidate();
				return;
			}
			// cancel drag if it was mouse down + mouse up...
			if ( this.drag != GanttTaskDrag.None ) {
				// A press and release without movement is a click. The pending drag is dropped and
				// click events are raised.
				CancelDrag();
			}
			// fire click event...
			ITaskShape task = GetFocusedTaskAt( e.Location );
			// A task under the pointer takes precedence over a link.
			if ( task != null ) {
				OnTaskClick( new GanttTaskMouseEventArgs( task, e ) );
				return;
			}
			ILinkShape link = GetFocusedLinkAt( e.Location );
			if ( link != null ) {
				OnLinkClick( new GanttLinkMouseEventArgs( link, e ) );
			}
		}
		
		/// <summary>
		/// Paints in the area where bars are drawn.
		/// </summary>
		/// <remarks>
		/// The method creates an internal renderer which redraws each visible task bar
		/// as well as grids, resources, etc.
		/// </remarks>
		protected override void OnPaintChart( PaintEventArgs pe )
		{
			// math must hold the current client area, scroll offset, start date and column width
			// before drawing. Hit tests use the same values.
			this.math.SetParameters( this.ClientRectangle, this.RowScrollOffset, StartDate, ColumnWidth );
 			// The full client area, header included, is drawn only when the header was
 			// invalidated, or when the paint reaches the header without an invalidation, as Mono's
 			// does where a closed window uncovers it. Otherwise only the grid area is drawn.
 			Rectangle drawRect = needsRenderHeader || pe.ClipRectangle.IntersectsWith( math.HeaderRectangle ) ? ClientRectangle : math.GridRectangle;
			this.Renderer.Draw(pe.Graphics, 
				               this.ClientRectangle, 
				               drawRect, 
				               RowScrollOffset, 
				               StartDate, 
				               ColumnWidth, 
				               TimelineStyle, 
				               ganttStyle,
				               RendererAction.Control);
			needsRenderHeader = false;
		}
		
		/// <summary>
		/// Draws a tracking outline for the bar being dragged, if any.
		/// </summary>
		protected override void OnPaint( PaintEventArgs pe )
		{
			base.OnPaint( pe );
			
			// draw the drag frame...
			if ( this.isDragInverted ) {
				// A repaint wipes a frame drawn straight to the window, so it is drawn again here
				// while it is marked as on screen.
				OnPaintDrag( pe );
			}
		}

		/// <summary>
		/// Draws a tracking outline for the bar being dragged, if any.
		/// </summary>
		protected virtual void OnPaintDrag( PaintEventArgs pe )
		{
			GanttBarStyle barStyle;
			Rectangle rect = GetTaskDragRectangle( out barStyle );
			// Without a style for the dragged anchors there is no frame to draw.
			if ( barStyle == null ) {
				return;
			}

			// Bars with a middle, and link drags, are shown as an inverted frame. Bars made only
			// of end shapes fall through to drawing the end shape itself.
			if ( barStyle.Middle.Shape != GanttBarMiddleShape.None || this.drag == GanttTaskDrag.Link ) {
				this.DrawInvertedFrame( pe == null ? null : pe.Graphics, rect );
			}
			else {
				// if there is no middle, draw the end...
				GanttBarEndStyle endStyle;
				// The assignment inside the condition picks the end style, and falls back to the
				// start style when the bar has no end shape.
				if ( ((endStyle = barStyle.End).Shape != GanttBarEndShape.None) || ((endStyle = barStyle.Start).Shape != GanttBarEndShape.None) ) {
					if ( pe != null ) {
						// The shape sits at the right edge when an end shape exists, otherwise at
						// the left edge where the start shape belongs.
						int x = (barStyle.End.Shape == GanttBarEndShape.None ? rect.X : rect.Right);
						GanttBarDraw.DrawBarEnd( pe.Graphics, x, rect.Y - 0.5F, rect.Height, endStyle.Shape, endStyle.Fill, endStyle.Frame );
					}
					else {
						// Without a Graphics only an invalidation is requested. The end shape then
						// appears on the next paint, through OnPaint, while isDragInverted is set.
						Invalidate();
					}
				}
			}
			
			// draw the underline under task's cell when dragging link...
			if ( this.drag == GanttTaskDrag.Link && this.dragArgs.NewSuccessor != null ) {
				// While linking, the candidate successor's bar is framed too, so the user sees
				// which task will receive the link.
				barStyle = this.GanttStyle.Bars.GetStyle( this.dragArgs.NewSuccessor.Category );
				Rectangle underline = this.math.GetBarBounds( this.dragArgs.NewSuccessor, barStyle );
				this.DrawInvertedFrame( pe == null ? null : pe.Graphics, underline );
			}
		}
		
		/// <summary>
		/// Overridden; invalidates the header area as well.
		/// </summary>
		protected override void OnInvalidated( InvalidateEventArgs e )
		{
			// Any invalidation touching the header makes the next paint include it.
			if ( e.InvalidRect.IntersectsWith( this.math.HeaderRectangle ) ) {
				this.needsRenderHeader = true;
			}
			
			base.OnInvalidated( e );
		}

		/// <summary>
		/// Called when the user starts moving or resizing a task bar.
		/// </summary>
		/// <param name="e">Contains data about the event.</param>
		protected virtual void OnTaskDragStart( GanttTaskDragEventArgs e )
		{
			switch ( e.Drag ) {
				case GanttTaskDrag.Add:
					Cursor = Cursors.Cross;
					break;
				case GanttTaskDrag.Move:
					Cursor = Cursors.SizeAll;
					break;
			}
		}

		/// <summary>
		/// Called when the user is about to stop dragging a task bar.
		/// </summary>
		/// <param name="e">Contains data about the event.</param>
		protected virtual void OnTaskDragEnd( EventArgs e )
		{
			Cursor = Cursors.Default;
		}
		
		/// <summary>
		/// Called when a user is in the process of adding a task (end dragging).
		/// </summary>
		protected virtual void OnTaskAdding( GanttTaskDragEventArgs e )
		{
			if ( TaskAdding != null ) {
				TaskAdding( this, e );
			}
		}

		/// <summary>
		/// Called when a user has just added a task (end dragging).
		/// </summary>
		protected virtual void OnTaskAdded( GanttTaskEventArgs e )
		{
			if ( TaskAdded != null ) {
				TaskAdded( this, e );
			}
		}

		/// <summary>
		/// Called when a task end is resized (end dragging).
		/// </summary>
		/// <remarks>
		/// First the task bar is resized and then, if possible,
		/// the bar is merged with other bars that fall on its start or finish dates.
		/// </remarks>
		protected virtual void OnTaskMerging( GanttTaskMergeEventArgs e )
		{
			if ( TaskMerging != null ) {
				TaskMerging( this, e );
			}
		}

		/// <summary>
		/// Called when a task end has been merged with other task bars (end dragging).
		/// </summary>
		protected virtual void OnTaskMerged( GanttTaskEventArgs e )
		{
			if ( TaskMerged != null ) {
				TaskMerged( this, e );
			}
		}
		
		/// <summary>
		/// Called when the user resized a task so it begins or ends on another date.
		/// </summary>
		protected virtual void OnTaskMoving( GanttTaskDragEventArgs e )
		{
			if ( TaskMoving != null ) {
				TaskMoving( this, e );
			}
		}

		/// <summary>
		/// Called when the user has just resized a task so it begins or ends on another date.
		/// </summary>
		protected virtual void OnTaskMoved( GanttTaskEventArgs e )
		{
			if ( TaskMoved != null ) {
				TaskMoved( this, e );
			}
		}
		
		/// <summary>
		/// Called when the task is about to be resized.
		/// </summary>
		protected virtual void OnTaskResizing( GanttTaskDragEventArgs e )
		{
			if ( TaskResizing != null ) {
				TaskResizing( this, e );
			}
		}

		/// <summary>
		/// Called when the task has just been resized.
		/// </summary>
		protected virtual void OnTaskResized( GanttTaskEventArgs e )
		{
			if ( TaskResized != null ) {
				TaskResized( this, e );
			}
		}
		
		/// <summary>
		/// Called when the task's progress is about to be changed.
		/// </summary>
		protected virtual void OnTaskProgressChanging( GanttTaskDragEventArgs e )
		{
			if ( TaskProgressChanging != null ) {
				TaskProgressChanging( this, e );
			}
		}
		
		/// <summary>
		/// Called when the task's deadline is about to be changed.
		/// </summary>
		protected virtual void OnTaskDeadlineChanging( GanttTaskDragEventArgs e )
		{
			if ( TaskDeadlineChanging != null ) {
				TaskDeadlineChanging( this, e );
			}
		}

		/// <summary>
		/// Called when the task is being focused (changed by mouse).
		/// </summary>
		protected virtual void OnTaskFocusChange( GanttTaskDragEventArgs e )
		{
			switch ( e.Drag ) {
				case GanttTaskDrag.Resize:
				case GanttTaskDrag.Progress:
					Cursor = Cursors.SizeWE;
					break;
				default:
					Cursor = Cursors.Default;
					break;
			}
		}

		/// <summary>
		/// Called when a user clicks on a task bar.
		/// </summary>
		protected virtual void OnTaskClick( GanttTaskMouseEventArgs e )
		{
			if ( TaskClick != null ) {
				TaskClick( this, e );
			}
		}
		
		/// <summary>
		/// Called when the tooltip will be displayed for a task bar (prepare stage).
		/// </summary>
		protected virtual void OnTaskTooltipPrepare( GanttTaskTooltipEventArgs e )
		{
			e.Caption = e.Task.ToString();
            string text = this.FormatTooltip(e.BarStyle.AnchorFrom, e.Start, e.Finish, e.Task);
			if ( text != null ) {
				e.Text = text;
			}
			// A second line is added only for styles with different anchors. FormatTooltip returns
			// null for a deadline anchor on a task without a deadline, so that line is left out.
			if ( e.BarStyle.AnchorTo != e.BarStyle.AnchorFrom ) {
                text = this.FormatTooltip(e.BarStyle.AnchorTo, e.Start, e.Finish, e.Task);
				if ( text != null ) {
					e.Text = e.Text + "\n" + text;
				}
			}
		}

		private string FormatTooltip( GanttBarAnchor anchor, DateTime start, DateTime finish, ITaskShape task )
		{
			
			string text = GanttResourcesUtil.GetBarAnchor(anchor) + ": ";
			switch ( anchor ) {
				case GanttBarAnchor.Start: 
					text += FormatTooltipDate( start );
					break;
				case GanttBarAnchor.Finish: 
					text += FormatTooltipDate( finish );
					break;
				case GanttBarAnchor.Deadline: 
					if ( task.Deadline == null ) {
						return null;
					}
					text += FormatTooltipDate( task.Deadline.Value );
					break;
				case GanttBarAnchor.Progress: 
					// P0 gives whole percent, formatted by the current culture, so 0.45 shows as
					// 45 percent.
					text += task.Progress.ToString( "P0" );
					break;
			}
			return text;
		}
		
		/// <summary>
		/// Called after <see cref="OnTaskTooltipPrepare"/>, shows the tooltip.
		/// </summary>
		protected virtual void OnTaskTooltipShow( GanttTaskTooltipEventArgs e )
		{
			this.tooltip.ToolTipTitle = e.Caption;
			this.tooltip.SetToolTip( this, e.Text );
			this.tooltip.Active = true;
		}
		
		/// <summary>
		/// Hides the task tooltip.
		/// </summary>
		protected virtual void OnTaskTooltipHide( EventArgs e )
		{
			this.tooltip.Active = false;
		}
		
		/// <summary>
		/// Called when a link is about to be added between two tasks.
		/// </summary>
		protected virtual void OnLinkAdding( GanttLinkCancelEventArgs e )
		{
			if ( LinkAdding != null ) {
				LinkAdding( this, e );
			}
		}

		/// <summary>
		/// Called when a link was just added between two tasks.
		/// </summary>
		protected virtual void OnLinkAdded( GanttLinkEventArgs e )
		{
			if ( LinkAdded != null ) {
				LinkAdded( this, e );
			}
		}
		
		/// <summary>
		/// Called when a user clicks over a link line.
		/// </summary>
		protected virtual void OnLinkClick( GanttLinkMouseEventArgs e )
		{
			if ( LinkClick != null ) {
				LinkClick( this, e );
			}
		}
		
		/// <summary>
		/// Preprocesses the tooltip for links.
		/// </summary>
		protected virtual void OnLinkTooltipPrepare( GanttLinkTooltipEventArgs e )
		{
			e.Caption = Resources.Text_Link;
			// Row indexes are shown when no ids were supplied.
			object predecessorId = e.PredecessorId != null ? e.PredecessorId : e.Link.Predecessor.Index;
			object successorId = e.SuccessorId != null ? e.SuccessorId : e.Link.Successor.Index;
			e.Text = Resources.Text_LinkFrom + ": " + predecessorId;
			e.Text += "\n" + Resources.Text_LinkTo + ": " + successorId;
			e.Text += "\n" + Resources.Text_Type + ": " + GanttResourcesUtil.GetLinkType(e.Link.Type);
		}
		
		/// <summary>
		/// Called after <see cref="OnLinkTooltipPrepare"/>, shows the tooltip.
		/// </summary>
		protected virtual void OnLinkTooltipShow( GanttLinkTooltipEventArgs e )
		{
			this.tooltip.ToolTipTitle = e.Caption;
			this.tooltip.SetToolTip( this, e.Text );
			this.tooltip.Active = true;
		}
		
		/// <summary>
		/// Hides the link tooltip.
		/// </summary>
		protected virtual void OnLinkTooltipHide( EventArgs e )
		{
			this.tooltip.Active = false;
		}

		#endregion

		#region Public methods
		
		/// <summary>
		/// Applies a preset theme to the gantt chart, changing the renderers and
		/// appearance at once.
		/// </summary>
		public void ApplyTheme(IGanttTheme theme)
		{
			// Going through the properties means the renderer receives its Timeline reference and
			// each change invalidates.
			this.Renderer = theme.Renderer;
			this.GanttStyle = theme.GanttStyle;
			this.TimelineStyle = theme.TimelineStyle;
			Invalidate();
		}
		
		#endregion
		
		#region Event handlers

		private void dragTimer_Tick( object sender, EventArgs e )
		{
			// the dragging code only updates positions on mouse move, so auto-scrolling
			// needs a timer...
			if ( this.isDragging ) {
				// scroll left or right depending on the position of the cursor...
				if ( this.lastMouse.X < 0 || this.lastMouse.X > this.ClientRectangle.Right ) {
					// Scrolls by BottomTier.Count units of TimescaleUnit, backwards when the
					// pointer is left of the control. This is a Windows Forms timer, so it runs on
					// the UI thread every 100 ms.
					StartDate = Calendar.AddTime( StartDate, TimescaleUnit, (this.lastMouse.X < 0 ? -1 : 1) * BottomTier.Count );
					// The date under the pointer changed with the scroll, so the drag is
					// recomputed.
					UpdateDrag();
					if ( !this.dragTimer.Enabled ) {
						this.dragTimer.Start(); // restart it, please
					}
				}
			}
			else {
				// Once the drag has ended, the timer stops itself.
				if ( this.dragTimer.Enabled ) {
					this.dragTimer.Stop(); // no need to auto-scroll anymore
				}
			}
		}
		
		private void DataSource_ListChanged( object sender, ListChangedEventArgs e )
		{
			// pass off to self Invalidate...
			Invalidate();
		}

		#endregion
	} // class
} // namespace
