using System;
using System.Windows.Forms;

namespace Velrotor.Forms.Controls
{
	/// <summary>
	/// The group box of the program's dialogs.
	/// </summary>
	public class GGroupBox : GroupBox
	{
		private System.ComponentModel.IContainer components;

		#region Component Designer generated code

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		public GGroupBox() : base()
		{
			InitializeComponent();
		}
	}
}
