/*
 * Edits one Task in a modal dialog. The caller sets Task, and optionally InitialTabIndex, before
 * showing the form. OnLoad copies the task's values into the controls, and OnFormClosed writes
 * them back only when the dialog ends with OK. A task with children gets a mostly read-only view:
 * its Resources tab is removed and its dates appear in read-only text boxes. A task without
 * children also edits its assignments, through a separate list that replaces the task's own
 * assignments on OK.
 */
namespace Velrotor.ProjectManager.Forms {
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

    using Velrotor.Data;
    using Velrotor.Forms.Controls.Grids;
    using Velrotor.Globalization;
    using Velrotor.PM.Model;
    using Velrotor.ProjectManager.Forms.Controls;
	using Velrotor.ProjectManager.Util;

    public partial class TaskForm : Form {

        /// <summary>
        /// Must be set before the form loads, because OnLoad and OnFormClosed dereference it with
        /// no null check.
        /// </summary>
        private Task            task;
        /// <summary>
        /// Created only for tasks without children, so it stays null when the task has children.
        /// Edits go to this list and not to task.Assignments, so Cancel leaves the task's
        /// assignments as they were.
        /// </summary>
        private AssignmentList  newAssignments;

		private DGVSupport              support;
		private DGVContextMenuSupport   contextMenuSupport;

		public TaskForm() {
			InitializeComponent();

			// Keeps the grid to the designer's four columns, which bind to assignment properties
			// through DataPropertyName.
			editAssignments.AutoGenerateColumns = false;

			support = new DGVSupport();
			support.DataGridView = editAssignments;

		    contextMenuSupport = new DGVContextMenuSupport();
		    contextMenuSupport.DataGridView = editAssignments;
		    contextMenuSupport.Support = support;
		    contextMenuSupport.AllowUserToInsertRows = false;
		}

        #region Interface

        internal Task Task {
            get { return task; }
            set { task = value; }
        }

        /// <summary>
        /// Reads and writes the tab control directly, so a value set before showing picks the tab
        /// that opens first.
        /// </summary>
        internal int InitialTabIndex {
            get { return tabControl1.SelectedIndex; }
            set { tabControl1.SelectedIndex = value; }
        }

        #endregion

        #region Form Events

        protected override void OnLoad(EventArgs e) {
            this.Text = Velrotor.ProjectManager.Properties.Resources.Text_Task + " - " + task.ToString();

            tabGeneral.Text = StandardCommandTexts.General;
            tabResources.Text = Velrotor.ProjectManager.Properties.Resources.Text_Resources;

            buttonOK.Text = StandardCommandTexts.OK;
            buttonOK.DialogResult = DialogResult.OK;
            buttonCancel.Text = StandardCommandTexts.Cancel;
            buttonCancel.DialogResult = DialogResult.Cancel;

			labelName.Text = StandardNouns.Name + ":";
			labelLength.Text = Velrotor.ProjectManager.Properties.Resources.Text_Length + ":";
            labelStart.Text = StandardNouns.Start + ":";
			labelFinish.Text = StandardNouns.Finish + ":";
			labelProgress.Text = Velrotor.ProjectManager.Properties.Resources.Text_Progress + ":";
			labelCost.Text = Velrotor.ProjectManager.Properties.Resources.Text_Cost + ":";
			labelWork.Text = Velrotor.ProjectManager.Properties.Resources.Text_Work + ":";
            editIsMilestone.Text = Velrotor.ProjectManager.Properties.Resources.Text_MarkTaskMilestone;
            editIsCritical.Text = Velrotor.ProjectManager.Properties.Resources.Text_MarkTaskCritical;

			groupDetails.Text = Velrotor.ProjectManager.Properties.Resources.Text_Details;
			groupNotes.Text = Velrotor.ProjectManager.Properties.Resources.Text_Notes;

			columnResource.HeaderText = Velrotor.ProjectManager.Properties.Resources.Text_Resource;
			columnUnits.HeaderText = Velrotor.ProjectManager.Properties.Resources.Text_Units;
			columnEstimatedCost.HeaderText = Velrotor.ProjectManager.Properties.Resources.Text_EstimatedCost;
			columnEstimatedWork.HeaderText = Velrotor.ProjectManager.Properties.Resources.Text_EstimatedWork;

            editName.Text = task.Name;
            editNotes.Text = task.Notes;
            editStart.Value = task.Start;
            editFinish.Value = task.Finish;
            editLength.Value = task.Length.Clone() as Length;
            editWork.Value = task.Work.Clone() as Work;
            editCost.Value = task.Cost;
            editProgress.Value = task.Progress;
            editIsMilestone.Checked = task.IsMilestone;
            editIsCritical.Checked = task.IsCritical;
            editNotes.Text = task.Notes;

            // The read-only text boxes sit at the same positions as the date pickers. This branch
            // hides the pickers and shows the text boxes; the else branch does the reverse.
            if (task.Childs.Count > 0) {
				tabControl1.TabPages.Remove(tabResources);
                editStart.Visible = false;
                editFinish.Visible = false;
                editLength.ReadOnly = true;
                editIsMilestone.ReadOnly = true;
                editIsCritical.ReadOnly = true;
                editCost.ReadOnly = true;
                editProgress.ReadOnly = true;
                editWork.ReadOnly = true;
                editStartRO.Text = DateTimeFormat.ToLongDateString(task.Start);
                editFinishRO.Text = DateTimeFormat.ToLongDateString(task.Finish);

            } else {
                editStart.CustomFormat = DateTimeFormat.LongDateFormat;
                editStart.Format = DateTimePickerFormat.Custom;
            
                editFinish.CustomFormat = DateTimeFormat.LongDateFormat;
                editFinish.Format = DateTimePickerFormat.Custom;

                editStartRO.Visible = false;
                editFinishRO.Visible = false;
				
                // Edit assignments

                newAssignments = new AssignmentList(task);
    			// Each copy keeps only Resource and Units, so the grid rows never refer to the
    			// task's own Assignment objects.
    			foreach (Assignment assignment in task.Assignments) {
                    newAssignments.Add(new Assignment(assignment.Resource, assignment.Units));
                }
                // The Resource column offers the owning project's resources and shows each one by
                // Name.
                columnResource.DataSource = new BindingSource(task.OwnerProject.Resources, null);
                columnResource.DisplayMember = "Name";

                editAssignments.EnableHeadersVisualStyles = Properties.Settings.Default.EnableSheetVisualStyles;
                editAssignments.DataSource = newAssignments;
            }

            base.OnLoad(e);
        }
        
		protected override void OnFormClosing(FormClosingEventArgs e) {
            base.OnFormClosing(e);
        }

		protected override void OnFormClosed(FormClosedEventArgs e) {
			base.OnFormClosed(e);

			// Any other result, such as Cancel or closing the window, discards all edits.
			if (DialogResult != DialogResult.OK)
				return;

			task.Name = editName.Text;
			task.Notes = editNotes.Text;

			// Must match the test in OnLoad, because a task with children has no newAssignments
			// list to read.
			if (task.Childs.Count == 0) {
				task.Start = editStart.Value;
				// Length and Finish are not both written. If the length was changed, only Length
				// is set and any edit to the finish date is ignored. If the length is unchanged,
				// the edited Finish is applied.
				if (!Length.Equals(task.Length, editLength.Value))
					task.Length = editLength.Value;
				else
					task.Finish = editFinish.Value;
				task.Work = editWork.Value;
				// Cost allows null, and Convert.ToDecimal turns a null value into 0, so a cleared
				// cost box is stored as 0.
				task.Cost = Convert.ToDecimal(editCost.Value);
				task.Progress = Convert.ToDecimal(editProgress.Value);
				task.IsMilestone = editIsMilestone.Checked;
				task.IsCritical = editIsCritical.Checked;

				// The task's assignments are replaced rather than merged. Rows with no resource
				// chosen, such as a blank new grid row, are skipped.
				task.Assignments.Clear();
                foreach (Assignment assignment in newAssignments) {
                    if (assignment.Resource == null)
                        continue;
					task.Assignments.Add(new Assignment(assignment.Resource, assignment.Units));
				}
			}
		}

        #endregion

        #region Button Events

        /// <summary>
        /// Opens the help page for task properties with this form as the owner.
        /// </summary>
        private void buttonHelp_Click(object sender, EventArgs e) {
            ClientForms.ShowHelp(this, "Views/Tasks/TaskProperties.html");
        }

        #endregion

    }

}
