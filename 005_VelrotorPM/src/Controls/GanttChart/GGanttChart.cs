/*
 * Binds a Project to a Gantt control made of a timeline and a sheet, typed here as GGanttTimeline
 * and GGanttSheet. Assigning Project first detaches the old project's start, finish and calendar
 * events. It then pushes the new project's values into the timeline and hands the project and its
 * task list to the data source, the sheet and the timeline. Finally it subscribes again, so later
 * project changes reach the timeline through the three handlers. Dispose drops those subscriptions
 * so the project no longer refers to the chart.
 */
using System;
using System.ComponentModel;

using Velrotor.Forms.Controls.Grids.Hierarchy;
using Velrotor.PM.Controls.Timeline;
using Velrotor.PM.Model;
using Velrotor.PM.Model.Time;
using System.Windows.Forms;

namespace Velrotor.PM.Controls.GanttChart
{
    public class GGanttChart : GGanttChartBase
    {
        private Project project;
        /// <summary>
        /// These handlers are created once in the constructor and kept, so the same instances are
        /// added and removed on every project switch and in Dispose.
        /// </summary>
        private EventHandler projectStartChanged;
        private EventHandler projectFinishChanged;
        private EventHandler projectCalendarChanged;
        
        private GGanttTimeline timeline;
        private GGanttSheet sheet;
        private System.ComponentModel.IContainer components;

        public GGanttChart()
        {
            InitializeComponent();

            // The as casts give null if the base parts are not of these types; the two
            // Create...Instance overrides below return exactly these types, and the Timeline and
            // Sheet properties here hide the base ones with the typed fields.
            this.timeline = base.Timeline as GGanttTimeline;
            this.sheet    = base.Sheet    as GGanttSheet;

            this.projectStartChanged    = new EventHandler(this.project_StartChanged);
            this.projectFinishChanged   = new EventHandler(this.project_FinishChanged);
            this.projectCalendarChanged = new EventHandler(this.project_CalendarChanged);

            // The chart starts with the default renderer; since Renderer is assignable, it can be
            // replaced through Timeline.
            this.Timeline.Renderer = new DefaultGanttTimelineRenderer();
        }

        public GGanttTimeline Timeline
        {
            get { return this.timeline; }
        }

        public GGanttSheet Sheet
        {
            get { return this.sheet; }
        }

        [
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
            Browsable(false)
        ]
        public Project Project
        {
            get 
            { 
                return this.project; 
            }
            set
            {
                // Reassigning the same project does nothing, so its events are never subscribed
                // twice.
                if (this.project != value)
                {
                    if (this.project != null)
                    {
                        this.project.StartChanged      -= this.projectStartChanged;
                        this.project.FinishChanged     -= this.projectFinishChanged;
                        this.project.CalendarChanged   -= this.projectCalendarChanged;
                    }
    
                    this.project = value;
                    
                    if (this.project != null)
                    {
                        // Per-project setup: the project gets a TimelineSupport over this chart's
                        // timeline, and tasks added to it are auto-indented.
                        this.project.TimelineSupport = new TimelineSupport(this.Timeline);
                        this.project.Tasks.AutoIndentAddedItems = true;

                        this.Timeline.ProjectStart  = this.project.Start;
                        this.Timeline.ProjectFinish = this.project.Finish;
                        this.Timeline.Calendar = this.project.Calendar;
                    }
                    else
                    {
                        // With no project the timeline keeps its current start and finish but
                        // falls back to the default working calendar.
                        this.Timeline.Calendar = WorkingCalendarBase.DefaultCalendar;
                    }

                    // These three assignments run for null as well, so clearing the project also
                    // clears the data source, the sheet and the timeline.
                    this.DataSource = value == null ? null : value.Tasks;
                    this.sheet.Project = value;
                    this.timeline.Project = value;

                    if (this.project != null)
                    {
                        // Subscribing happens only after the timeline, data source and parts are
                        // in sync with the new project.
                        this.project.StartChanged    += this.projectStartChanged;
                        this.project.FinishChanged   += this.projectFinishChanged;
                        this.project.CalendarChanged += this.projectCalendarChanged;
                    }
                }
            }
        }
        protected override PM.Controls.Timeline.GTimeline CreateTimelineInstance()
        {
            return new GGanttTimeline();
        }

        protected override GDataTreeView CreateSheetInstance()
        {
            return new GGanttSheet();
        }

        public void ApplyTheme(IGanttTheme theme)
        {
            this.Timeline.ApplyTheme(theme);
        }

        /// <summary>
        /// Each handler copies one value from the current project into the timeline; they are
        /// attached only while that project is assigned, so project is not null here.
        /// </summary>
        private void project_FinishChanged(object sender, EventArgs e)
        {
            this.Timeline.ProjectFinish = project.Finish;
        }

        private void project_StartChanged(object sender, EventArgs e)
        {
            this.Timeline.ProjectStart = project.Start;
        }

        private void project_CalendarChanged(object sender, EventArgs e)
        {
            this.Timeline.Calendar = project.Calendar;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // A project outlives the chart, so the chart stops listening to it here.
            if (disposing && this.project != null)
            {
                this.project.StartChanged      -= this.projectStartChanged;
                this.project.FinishChanged     -= this.projectFinishChanged;
                this.project.CalendarChanged   -= this.projectCalendarChanged;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
