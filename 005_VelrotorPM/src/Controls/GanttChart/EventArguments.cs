using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Velrotor.Forms;

namespace Velrotor.PM.Controls.GanttChart
{
    /// <summary>
    /// Event arguments for "painting" a task event.
    /// </summary>
    public class GanttTaskPaintEventArgs : PaintEventArgs
    {
        /// <summary>
        /// Set once in the constructor and exposed read-only, so handlers cannot swap the task
        /// being painted.
        /// </summary>
        private ITaskShape task;
        
        /// <summary>
        /// Initializes a new instance of the GanttTaskPaintEventArgs class,
        /// specified with graphics, clipping rectangle and the painted task.
        /// </summary>
        public GanttTaskPaintEventArgs(Graphics graphics, Rectangle clipRect, ITaskShape task) :
            base(graphics, clipRect)
        {
            this.task = task;
        }
            
        /// <summary>
        /// Gets the task that needs to paint.
        /// </summary>
        public ITaskShape Task
        {
            // Handlers draw through the inherited Graphics and ClipRectangle, and use this to
            // decide what to paint.
            get { return task; }
        }
    };
    			

    /// <summary>
    /// Event arguments for "drawing task tooltip" event.
    /// </summary>
    public class GanttTooltipEventArgs : CancelEventArgs
    {
        private string caption;
        private string text;
        
        /// <summary>
        ///  Initializes a new instance of the GanttTooltipEventArgs class
        ///  with default settings.
        /// </summary>
        public GanttTooltipEventArgs()
        {
            // Both strings start empty rather than null, so handlers can read or append to them
            // without a null check.
            caption = "";
            text = "";
        }

        /// <summary>
        /// Gets or sets a hint caption text
        /// </summary>
        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        /// <summary>
        /// Gets or sets a hint text
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
    }

    /// <summary>
    /// Event arguments for task tooltip event.
    /// </summary>
    public class GanttTaskTooltipEventArgs : GanttTooltipEventArgs
    {
        /// <summary>
        /// All five values are captured at construction. Only Start and Finish can be changed
        /// afterwards by a handler.
        /// </summary>
        private GanttBarStyle barStyle;
        private ITaskShape task;
        private ITaskShapePart taskPart;
        private DateTime start;
        private DateTime finish;
        
        /// <summary>
        /// Initializes new instance of the GanttTaskTooltipEventArgs class with
        /// specified task, task part and graphical representation.
        /// </summary>
        public GanttTaskTooltipEventArgs(
            ITaskShape task, ITaskShapePart taskPart, DateTime start, DateTime finish, GanttBarStyle barStyle)
        {
            this.barStyle = barStyle;
            this.task = task;
            this.taskPart = taskPart;
            this.start = start;
            this.finish = finish;
        }

        /// <summary>
        /// Gets graphical representation type of the task.
        /// </summary>
        public GanttBarStyle BarStyle
        {
            get { return barStyle; }
        }

        /// <summary>
        /// Gets an instance of the shown task.
        /// </summary>
        public ITaskShape Task
        {
            get { return task; }
        }
        
        /// <summary>
        /// Gets an instance of the task part.
        /// </summary>
        public ITaskShapePart TaskPart
        {
            get { return taskPart; }
        }

        /// <summary>
        /// Gets and sets day of the task start.
        /// </summary>
        public DateTime Start
        {
            // Settable so a handler can change the dates shown in the tooltip; the task itself is
            // not modified here.
            get { return start; }
            set { start = value; }
        }
        
        /// <summary>
        /// Gets and sets day of the task finish.
        /// </summary>
        public DateTime Finish
        {
            get { return finish; }
            set { finish = value; }
        }
    };

    /// <summary>
    /// Event arguments for "painting" a link event.
    /// </summary>
    public class GanttLinkEventArgs : EventArgs
    {
        private ILinkShape link;

        /// <summary>
        /// Initializes a new instance of the GanttLinkEventArgs class,
        /// specified with the painted link.
        /// </summary>
        public GanttLinkEventArgs(ILinkShape link)
        {
            this.link = link;
        }
    
        /// <summary>
        /// Gets the link that needs to paint.
        /// </summary>
        public ILinkShape Link
        {
            get { return link; }
        }
    };

    /// <summary>
    /// Event arguments for "drawing link tooltip" event.
    /// </summary>
    public class GanttLinkTooltipEventArgs : GanttTooltipEventArgs
    {
        private ILinkShape link;
        /// <summary>
        /// Both ids stay null until a handler or the raiser sets them. They are plain objects, so
        /// any id type fits.
        /// </summary>
        private object predecessorId;
        private object successorId;
        
        /// <summary>
        /// Initializes new instance of the GanttLinkTooltipEventArgs class with
        /// specified link.
        /// </summary>
        public GanttLinkTooltipEventArgs(ILinkShape link)
        {
            this.link = link;
        }

        /// <summary>
        /// Gets an instance of the shown link.
        /// </summary>
        public ILinkShape Link
        {
            get { return link; }
        }

        /// <summary>
        /// Gets and sets id of the predecessor task (higher link endpoint) visualized in the tooltip.
        /// </summary>
        public object PredecessorId
        {
            get { return predecessorId; }
            set { predecessorId = value; }
        }

        /// <summary>
        /// Gets and sets id of the successor task (lower link endpoint) visualized in the tooltip.
        /// </summary>
        public object SuccessorId
        {
            get { return successorId; }
            set { successorId = value; }
        }
    };

    /// <summary>
    /// Event arguments for "painting" event.
    /// </summary>
    public class GanttLinkPaintEventArgs : PaintEventArgs
    {
        private ILinkShape link;

        /// <summary>
        /// Initializes a new instance of the GanttLinkPaintEventArgs class,
        /// specified with the painted link.
        /// </summary>
        public GanttLinkPaintEventArgs(Graphics graphics, Rectangle clipRect, ILinkShape link) :
            base(graphics, clipRect)
        {
            this.link = link;
        }
    
        /// <summary>
        /// Gets the link that needs to paint.
        /// </summary>
        public ILinkShape Link
        {
            get { return link; }
        }
    };
    
    /// <summary>
    /// Event arguments for "link before render" event.
    /// </summary>
    public class GanttLinkCancelEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Setting the inherited Cancel flag lets a handler stop this link from being rendered.
        /// </summary>
        private ILinkShape link;
        
        /// <summary>
        /// Initializes new instance of the GanttLinkCancelEventArgs class with
        /// specified link.
        /// </summary>
        public GanttLinkCancelEventArgs(ILinkShape link)
        {
            this.link = link;
        }

        /// <summary>
        /// Gets an instance of the link.  
        /// </summary>
        public ILinkShape Link
        {
            get { return link; }
        }
    }

    /// <summary>
    /// Event arguments for Gantt chart link mouse events.
    /// </summary>
    public class GanttLinkMouseEventArgs : MouseEventArgs
    {
        /// <summary>
        /// Only the link is stored here; the mouse state is copied into the base class by the
        /// constructor.
        /// </summary>
        private ILinkShape link;
        
        /// <summary>
        /// Initializes new instance of the GanttLinkMouseEventArgs class with
        /// specified link and delegated mouse event arguments.  
        /// </summary>
        public GanttLinkMouseEventArgs(ILinkShape link, MouseEventArgs mouseArgs)
            : base(mouseArgs.Button, mouseArgs.Clicks, mouseArgs.X, mouseArgs.Y, mouseArgs.Delta)
        {
            // Button, Clicks, X, Y and Delta are copied from mouseArgs. Later changes to mouseArgs
            // are not reflected here.
            this.link = link;
        }

        /// <summary>
        /// Gets an instance of the link.  
        /// </summary>
        public ILinkShape Link
        {
            get { return link; }
        }
    }

    /// <summary>
    /// Event arguments for "painting" a bar event. Contains bar graphic style description.
    /// </summary>
    public class GanttBarPaintEventArgs : GanttTaskPaintEventArgs
    {
        private Rectangle barRectangle;
        private GanttBarStyle barStyle;

        /// <summary>
        /// Initializes new instance of the GanttBarPaintEventArgs class with
        /// specified graphics, clipping rectangle, task, graphical representation
        /// and bar rectangle.
        /// </summary>
        public GanttBarPaintEventArgs(
            Graphics graphics, Rectangle clipRect, ITaskShape task, GanttBarStyle barStyle, Rectangle barRect) :
            base (graphics, clipRect, task)
        {
            // The task is passed on to the base class; only the bar-specific data is kept here.
            this.barStyle = barStyle;
            this.barRectangle = barRect;
        }

        /// <summary>
        /// Gets a task bar rectangle. 
        /// </summary>
        public Rectangle BarRectangle
        {
            get { return barRectangle; }
        }

        /// <summary>
        /// Gets graphical representation of the task. 
        /// </summary>
        public GanttBarStyle BarStyle
        {
            get { return barStyle; }
        }
    }    
}
