using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Velrotor.PM.Controls.Timeline
{
    /// <summary>
    /// Split container whose splitter is drawn as a raised 3D bar, cannot take focus, and keeps the
    /// left panel's size fixed.
    /// </summary>
    internal class TimelineSplitContainer : SplitContainer
    {
        #region Initialize

        private IContainer components;      // Required by Visual Studio designer

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required by Visual Studio designer
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Constructor.
        /// Initializes a new instance of the TimelineSplitContainer class.
        /// </summary>
        public TimelineSplitContainer()
            : base()
        {
            InitializeComponent();

            DoubleBuffered = true;

            SplitterWidth = 6;
            // On resize Panel1 keeps its size and all gained or lost space goes to Panel2.
            FixedPanel = FixedPanel.Panel1;

            // Clicking the splitter does not move focus away from the panel contents.
            SetStyle(ControlStyles.Selectable, false);

            Size = new Size(300, 300);
            // Size is set first so the distance of 180 fits inside the 300 pixel width.
            SplitterDistance = 180;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Renders the splitter border.
        /// </summary>
        /// <param name="pe">A System.Windows.Forms.PaintEventArgs that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            Rectangle rect = SplitterRectangle;
            // Stretching 5 pixels up and down pushes the top and bottom border lines off the
            // control, so only the side edges show.
            rect.Inflate(0, 5);
            ControlPaint.DrawBorder3D(pe.Graphics, rect, Border3DStyle.RaisedInner);
        }


        /// <summary>
        /// Raises the PaintBackground event.
        /// </summary>
        /// <param name="pe"></param>
        protected override void OnPaintBackground(PaintEventArgs pe)
        {
            base.OnPaintBackground(pe);
        }

        /// <summary>
        /// Raises the Resize event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            try
            {
                base.OnResize(e);
                // Repaints the whole control so the splitter border follows the new size.
                Invalidate();
            }
            catch { }
        }

        #endregion
    }
}
