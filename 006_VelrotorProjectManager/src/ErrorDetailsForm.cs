using System;
using System.Windows.Forms;
using Velrotor.ProjectManager.Properties;
using Velrotor.Globalization;

namespace Velrotor.ProjectManager
{
	/// <summary>
	/// Shows the full text of the exception reported by ErrorForm, read-only, so it can be copied.
	/// </summary>
	public class ErrorDetailsForm : System.Windows.Forms.Form
	{
        private System.Windows.Forms.TextBox editDetails;
        private System.Windows.Forms.Button buttonClose;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		public ErrorDetailsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
        }

        internal string ExceptionString
        {
            get
            {
                return editDetails.Text;
            }
            set
            {
                editDetails.Text = value;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this.Text = Resources.Text_ErrorDetails;
            buttonClose.Text = StandardCommandTexts.Close;
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            editDetails = new System.Windows.Forms.TextBox();
            buttonClose = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // editDetails
            // 
            editDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            editDetails.Location = new System.Drawing.Point(12, 12);
            editDetails.Multiline = true;
            editDetails.Name = "editDetails";
            editDetails.ReadOnly = true;
            editDetails.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            editDetails.Size = new System.Drawing.Size(508, 257);
            editDetails.TabIndex = 0;
            editDetails.WordWrap = false;
            // 
            // buttonClose
            // 
            buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            buttonClose.Location = new System.Drawing.Point(445, 281);
            buttonClose.Name = "buttonClose";
            buttonClose.Size = new System.Drawing.Size(75, 23);
            buttonClose.TabIndex = 1;
            buttonClose.Text = "Close";
            buttonClose.UseVisualStyleBackColor = true;
            // 
            // ErrorDetailsForm
            // 
            AcceptButton = buttonClose;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = buttonClose;
            ClientSize = new System.Drawing.Size(532, 316);
            Controls.Add(editDetails);
            Controls.Add(buttonClose);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ErrorDetailsForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Error Details";
            ResumeLayout(false);
            PerformLayout();

		}
		#endregion
	}
}
