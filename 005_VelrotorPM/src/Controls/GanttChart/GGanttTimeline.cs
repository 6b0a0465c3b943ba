using System;
using System.ComponentModel;
using Velrotor.PM.Model;
using Velrotor.PM.Properties;

namespace Velrotor.PM.Controls.GanttChart
{
    /// <summary>
    /// Represents Gantt timeline component.
    /// </summary>
    public class GGanttTimeline : GGanttTimelineBase
    {
        private IContainer components;

        /// <inheritdoc/>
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

        /// <summary>
        /// Initializes a new instance of the <see cref="GGanttTimeline"/> class.
        /// </summary>
        public GGanttTimeline()
        {
            InitializeComponent();
            this.BarTextFormatter = new GanttBarTextFormatter();
        }

        private Project project;

        /// <summary>
        /// Gets or sets a project.
        /// </summary>
        /// <value>The project.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Project Project
        {
            get
            {
                return project;
            }

            set
            {
                // DataSource is reassigned only when a different project is set. Setting null
                // clears the bound tasks.
                if (project != value)
                {
                    project = value;
                    if (project != null)
                    {
                        DataSource = project.Tasks;
                    }
                    else
                    {
                        DataSource = null;
                    }
                }
            }
        }

        /// <summary>
        /// Changes the timeline date for the model time.
        /// </summary>
        /// <param name="timelineDate">Date.</param>
        /// <returns></returns>
        private DateTime ToModelStart(DateTime timelineDate)
        {
            // Without a project, timeline dates pass through unchanged.
            if(project == null)
            {
                return timelineDate;
            }

            return project.TimelineSupport.GetModelStart(timelineDate);
        }

        /// <summary>
        /// Changes the timeline date for the model time.
        /// </summary>
        /// <param name="timelineDate">Date.</param>
        /// <returns></returns>
        private DateTime ToModelFinish(DateTime timelineDate)
        {
            if (project == null)
            {
                return timelineDate;
            }

            return project.TimelineSupport.GetModelFinish(timelineDate);
        }

        /// <summary>
        /// Gets called when tooltip is prepared to allow for adjustment.
        /// </summary>
        /// <param name="e">The <see cref="GanttTaskDragTooltipEventArgs"/> instance containing the event data.</param>
        protected override void OnDragTooltipPrepare(GanttTaskDragTooltipEventArgs e)
        {
            // details

            Length length = null;

            if (project != null)
            {
                // A row index at or past the task count gives a null task, as when adding on an
                // empty row below the last task.
                Task task = project.Tasks.Count <= e.RowIndex ? null : project.Tasks[e.RowIndex];

                if (e.Drag == GanttTaskDrag.Add || e.Drag == GanttTaskDrag.Resize || e.Drag == GanttTaskDrag.Move)
                {
                    TaskPart taskPartAfter = task != null && e.TaskPart != null
                                                 ? task.Parts[e.TaskPart.Index]
                                                 : null;

                    // A resize keeps the bar's start as dragged, so only add and move map the
                    // start into model time.
                    DateTime newStart = (e.Drag != GanttTaskDrag.Resize) ? ToModelStart(e.NewStart) : e.NewStart;
                    DateTime newFinish = e.NewFinish;

                    if (e.Drag == GanttTaskDrag.Move)
                    {
                        // A move keeps the existing duration of the part or task, so only the
                        // start changes.
                        length = taskPartAfter != null ? taskPartAfter.Length : task.Length;
                    }
                    else
                    {
                        newFinish = ToModelFinish(newFinish);

                        LengthUnit lengthUnit = project.TimelineSupport.GetDefaultLengthUnit();
                        // An existing non-empty task keeps its own length unit; new or empty tasks
                        // use the project's default unit.
                        if (task != null && !task.IsEmpty)
                        {
                            lengthUnit = task.Length.Unit;
                        }

                        length = project.Calendar.GetLength(newStart, newFinish, lengthUnit);
                    }

                    // The finish is recomputed from the start plus the length through the
                    // calendar, so the tooltip shows a finish that skips nonworking time.
                    newFinish = project.Calendar.AddLength(newStart, length);

                    e.NewStart = newStart;
                    e.NewFinish = newFinish;
                }
            }

            // pass on to base        
            base.OnDragTooltipPrepare(e);

            // details
            if (length != null)
            {
                // The length row is shown only for add and resize, because a move leaves the
                // length unchanged.
                if (e.Drag == GanttTaskDrag.Add || e.Drag == GanttTaskDrag.Resize)
                {
                    e.Rows.Add(Resources.Text_Length, length.ToString());
                }
            }
        }

        /// <summary>
        /// Gets called when task add is about to happen to allow for cancellation.
        /// </summary>
        /// <param name="e">The <see cref="GanttTaskDragEventArgs"/> instance containing the event data.</param>
        protected override void OnTaskAdding(GanttTaskDragEventArgs e)
        {
            // modify dates to model time
            e.NewStart = ToModelStart(e.NewStart);
            e.NewFinish = ToModelFinish(e.NewFinish);

            // cancel?
            if (e.NewFinish == e.NewStart)
            {
                e.Cancel = true;
                return;
            }

            // nonworking time?
            if (project != null && !project.Calendar.IsWorkingTimeBetween(e.NewStart, e.NewFinish))
            {
                e.Cancel = true;
                return;
            }
            
            // go for it
            base.OnTaskAdding(e);
        }

        /// <summary>
        /// Gets called when task resize is about to happen to allow for cancellation.
        /// </summary>
        /// <param name="e">The <see cref="GanttTaskDragEventArgs"/> instance containing the event data.</param>
        protected override void OnTaskResizing(GanttTaskDragEventArgs e)
        {
            // modify dates to model time
            e.NewFinish = ToModelFinish(e.NewFinish);

            // go for it
            base.OnTaskResizing(e);
        }

         /// <summary>
         /// Gets called when task move is about to happen to allow for cancellation.
         /// </summary>
         /// <param name="e">The <see cref="GanttTaskDragEventArgs"/> instance containing the event data.</param>
        protected override void OnTaskMoving(GanttTaskDragEventArgs e)
        {
            // modify dates to model time
            e.NewStart = ToModelStart(e.NewStart);

            // go for it
            base.OnTaskMoving(e);
        }

        /// <summary>
        /// Gets called when task merge is about to happen to allow for cancellation.
        /// </summary>
        /// <param name="e">The <see cref="GanttTaskMergeEventArgs"/> instance containing the event data.</param>
        protected override void OnTaskMerging(GanttTaskMergeEventArgs e)
        {
            // Merging split task parts by dragging is always refused.
            e.Cancel = true;
        }

        /// <summary>
        /// Gets called when tooltip is prepared to allow for adjustment.
        /// </summary>
        /// <param name="e">The <see cref="GanttTaskTooltipEventArgs"/> instance containing the event data.</param>
        protected override void OnTaskTooltipPrepare(GanttTaskTooltipEventArgs e)
        {
            // details

            Length length = null;

            if (project != null)
            {
                // The shape's task index selects the model task, and a null entry cancels the
                // tooltip.
                Task task = project.Tasks[e.Task.Index];

                if (task == null)
                {
                    e.Cancel = true;
                    return;
                }

                TaskPart taskPart = e.TaskPart != null ? task.Parts[e.TaskPart.Index] : null;

                DateTime start = task.Start;
                DateTime finish = task.Finish;
                length = task.Length;

                if (taskPart != null)
                {
                    start = taskPart.Start;
                    finish = taskPart.Finish;
                    length = taskPart.Length;
                }
                else
                {
                    // With no part hit on a split normal task, the pointer is over a gap. The gap
                    // begins where a part's finish equals the tooltip start, and it runs to the
                    // next part's start.
                    if (e.Task.IsNormal && (e.BarStyle.ShowForTasks & GanttTaskCategory.Split) == GanttTaskCategory.Split)
                    {
                        int index = 0;
                        // The index counts positions in the shape's parts so the matching model
                        // part can be read from task.Parts.
                        foreach(ITaskShapePart part in e.Task.Parts)
                        {
                            if(part.Finish == e.Start)
                            {
                                start = task.Parts[index].Finish;
                                finish = task.Parts[index+1].Start;
                                length = project.Calendar.GetLength(start, finish, task.Length.Unit);
                                break;
                            }
                            index++;
                        }
                    }
                }

                // The dates are set before the base call, so the base tooltip text shows the part,
                // gap or task dates.
                e.Start = start;
                e.Finish = finish;
            }

            // pass on to base        
            base.OnTaskTooltipPrepare(e);

            // details
            if (length != null)
            {
                // The length is appended after the base call so the base does not overwrite it.
                e.Text +=
                    "\n" + string.Format("{0}: {1}", Resources.Text_Length, length.ToString());
            }
        }

        /// <summary>
        /// Gets called when link tooltip is prepared to allow for adjustment.
        /// </summary>
        /// <param name="e">The <see cref="GanttLinkTooltipEventArgs"/> instance containing the event data.</param>
        protected override void OnLinkTooltipPrepare(GanttLinkTooltipEventArgs e)
        {
            // names

            if (project != null)
            {
                Task task1 = project.Tasks[e.Link.Predecessor.Index];
                Task task2 = project.Tasks[e.Link.Successor.Index];

                string id1 = task1.Name;
                string id2 = task2.Name;

                // Names that are null, empty or only whitespace are shown as the unnamed text.
                if (id1 == null || id1.Trim() == string.Empty)
                {
                    id1 = Resources.Text_Unnamed;
                }

                if (id2 == null || id2.Trim() == string.Empty)
                {
                    id2 = Resources.Text_Unnamed;
                }

                e.PredecessorId = id1;
                e.SuccessorId = id2;
            }

            // pass on to base
            base.OnLinkTooltipPrepare(e);
        }
    }
}
