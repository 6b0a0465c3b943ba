/*
 * Provides a right-click menu on a timeline header with zoom and timescale-size commands. Setting
 * Timeline moves the HeaderClick subscription to the new timeline. A right-click then shows the
 * menu at the cursor, and each item changes the timeline's TimescaleZoom or TimescaleSize by a
 * fixed step. Subclasses extend it through the virtual OnEnabledChanged, OnTimelineChanged and
 * OnShowHeaderContextMenu hooks.
 */
using System;
using System.Windows.Forms;
using Velrotor.Data;
using Velrotor.Forms.Controls.Grids;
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
    public class TimelineContextMenuSupport
    {
        private MouseEventHandler headerClick;
        /// <summary>
        /// Starts true. The header commands here do not check it; subclasses react to changes
        /// through OnEnabledChanged.
        /// </summary>
        private bool enabled;
        private GTimeline timeline;
        private ContextMenuStrip headerContextMenu;

        public TimelineContextMenuSupport()
        {
            this.headerClick = new MouseEventHandler(this.timeline_HeaderClick);
            this.enabled = true;
            this.CreateHeaderContextMenu();
        }

        #region Properties

        public bool Enabled
        {
            get { return this.enabled; }
            set
            {
                // OnEnabledChanged is raised only when the value actually changes.
                if (this.enabled != value)
                {
                    this.enabled = value;
                    this.OnEnabledChanged();
                }
            }
        }

        public GTimeline Timeline
        {
            get { return this.timeline; }
            set
            {
                // Skipping an unchanged value keeps a single HeaderClick subscription and avoids
                // an extra OnTimelineChanged call.
                if (this.timeline != value)
                {
                    if (this.timeline != null)
                    {
                        this.timeline.HeaderClick -= this.headerClick;
                    }
                    this.timeline = value;
                    if (this.timeline != null)
                    {
                        this.timeline.HeaderClick += this.headerClick;
                    }
                    this.OnTimelineChanged();
                }
            }
        }

        #endregion

        private void CreateHeaderContextMenu()
        {
            this.headerContextMenu = new ContextMenuStrip();
            ToolStripMenuItem zoomInItem = new ToolStripMenuItem(StandardCommandTexts.ZoomIn, StandardImages.ZoomIn);
            ToolStripMenuItem zoomOutItem = new ToolStripMenuItem(StandardCommandTexts.ZoomOut, StandardImages.ZoomOut);
            ToolStripMenuItem sizeIncreaseItem = new ToolStripMenuItem(Resources.Text_IncreaseSize);
            ToolStripMenuItem sizeDecreaseItem = new ToolStripMenuItem(Resources.Text_DecreaseSize);
            this.headerContextMenu.Items.Add(zoomInItem);
            this.headerContextMenu.Items.Add(zoomOutItem);
            this.headerContextMenu.Items.Add(sizeIncreaseItem);
            this.headerContextMenu.Items.Add(sizeDecreaseItem);
            zoomInItem.Click += new EventHandler(this.zoomInItem_Click);
            zoomOutItem.Click += new EventHandler(this.zoomOutItem_Click);
            sizeIncreaseItem.Click += new EventHandler(this.sizeIncreaseItem_Click);
            sizeDecreaseItem.Click += new EventHandler(this.sizeDecreaseItem_Click);
        }

        #region Events

        protected virtual void OnEnabledChanged()
        {
        }

        protected virtual void OnTimelineChanged()
        {
        }

        /// <summary>
        /// Needs Timeline to be set, which holds when this is called from the header click handler.
        /// </summary>
        protected virtual void OnShowHeaderContextMenu(MouseEventArgs e)
        {
            headerContextMenu.Show(timeline.PointToScreen(e.Location));
        }

        #endregion

        #region Timeline events

        private void timeline_HeaderClick(object sender, MouseEventArgs e)
        {
            // Only the right-button bit is tested, so a click with other buttons also held still
            // opens the menu.
            if ((e.Button & MouseButtons.Right) == MouseButtons.Right)
            {
                this.OnShowHeaderContextMenu(e);
            }
        }

        #endregion

        #region Popup menu events

        /// <summary>
        /// Zoom out raises TimescaleZoom by one and zoom in lowers it, so a smaller value means a
        /// closer zoom; no bounds are applied here.
        /// </summary>
        private void zoomOutItem_Click(object sender, EventArgs e)
        {
            this.timeline.TimescaleZoom += 1;
        }

        private void zoomInItem_Click(object sender, EventArgs e)
        {
            this.timeline.TimescaleZoom -= 1;
        }

        /// <summary>
        /// Size changes by 0.1 per click; for example, 1.0 becomes 0.9 on decrease and 1.1 on
        /// increase. No limits are applied here.
        /// </summary>
        private void sizeDecreaseItem_Click(object sender, EventArgs e)
        {
            this.timeline.TimescaleSize -= 0.1;
        }

        private void sizeIncreaseItem_Click(object sender, EventArgs e)
        {
            this.timeline.TimescaleSize += 0.1;
        }

        #endregion
    }
}
