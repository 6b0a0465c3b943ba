using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Velrotor.Forms.Controls.Grids.Properties;
using Velrotor.Globalization;

namespace Velrotor.Forms.Controls.Grids
{
	/// <summary>
	/// The "Select Columns" dialog: a checked list of the grid's columns in display order. OK
	/// shows the checked columns and hides the others; Cancel changes nothing.
	/// </summary>
	public class DGVColumnSelector : Form
	{
		#region Fields

		private CheckedListBox columnList;
		private Button buttonOK;
		private Button buttonCancel;

		private DataGridView dataGridView;

		/// <summary>
		/// The column of each list entry, by entry index.
		/// </summary>
		private List<DataGridViewColumn> columns;

		#endregion

		#region Constructors

		public DGVColumnSelector()
		{
			columns = new List<DataGridViewColumn>();
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.columnList = new CheckedListBox();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();

			this.columnList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.columnList.CheckOnClick = true;
			this.columnList.IntegralHeight = false;
			this.columnList.Location = new Point(8, 8);
			this.columnList.Name = "columnList";
			this.columnList.Size = new Size(196, 232);
			this.columnList.TabIndex = 0;

			this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonOK.Location = new Point(48, 248);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = StandardCommandTexts.OK;
			this.buttonOK.Click += new EventHandler(buttonOK_Click);

			this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(129, 248);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = StandardCommandTexts.Cancel;

			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(212, 279);
			this.Controls.Add(this.columnList);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DGVColumnSelector";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = Resources.Text_SelectColumns;
			this.ResumeLayout(false);
		}

		#endregion

		#region Properties

		/// <summary>
		/// The grid whose columns are listed. Each entry shows the column's header text, or its
		/// name when the header is blank, and is checked when the column is visible.
		/// </summary>
		public DataGridView DataGridView
		{
			get { return dataGridView; }
			set
			{
				dataGridView = value;
				columns.Clear();
				columnList.Items.Clear();
				if (dataGridView == null)
					return;

				foreach (DataGridViewColumn column in dataGridView.Columns)
					columns.Add(column);
				columns.Sort(delegate(DataGridViewColumn column1, DataGridViewColumn column2)
				{
					return column1.DisplayIndex.CompareTo(column2.DisplayIndex);
				});

				foreach (DataGridViewColumn column in columns)
				{
					string text = column.HeaderText;
					if (text == null || text.Trim().Length == 0)
						text = column.Name;
					columnList.Items.Add(text, column.Visible);
				}
			}
		}

		#endregion

		#region Event handlers

		private void buttonOK_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < columns.Count; i++)
				columns[i].Visible = columnList.GetItemChecked(i);

			this.DialogResult = DialogResult.OK;
		}

		#endregion
	}
}
