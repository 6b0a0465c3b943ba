/*
 * Shows an error dialog for one exception: a message box with an error icon, a Details button and
 * an Exit button. The caller assigns the Exception property before the form loads. OnLoad then
 * puts the exception's message into a resource text template and sets the localized button
 * captions. The Details button opens a modal ErrorDetailsForm with the full exception text. Exit
 * closes the dialog with DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Velrotor.ProjectManager.Properties;
using Velrotor.ProjectManager.Forms;
using Velrotor.Forms.Controls;
using Velrotor.Globalization;

namespace Velrotor.ProjectManager
{
	public class ErrorForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// May be null. Both the message and the details then show an empty string instead of
        /// failing.
        /// </summary>
        private Exception exception;
        private System.Windows.Forms.Button buttonExit;
        private System.Windows.Forms.PictureBox iconError;
        private System.Windows.Forms.TextBox editMessage;
        private GHorizRule horizRule;
        private System.Windows.Forms.Button buttonDetails;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		public ErrorForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
        }

        /// <summary>
        /// OnLoad reads this only once, so it must be set before the form is shown. A later change
        /// reaches the Details view only.
        /// </summary>
        internal Exception Exception
        {
            get
            {
                return exception;
            }
            set
            {
                exception = value;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this.Text = Application.ProductName;
            
            // With no exception, an empty string goes into the template, so the dialog still shows
            // the surrounding text.
            editMessage.Text = string.Format(Resources.Text_ApplicationErrorMessage, exception != null ? exception.Message : string.Empty);
            iconError.Image = Resources.Icon_Error.ToBitmap();

            buttonDetails.Text = StandardCommandTexts.Details + "...";
            buttonExit.Text = StandardCommandTexts.Exit;
        }
        
		private void buttonDetails_Click(object sender, System.EventArgs e)
		{
            // The using block disposes the details dialog once the modal ShowDialog call returns.
            using (ErrorDetailsForm form = new ErrorDetailsForm())
            {
                form.ExceptionString = exception != null ? exception.ToString() : string.Empty;
                form.ShowDialog();
            }
		}

        /// <summary>
        /// Activated fires each time the dialog regains activation, so focus returns to Exit every
        /// time.
        /// </summary>
        private void ErrorForm_Activated(object sender, System.EventArgs e)
        {
            buttonExit.Focus();
        }

        private void ErrorForm_Shown(object sender, System.EventArgs e)
        {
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
            buttonExit = new System.Windows.Forms.Button();
            iconError = new System.Windows.Forms.PictureBox();
            editMessage = new System.Windows.Forms.TextBox();
            buttonDetails = new System.Windows.Forms.Button();
            horizRule = new Velrotor.Forms.Controls.GHorizRule();
            ((System.ComponentModel.ISupportInitialize)(iconError)).BeginInit();
            SuspendLayout();
            // 
            // buttonExit
            // 
            buttonExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            buttonExit.DialogResult = System.Windows.Forms.DialogResult.OK;
            buttonExit.Location = new System.Drawing.Point(365, 126);
            buttonExit.Name = "buttonExit";
            buttonExit.Size = new System.Drawing.Size(75, 23);
            buttonExit.TabIndex = 4;
            buttonExit.Text = "Exit";
            buttonExit.UseVisualStyleBackColor = true;
            // 
            // iconError
            // 
            iconError.Location = new System.Drawing.Point(12, 12);
            iconError.Name = "iconError";
            iconError.Size = new System.Drawing.Size(32, 32);
            iconError.TabIndex = 4;
            iconError.TabStop = false;
            // 
            // editMessage
            // 
            editMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            editMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            editMessage.Location = new System.Drawing.Point(64, 12);
            editMessage.Multiline = true;
            editMessage.Name = "editMessage";
            editMessage.ReadOnly = true;
            editMessage.Size = new System.Drawing.Size(376, 99);
            editMessage.TabIndex = 1;
            // 
            // buttonDetails
            // 
            buttonDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            buttonDetails.Location = new System.Drawing.Point(12, 126);
            buttonDetails.Name = "buttonDetails";
            buttonDetails.Size = new System.Drawing.Size(89, 23);
            buttonDetails.TabIndex = 6;
            buttonDetails.Text = "Details...";
            buttonDetails.UseVisualStyleBackColor = true;
            buttonDetails.Click += new System.EventHandler(buttonDetails_Click);
            // 
            // horizRule
            // 
            horizRule.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            horizRule.Location = new System.Drawing.Point(12, 117);
            horizRule.Name = "horizRule";
            horizRule.Size = new System.Drawing.Size(428, 2);
            horizRule.TabIndex = 5;
            // 
            // ErrorForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(452, 161);
            Controls.Add(buttonDetails);
            Controls.Add(horizRule);
            Controls.Add(editMessage);
            Controls.Add(iconError);
            Controls.Add(buttonExit);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ErrorForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Error";
            Shown += new System.EventHandler(ErrorForm_Shown);
            Activated += new System.EventHandler(ErrorForm_Activated);
            ((System.ComponentModel.ISupportInitialize)(iconError)).EndInit();
            ResumeLayout(false);
            PerformLayout();

		}
		#endregion
	}
}
