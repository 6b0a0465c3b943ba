/*
 * Extends the timeline's header menu with right-click menus for Gantt task bars and links.
 * Assigning Timeline hooks the timeline's TaskClick and LinkClick events. A right-click on a Task
 * or Link records it in contextTask or contextLink and shows the matching menu at the cursor. Menu
 * commands then act on that recorded object: link delete removes the link from its successor's
 * predecessors, while task delete, indent and outdent go through SheetSupport on the grid row at
 * the task's Index. SheetSupport must be assigned before any task command runs, and the edit items
 * follow both Enabled and the timeline's ReadOnly flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Velrotor.Data;
using Velrotor.Forms.Controls.Grids;
using Velrotor.Forms.Controls.Grids.Hierarchy;
using Velrotor.PM.Controls;
using Velrotor.PM.Controls.Timeline;
using Velrotor.PM.Model;
using Velrotor.ProjectManager.Properties;
using Velrotor.Forms;
using Velrotor.Globalization;
using Velrotor.PM;
using Velrotor.PM.Controls.GanttChart;

namespace Velrotor.ProjectManager.Forms.Controls
{
    class GanttTimelineContextMenuSupport : TimelineContextMenuSupport
    {
        /// <summary>
        /// Typed copy of the timeline that the base class also holds; only the Timeline setter in
        /// this class keeps the two copies in step.
        /// </summary>
        private GGanttTimeline timeline;
        /// <summary>
        /// Delegates are created once in the constructor, so the Timeline setter attaches and
        /// detaches the same instances.
        /// </summary>
        private GanttTaskMouseEventHandler taskClick;
        private GanttLinkMouseEventHandler linkClick;

        /// <summary>
        /// Supplies the grid and the delete, indent and outdent operations used by the task
        /// commands; it is null until SheetSupport is set.
        /// </summary>
        private GanttSheetSupport sheetSupport;

        private ContextMenuStrip taskContextMenu;
        private ContextMenuStrip linkContextMenu;
        private ToolStripItem taskPropertiesItem;
        private ToolStripItem taskIndentItem;
        private ToolStripItem taskOutdentItem;
        private ToolStripItem taskDeleteItem;
        private ToolStripItem linkDeleteItem;
        private ToolStripItem linkPropertiesItem;
        /// <summary>
        /// The task or link under the last right-click. It is kept after the menu closes and is
        /// replaced only by the next right-click on a task or link.
        /// </summary>
        private Task contextTask;
        private Link contextLink;

        /// <summary>
        /// The base constructor has already built the header menu; both item menus are built here
        /// once and reused for every right-click.
        /// </summary>
        public GanttTimelineContextMenuSupport()
            : base()
        {
            this.taskClick = new GanttTaskMouseEventHandler(this.timeline_TaskClick);
            this.linkClick = new GanttLinkMouseEventHandler(this.timeline_LinkClick);
            CreateTaskContextMenu();
            CreateLinkContextMenu();
        }

        #region Properties

        /// <summary>
        /// This hides the base Timeline rather than overriding it. An assignment made through a
        /// TimelineContextMenuSupport reference therefore hooks only header clicks, not task or
        /// link clicks.
        /// </summary>
        public new GGanttTimeline Timeline
        {
            get { return this.timeline; }
            set
            {
                // There is no equality check here: assigning the same timeline again detaches and
                // then reattaches the handlers, which leaves exactly one subscription each.
                if (this.timeline != null)
                {
                    this.timeline.TaskClick -= this.taskClick;
                    this.timeline.LinkClick -= this.linkClick;
                }
                this.timeline = value;
                // The base setter moves its own HeaderClick subscription and raises
                // OnTimelineChanged.
                base.Timeline = value;
                if (this.timeline != null)
                {
                    this.timeline.TaskClick += this.taskClick;
                    this.timeline.LinkClick += this.linkClick;
                }
            }
        }

        /// <summary>
        /// The grid is read through sheetSupport, so reading this before SheetSupport is assigned
        /// throws a NullReferenceException.
        /// </summary>
        protected GDataTreeView DataGridView
        {
            get { return this.sheetSupport.DataGridView; }
        }

        public GanttSheetSupport SheetSupport
        {
            get { return this.sheetSupport; }
            set { this.sheetSupport = value; }
        }

        #endregion

        #region Methods

        private void CreateLinkContextMenu()
        {
            this.linkContextMenu = new ContextMenuStrip();
            // Items.Add returns the created item, which is kept so that its Enabled state can be
            // changed before each showing.
            this.linkDeleteItem = this.linkContextMenu.Items.Add(Resources.Text_DeleteLink);
            this.linkDeleteItem.Click += new EventHandler(this.linkDeleteItem_Click);
            this.linkContextMenu.Items.Add(new ToolStripSeparator());
            this.linkPropertiesItem = this.linkContextMenu.Items.Add(StandardCommandTexts.Properties + "...");
            this.linkPropertiesItem.Image = StandardImages.Properties;
            this.linkPropertiesItem.Click += new EventHandler(this.linkPropertiesItem_Click);
        }

        private void CreateTaskContextMenu()
        {
            this.taskContextMenu = new ContextMenuStrip();
            this.taskIndentItem = this.taskContextMenu.Items.Add(Resources.Text_IndentTask);
            this.taskIndentItem.Image = StandardImages.Indent;
            this.taskIndentItem.Click += new EventHandler(this.taskIndentItem_Click);
            this.taskOutdentItem = this.taskContextMenu.Items.Add(Resources.Text_OutdentTask);
            this.taskOutdentItem.Image = StandardImages.Outdent;
            this.taskOutdentItem.Click += new EventHandler(this.taskOutdentItem_Click);
            this.taskContextMenu.Items.Add(new ToolStripSeparator());
            this.taskDeleteItem = this.taskContextMenu.Items.Add(Resources.Text_DeleteTask);
            this.taskDeleteItem.Click += new EventHandler(this.taskDeleteItem_Click);
            this.taskContextMenu.Items.Add(new ToolStripSeparator());
            this.taskPropertiesItem = this.taskContextMenu.Items.Add(StandardCommandTexts.Properties + "...");
            this.taskPropertiesItem.Image = StandardImages.Properties;
            this.taskPropertiesItem.Click += new EventHandler(this.taskPropertiesItem_Click);
        }

        /// <summary>
        /// The edit items are enabled only when the timeline is not read-only, and the task items
        /// copy the value just written to linkDeleteItem. Properties stays enabled so a read-only
        /// task can still be viewed.
        /// </summary>
        private void OnShowTaskContextMenu(GanttTaskMouseEventArgs e)
        {
            this.linkDeleteItem.Enabled = !timeline.ReadOnly;
            taskDeleteItem.Enabled = linkDeleteItem.Enabled;
            taskIndentItem.Enabled = linkDeleteItem.Enabled;
            taskOutdentItem.Enabled = linkDeleteItem.Enabled;
            taskPropertiesItem.Enabled = true;
            // Location is in timeline client coordinates, so it is converted to screen coordinates
            // for Show.
            taskContextMenu.Show(this.timeline.PointToScreen(e.Location));
        }

        #endregion

        #region Events

        /// <summary>
        /// Enabled toggles only the editing items and leaves the Properties items as they are; the
        /// click handlers also check Enabled again.
        /// </summary>
        protected override void OnEnabledChanged()
        {
            base.OnEnabledChanged();
            this.linkDeleteItem.Enabled = this.Enabled;
            this.taskDeleteItem.Enabled = this.Enabled;
            this.taskIndentItem.Enabled = this.Enabled;
            this.taskOutdentItem.Enabled = this.Enabled;
        }

        #endregion

        #region Timeline events

        private void timeline_TaskClick(object sender, GanttTaskMouseEventArgs e)
        {
            // The button flags are masked, so any click that includes the right button counts.
            // Items that are not a Task are ignored and no menu opens.
            if ((e.Button & MouseButtons.Right) > 0)
            {
                Task t = e.Task as Task;
                if (t != null)
                {
                    this.contextTask = t;
                    this.OnShowTaskContextMenu(e);
                }
            }
        }

        private void timeline_LinkClick(object sender, GanttLinkMouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Right) > 0)
            {
                Link link = e.Link as Link;
                if (link != null)
                {
                    this.contextLink = link;
                    // Only the delete item depends on ReadOnly; the Properties item stays
                    // available.
                    this.linkDeleteItem.Enabled = !timeline.ReadOnly;
                    this.linkContextMenu.Show(this.timeline.PointToScreen(e.Location));
                }
            }
        }

        #endregion

        #region Popup menu events

        private void linkPropertiesItem_Click(object sender, EventArgs e)
        {
            if (this.contextLink != null)
            {
                ClientForms.ShowLink(this.contextLink);
            }
        }

        private void linkDeleteItem_Click(object sender, EventArgs e)
        {
            // The check is repeated at click time because Enabled or ReadOnly may have changed
            // while the menu was open.
            if (!Enabled || timeline.ReadOnly)
            {
                return;
            }

            if (this.contextLink != null)
            {
                // When confirmation is on, only Yes deletes; No, Cancel or closing the box leaves
                // the link in place.
                if (this.sheetSupport.ConfirmDelete)
                {
                    string s = string.Format(Resources.Text_DeleteLinkConfirm, contextLink.Predecessor.ToString(), contextLink.Successor.ToString());
                    if (FormMessages.Question(s, MessageBoxButtons.YesNoCancel) != DialogResult.Yes)
                    {
                        return;
                    }
                }
                // The link is deleted by removing it from its successor's Predecessors collection.
                contextLink.Successor.Predecessors.Remove(contextLink);
            }
        }

        private void taskPropertiesItem_Click(object sender, EventArgs e)
        {
            if (this.contextTask != null)
            {
                ClientForms.ShowTask(this.contextTask);
            }
        }

        private void taskDeleteItem_Click(object sender, EventArgs e)
        {
            if (!Enabled)
            {
                return;
            }

            if (this.contextTask != null)
            {
                // Deselecting a row removes it from SelectedRows, so clearing index 0 repeatedly
                // empties the selection. DeleteSelectedRows then acts on the context task's row
                // alone.
                while (this.DataGridView.SelectedRows.Count > 0)
                {
                    this.DataGridView.SelectedRows[0].Selected = false;
                }
                // This relies on the task's Index matching its row index in the grid.
                DataGridViewRow row = this.DataGridView.Rows[contextTask.Index];
                row.Selected = true;
                this.sheetSupport.DeleteSelectedRows();
            }
        }

        private void taskOutdentItem_Click(object sender, EventArgs e)
        {
            this.IndentOutdentTask(false);
        }

        /// <summary>
        /// Shared by the indent and outdent items: true indents and false outdents, each on a
        /// one-row array holding the context task's row. It does nothing when Enabled is false or
        /// no task has been right-clicked.
        /// </summary>
        private void IndentOutdentTask(bool indent)
        {
            if (!Enabled)
            {
                return;
            }
            if (this.contextTask != null)
            {
                DataGridViewRow row = this.DataGridView.Rows[contextTask.Index];
                DataGridViewRow[] rows = new DataGridViewRow[] { row };
                if (indent)
                {
                    this.sheetSupport.IndentRows(rows);
                }
                else
                {
                    this.sheetSupport.OutdentRows(rows);
                }
            }
        }

        private void taskIndentItem_Click(object sender, EventArgs e)
        {
            this.IndentOutdentTask(true);
        }

        #endregion
    }
}
