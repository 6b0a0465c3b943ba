/*
 * Event argument types for Gantt task events: plain, cancelable, drag, merge, drag-tooltip and
 * mouse. Each one carries the task shape. The drag args start NewStart and NewFinish from the
 * dragged part, or from the whole task when no part is given. Their setters let a handler change
 * the proposed values, and the merge and tooltip args build on them.
 */
namespace Velrotor.PM.Controls.GanttChart
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class GanttTaskEventArgs : EventArgs
    {
        private ITaskShape task;

        public GanttTaskEventArgs(ITaskShape task)
        {
            this.task = task;
        }

        public ITaskShape Task
        {
            get { return this.task; }
        }

    }

    public class GanttTaskCancelEventArgs : CancelEventArgs
    {
        private ITaskShape task;

        public GanttTaskCancelEventArgs(ITaskShape task)
        {
            this.task = task;
        }

        public ITaskShape Task
        {
            get { return this.task; }
        }
    }

    /// <summary>
    /// Can be cancelled through the inherited Cancel flag. The constructor never sets NewProgress,
    /// NewDeadline or NewSuccessor, so they start at zero, DateTime.MinValue and null.
    /// </summary>
    public class GanttTaskDragEventArgs : GanttTaskCancelEventArgs
    {
        private GanttTaskDrag drag;
        private ITaskShapePart taskPart;
        private DateTime newStart;
        private DateTime newFinish;
        private DateTime newDeadline;
        private ITaskShape newSuccessor;
        private decimal newProgress;
        private int rowIndex;

        public GanttTaskDragEventArgs(GanttTaskDrag drag, int rowIndex, ITaskShape task, ITaskShapePart taskPart)
            : base(task)
        {
            this.drag = drag;
            this.rowIndex = rowIndex;
            // A part's own dates take precedence over the task's. When both are null, the new
            // dates stay at DateTime.MinValue.
            if (taskPart != null)
            {
                this.newStart = taskPart.Start;
                this.newFinish = taskPart.Finish;
            }
            else if (task != null)
            {
                this.newStart = task.Start;
                this.newFinish = task.Finish;
            }
            this.taskPart = taskPart;
        }

        public int RowIndex
        {
            get { return rowIndex; }
        }

        public GanttTaskDrag Drag
        {
            get { return this.drag; }
        }

        public ITaskShapePart TaskPart
        {
            get { return this.taskPart; }
        }

        public DateTime NewStart
        {
            get { return this.newStart; }
            set { this.newStart = value; }
        }

        public DateTime NewFinish
        {
            get { return this.newFinish; }
            set { this.newFinish = value; }
        }

        public decimal NewProgress
        {
            get { return this.newProgress; }
            set { this.newProgress = value; }
        }

        public DateTime NewDeadline
        {
            get { return this.newDeadline; }
            set { this.newDeadline = value; }
        }

        public ITaskShape NewSuccessor
        {
            get { return this.newSuccessor; }
            set { this.newSuccessor = value; }
        }
    }

    /// <summary>
    /// Always reported as a Move drag, with NewFinish taken from the next part. The merged span
    /// therefore runs to the next part's finish. nextTaskPart must not be null, because its Finish
    /// is read directly.
    /// </summary>
    public class GanttTaskMergeEventArgs : GanttTaskDragEventArgs
    {
        private ITaskShapePart nextTaskPart;

        public GanttTaskMergeEventArgs(int rowIndex, ITaskShape task, ITaskShapePart taskPart, ITaskShapePart nextTaskPart)
            : base(GanttTaskDrag.Move, rowIndex, task, taskPart)
        {
            this.nextTaskPart = nextTaskPart;
            NewFinish = nextTaskPart.Finish;
        }

        public ITaskShapePart NextTaskPart
        {
            get { return nextTaskPart; }
        }
    }

    /// <summary>
    /// Starts with an empty row dictionary that has no setter. Handlers set Title and add to Rows,
    /// and GanttTaskDragTooltip.SetTooltip copies both.
    /// </summary>
    public class GanttTaskDragTooltipEventArgs : GanttTaskDragEventArgs
    {
        private Dictionary<string, string> rows;
        private string title;

        public GanttTaskDragTooltipEventArgs(GanttTaskDrag drag, int rowIndex, ITaskShape task, ITaskShapePart taskPart)
            : base(drag, rowIndex, task, taskPart)
        {
            this.rows = new Dictionary<string, string>();
        }

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public Dictionary<string, string> Rows
        {
            get { return rows; }
        }
    }

    /// <summary>
    /// Copies the button, clicks, position and wheel delta from the given mouse args, which must
    /// not be null, and adds the task.
    /// </summary>
    public class GanttTaskMouseEventArgs : MouseEventArgs
    {
        private ITaskShape task;

        public GanttTaskMouseEventArgs(ITaskShape task, MouseEventArgs mouseArgs)
            : base(mouseArgs.Button, mouseArgs.Clicks, mouseArgs.X, mouseArgs.Y, mouseArgs.Delta)
        {
            this.task = task;
        }

        public ITaskShape Task
        {
            get { return task; }
        }
    }
}
