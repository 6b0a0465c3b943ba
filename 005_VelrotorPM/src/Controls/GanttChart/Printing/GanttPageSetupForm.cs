/*
 * Shows a modal page-setup dialog that edits a GanttPrintDocument's style flags and its default
 * page settings. Setting Document copies the document's values into the controls, and OnLoad
 * copies them again, so Document must be set before the form is shown. Edits reach the document
 * only when the form closes with DialogResult.OK, so cancelling leaves it untouched. While the
 * dialog is open, the orientation control keeps the margins control's landscape flag in step.
 */
using System.ComponentModel;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;
using Velrotor.Globalization;
using Velrotor.PM.Properties;
using Velrotor.Forms.Printing;

namespace Velrotor.PM.Controls.GanttChart.Printing
{
    public class GanttPageSetupForm : Form
    {
        private IContainer components  = null;
        private Button buttonOK      = null;
        private Button buttonCancel  = null;
        private Panel panel1         = null;
        private Button buttonHelp = null;
        private Panel panel2         = null;
        private Forms.Controls.GGroupBox groupTransform = null;
        private Forms.Controls.GNumericUpDown editScale = null;
        private Label labelScale               = null;
        private TabControl tabControl1         = null;
        private TabPage tabGeneral             = null;
        private Forms.Controls.GGroupBox groupOrientation = null;
        private TabPage tabMargins             = null;
        private Forms.Controls.GGroupBox groupPaper = null;
        private ComboBox editPaperSize = null;
        private Label labelPaperSize       = null;
        private TabPage tabChart               = null;
        private CheckBox checkPrintAllSheetColumns = null;
        private CheckBox checkPrintLegend      = null;
        private PageMarginsControl pageMargins = null;
        private CheckBox checkFitToPageWidth = null;
        private PaperOrientationControl paperOrientation = null;
        private Forms.Controls.GGroupBox groupSheet = null;
        private CheckBox checkPrintPageSummary = null;
        private CheckBox checkPrintPageBorder = null;
        /// <summary>
        /// Null until Document is set; FillControls and OnFormClosed use it without a null check.
        /// </summary>
        private GanttPrintDocument document = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout with English captions that the constructor then replaces. The scale
        /// box takes 0.5 to 2 in steps of 0.1 and shows values with format "P0", so 0.5 shows as
        /// 50%. The legend check box is hidden, but its value is still read and written back.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.tabMargins = new System.Windows.Forms.TabPage();
            this.tabChart = new System.Windows.Forms.TabPage();
            this.checkPrintLegend = new System.Windows.Forms.CheckBox();
            this.groupPaper = new Velrotor.Forms.Controls.GGroupBox();
            this.editPaperSize = new System.Windows.Forms.ComboBox();
            this.labelPaperSize = new System.Windows.Forms.Label();
            this.groupOrientation = new Velrotor.Forms.Controls.GGroupBox();
            this.paperOrientation = new Velrotor.Forms.Printing.PaperOrientationControl();
            this.groupTransform = new Velrotor.Forms.Controls.GGroupBox();
            this.checkFitToPageWidth = new System.Windows.Forms.CheckBox();
            this.editScale = new Velrotor.Forms.Controls.GNumericUpDown();
            this.labelScale = new System.Windows.Forms.Label();
            this.pageMargins = new Velrotor.Forms.Printing.PageMarginsControl();
            this.groupSheet = new Velrotor.Forms.Controls.GGroupBox();
            this.checkPrintPageSummary = new System.Windows.Forms.CheckBox();
            this.checkPrintPageBorder = new System.Windows.Forms.CheckBox();
            this.checkPrintAllSheetColumns = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.tabMargins.SuspendLayout();
            this.tabChart.SuspendLayout();
            this.groupPaper.SuspendLayout();
            this.groupOrientation.SuspendLayout();
            this.groupTransform.SuspendLayout();
            this.groupSheet.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(274, 8);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(355, 8);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonHelp);
            this.panel1.Controls.Add(this.buttonOK);
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 296);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(442, 43);
            this.panel1.TabIndex = 1;
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonHelp.Location = new System.Drawing.Point(12, 8);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 0;
            this.buttonHelp.Text = "Help";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tabControl1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(7);
            this.panel2.Size = new System.Drawing.Size(442, 296);
            this.panel2.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabGeneral);
            this.tabControl1.Controls.Add(this.tabMargins);
            this.tabControl1.Controls.Add(this.tabChart);
            this.tabControl1.Location = new System.Drawing.Point(10, 10);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(422, 286);
            this.tabControl1.TabIndex = 2;
            // 
            // tabGeneral
            // 
            this.tabGeneral.BackColor = System.Drawing.SystemColors.Control;
            this.tabGeneral.Controls.Add(this.groupPaper);
            this.tabGeneral.Controls.Add(this.groupOrientation);
            this.tabGeneral.Controls.Add(this.groupTransform);
            this.tabGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabGeneral.Size = new System.Drawing.Size(414, 260);
            this.tabGeneral.TabIndex = 0;
            this.tabGeneral.Text = "General";
            // 
            // tabMargins
            // 
            this.tabMargins.BackColor = System.Drawing.SystemColors.Control;
            this.tabMargins.Controls.Add(this.pageMargins);
            this.tabMargins.Location = new System.Drawing.Point(4, 22);
            this.tabMargins.Name = "tabMargins";
            this.tabMargins.Padding = new System.Windows.Forms.Padding(7);
            this.tabMargins.Size = new System.Drawing.Size(414, 260);
            this.tabMargins.TabIndex = 1;
            this.tabMargins.Text = "Margins";
            // 
            // tabChart
            // 
            this.tabChart.BackColor = System.Drawing.SystemColors.Control;
            this.tabChart.Controls.Add(this.groupSheet);
            this.tabChart.Controls.Add(this.checkPrintLegend);
            this.tabChart.Location = new System.Drawing.Point(4, 22);
            this.tabChart.Name = "tabChart";
            this.tabChart.Padding = new System.Windows.Forms.Padding(3);
            this.tabChart.Size = new System.Drawing.Size(414, 260);
            this.tabChart.TabIndex = 2;
            this.tabChart.Text = "Chart";
            // 
            // checkPrintLegend
            // 
            this.checkPrintLegend.AutoSize = true;
            this.checkPrintLegend.Location = new System.Drawing.Point(16, 159);
            this.checkPrintLegend.Name = "checkPrintLegend";
            this.checkPrintLegend.Size = new System.Drawing.Size(82, 17);
            this.checkPrintLegend.TabIndex = 1;
            this.checkPrintLegend.Text = "Print legend";
            this.checkPrintLegend.UseVisualStyleBackColor = true;
            this.checkPrintLegend.Visible = false;
            // 
            // groupPaper
            // 
            this.groupPaper.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupPaper.Controls.Add(this.editPaperSize);
            this.groupPaper.Controls.Add(this.labelPaperSize);
            this.groupPaper.Location = new System.Drawing.Point(6, 81);
            this.groupPaper.Name = "groupPaper";
            this.groupPaper.Padding = new System.Windows.Forms.Padding(7, 15, 7, 7);
            this.groupPaper.Size = new System.Drawing.Size(402, 49);
            this.groupPaper.TabIndex = 3;
            this.groupPaper.Text = "Paper";
            // 
            // editPaperSize
            // 
            this.editPaperSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.editPaperSize.FormattingEnabled = true;
            this.editPaperSize.Location = new System.Drawing.Point(84, 17);
            this.editPaperSize.Name = "editPaperSize";
            this.editPaperSize.Size = new System.Drawing.Size(155, 21);
            this.editPaperSize.TabIndex = 1;
            // 
            // labelPaperSize
            // 
            this.labelPaperSize.AutoSize = true;
            this.labelPaperSize.Location = new System.Drawing.Point(10, 20);
            this.labelPaperSize.Name = "labelPaperSize";
            this.labelPaperSize.Size = new System.Drawing.Size(59, 13);
            this.labelPaperSize.TabIndex = 0;
            this.labelPaperSize.Text = "Paper size:";
            // 
            // groupOrientation
            // 
            this.groupOrientation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupOrientation.Controls.Add(this.paperOrientation);
            this.groupOrientation.Location = new System.Drawing.Point(6, 6);
            this.groupOrientation.Name = "groupOrientation";
            this.groupOrientation.Padding = new System.Windows.Forms.Padding(7, 15, 7, 7);
            this.groupOrientation.Size = new System.Drawing.Size(402, 69);
            this.groupOrientation.TabIndex = 2;
            this.groupOrientation.Text = "Orientation";
            // 
            // paperOrientation
            // 
            this.paperOrientation.ImageBeforeText = true;
            this.paperOrientation.Landscape = false;
            this.paperOrientation.Location = new System.Drawing.Point(10, 18);
            this.paperOrientation.Name = "paperOrientation";
            this.paperOrientation.Padding = new System.Windows.Forms.Padding(3);
            this.paperOrientation.Size = new System.Drawing.Size(382, 50);
            this.paperOrientation.Spacing = 0;
            this.paperOrientation.TabIndex = 0;
            this.paperOrientation.VerticalButtons = false;
            this.paperOrientation.LandscapeChanged += new System.EventHandler(this.paperOrientation_LandscapeChanged);
            // 
            // groupTransform
            // 
            this.groupTransform.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupTransform.Controls.Add(this.checkFitToPageWidth);
            this.groupTransform.Controls.Add(this.editScale);
            this.groupTransform.Controls.Add(this.labelScale);
            this.groupTransform.Location = new System.Drawing.Point(6, 136);
            this.groupTransform.Name = "groupTransform";
            this.groupTransform.Padding = new System.Windows.Forms.Padding(7, 15, 7, 7);
            this.groupTransform.Size = new System.Drawing.Size(402, 109);
            this.groupTransform.TabIndex = 1;
            this.groupTransform.Text = "Transform";
            // 
            // checkFitToPageWidth
            // 
            this.checkFitToPageWidth.AutoSize = true;
            this.checkFitToPageWidth.Location = new System.Drawing.Point(13, 44);
            this.checkFitToPageWidth.Name = "checkFitToPageWidth";
            this.checkFitToPageWidth.Size = new System.Drawing.Size(104, 17);
            this.checkFitToPageWidth.TabIndex = 1;
            this.checkFitToPageWidth.Text = "Fit to page width";
            this.checkFitToPageWidth.UseVisualStyleBackColor = true;
            // 
            // editScale
            // 
            this.editScale.AllowNull = false;
            this.editScale.ErrorMessage = null;
            this.editScale.Format = "P0";
            this.editScale.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.editScale.Location = new System.Drawing.Point(84, 18);
            this.editScale.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.editScale.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.editScale.Name = "editScale";
            this.editScale.NumberStyle = System.Globalization.NumberStyles.Any;
            this.editScale.Size = new System.Drawing.Size(63, 20);
            this.editScale.TabIndex = 0;
            this.editScale.Value = null;
            // 
            // labelScale
            // 
            this.labelScale.AutoSize = true;
            this.labelScale.Location = new System.Drawing.Point(10, 20);
            this.labelScale.Name = "labelScale";
            this.labelScale.Size = new System.Drawing.Size(37, 13);
            this.labelScale.TabIndex = 0;
            this.labelScale.Text = "Scale:";
            // 
            // pageMargins
            // 
            this.pageMargins.Landscape = false;
            this.pageMargins.Location = new System.Drawing.Point(10, 10);
            this.pageMargins.Margins = new System.Drawing.Printing.Margins(100, 100, 100, 100);
            this.pageMargins.MaximumMargins = new System.Drawing.Printing.Margins(500, 500, 500, 500);
            this.pageMargins.Name = "pageMargins";
            this.pageMargins.Size = new System.Drawing.Size(325, 206);
            this.pageMargins.TabIndex = 0;
            // 
            // groupSheet
            // 
            this.groupSheet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupSheet.Controls.Add(this.checkPrintPageSummary);
            this.groupSheet.Controls.Add(this.checkPrintPageBorder);
            this.groupSheet.Controls.Add(this.checkPrintAllSheetColumns);
            this.groupSheet.Location = new System.Drawing.Point(6, 6);
            this.groupSheet.Name = "groupSheet";
            this.groupSheet.Padding = new System.Windows.Forms.Padding(7, 15, 7, 7);
            this.groupSheet.Size = new System.Drawing.Size(402, 115);
            this.groupSheet.TabIndex = 3;
            this.groupSheet.Text = "Sheet";
            // 
            // checkPrintPageSummary
            // 
            this.checkPrintPageSummary.AutoSize = true;
            this.checkPrintPageSummary.Location = new System.Drawing.Point(10, 64);
            this.checkPrintPageSummary.Name = "checkPrintPageSummary";
            this.checkPrintPageSummary.Size = new System.Drawing.Size(118, 17);
            this.checkPrintPageSummary.TabIndex = 4;
            this.checkPrintPageSummary.Text = "Print page summary";
            this.checkPrintPageSummary.UseVisualStyleBackColor = true;
            // 
            // checkPrintPageBorder
            // 
            this.checkPrintPageBorder.AutoSize = true;
            this.checkPrintPageBorder.Location = new System.Drawing.Point(10, 41);
            this.checkPrintPageBorder.Name = "checkPrintPageBorder";
            this.checkPrintPageBorder.Size = new System.Drawing.Size(107, 17);
            this.checkPrintPageBorder.TabIndex = 3;
            this.checkPrintPageBorder.Text = "Print page border";
            this.checkPrintPageBorder.UseVisualStyleBackColor = true;
            // 
            // checkPrintAllSheetColumns
            // 
            this.checkPrintAllSheetColumns.AutoSize = true;
            this.checkPrintAllSheetColumns.Location = new System.Drawing.Point(10, 18);
            this.checkPrintAllSheetColumns.Name = "checkPrintAllSheetColumns";
            this.checkPrintAllSheetColumns.Size = new System.Drawing.Size(131, 17);
            this.checkPrintAllSheetColumns.TabIndex = 2;
            this.checkPrintAllSheetColumns.Text = "Print all sheet columns";
            this.checkPrintAllSheetColumns.UseVisualStyleBackColor = true;
            // 
            // GanttPageSetupForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(442, 339);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GanttPageSetupForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Page Setup";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabGeneral.ResumeLayout(false);
            this.tabMargins.ResumeLayout(false);
            this.tabChart.ResumeLayout(false);
            this.tabChart.PerformLayout();
            this.groupPaper.ResumeLayout(false);
            this.groupPaper.PerformLayout();
            this.groupOrientation.ResumeLayout(false);
            this.groupTransform.ResumeLayout(false);
            this.groupTransform.PerformLayout();
            this.groupSheet.ResumeLayout(false);
            this.groupSheet.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Replaces the layout captions with localized resource texts, adding a trailing colon to
        /// the two field labels.
        /// </summary>
        public GanttPageSetupForm()
        {
            this.InitializeComponent();
            this.Text                     = Resources.Text_PageSetup;
            this.buttonOK.Text            = StandardCommandTexts.OK;
            this.buttonCancel.Text        = StandardCommandTexts.Cancel;
            this.buttonHelp.Text          = StandardCommandTexts.Help;
            this.groupTransform.Text      = Resources.Text_Transformation;
            this.groupOrientation.Text    = Resources.Text_Orientation;
            this.groupPaper.Text          = Resources.Text_Paper;
            this.groupSheet.Text          = Resources.Text_Sheet;
            this.tabGeneral.Text          = StandardCommandTexts.General;
            this.tabMargins.Text          = Resources.Text_Margins;
            this.tabChart.Text            = Resources.Text_Chart;
            this.labelScale.Text          = Resources.Text_Scale + ":";
            this.labelPaperSize.Text      = Resources.Text_PaperSize + ":";
            this.checkFitToPageWidth.Text = Resources.Text_FitToPageWidth;
            this.checkPrintAllSheetColumns.Text = Resources.Text_PrintAllSheetColumns;
            this.checkPrintLegend.Text = Resources.Text_PrintLegend;
            this.checkPrintPageBorder.Text = Resources.Text_PrintPageBorder;
            this.checkPrintPageSummary.Text = Resources.Text_PrintPageSummary;
        }

        /// <summary>
        /// Setting a non-null document refills every control at once, and null throws
        /// ArgumentException.
        /// </summary>
        public GanttPrintDocument Document
        {
            get
            {
                return this.document;
            }
            set
            {
                if (value == null)
                    throw new System.ArgumentException();

                this.document = value;
                this.FillControls();
            }
        }

        /// <summary>
        /// Runs on each Document assignment and again in OnLoad, so every step must be repeatable.
        /// The style's Scale is converted to decimal for the spin box, so 0.75 shows as 75%.
        /// </summary>
        private void FillControls()
        {
            this.editScale.Value                = System.Convert.ToDecimal(this.document.Style.Scale);
            this.checkPrintLegend.Checked       = this.document.Style.PrintLegend;
            this.checkPrintPageBorder.Checked   = this.document.Style.ShowPageBorder;
            this.checkPrintPageSummary.Checked  = this.document.Style.ShowSummary;
            this.checkPrintAllSheetColumns.Checked = this.document.Style.PrintAllSheetColumns;
            this.checkFitToPageWidth.Checked    = this.document.Style.FitToPageWidth;
            this.paperOrientation.Landscape     = this.document.DefaultPageSettings.Landscape;

            // Clearing first keeps the second run from adding every paper size twice.
            this.editPaperSize.Items.Clear();
            this.editPaperSize.DisplayMember = "PaperName";
            this.editPaperSize.ValueMember = "Kind";

            // The size is found by its name, since many sizes may share a Kind (Custom). If none
            // match, nothing is selected.
            string paperName = this.document.DefaultPageSettings.PaperSize.PaperName;
            // Adds each of the printer's paper sizes and selects the one whose name matches. If
            // several share that name, the last one wins.
            foreach(PaperSize paperSize in this.document.DefaultPageSettings.PrinterSettings.PaperSizes)
            {
                this.editPaperSize.Items.Add(paperSize);
                if (paperSize.PaperName == paperName)
                    this.editPaperSize.SelectedItem = paperSize;
            }

            // The margins control takes its landscape flag from the orientation control set above,
            // not straight from the page settings.
            this.pageMargins.Margins = this.document.DefaultPageSettings.Margins;
            this.pageMargins.Landscape = this.paperOrientation.Landscape;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            this.FillControls();

        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            // Closing by Cancel, the close box or any result other than OK writes nothing back.
            if (this.DialogResult != DialogResult.OK)
                return;

            // Writes the style values back in the same fields FillControls read them from. The
            // decimal scale is converted back to float.
            this.document.Style.Scale = System.Convert.ToSingle(this.editScale.Value);
            this.document.Style.PrintAllSheetColumns = this.checkPrintAllSheetColumns.Checked;
            this.document.Style.PrintLegend = this.checkPrintLegend.Checked;
            this.document.Style.ShowPageBorder = this.checkPrintPageBorder.Checked;
            this.document.Style.ShowSummary = this.checkPrintPageSummary.Checked;
            this.document.Style.FitToPageWidth = this.checkFitToPageWidth.Checked;

            // Stores the PaperSize object itself, taken from the printer's collection, rather than
            // its Kind.
            this.document.DefaultPageSettings.PaperSize = this.editPaperSize.SelectedItem as PaperSize;
            this.document.DefaultPageSettings.Margins        = this.pageMargins.Margins;
            this.document.DefaultPageSettings.Landscape = this.paperOrientation.Landscape;
        }

        /// <summary>
        /// Lets the margins control follow the orientation as it is toggled, before anything is
        /// saved.
        /// </summary>
        private void paperOrientation_LandscapeChanged(object sender, System.EventArgs e)
        {
            this.pageMargins.Landscape = this.paperOrientation.Landscape;
        }

        /// <summary>
        /// Raises the form's HelpButtonClicked event with fresh CancelEventArgs, so any help shown
        /// comes from that event's subscribers.
        /// </summary>
        private void buttonHelp_Click(object sender, System.EventArgs e)
        {
            this.OnHelpButtonClicked(new CancelEventArgs());
        }
    }
}
