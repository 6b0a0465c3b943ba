/*
 * A CheckBox with a ReadOnly switch: while it is set, mouse-down, mouse-enter and mouse-leave stop
 * here and are not passed to the base CheckBox, and when it is cleared they pass through again.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Velrotor.Forms.Controls
{
	/// <summary></summary>
	public class GCheckBox : System.Windows.Forms.CheckBox
	{
		private System.ComponentModel.IContainer components;
		private bool readOnly;
		
		#region Component Designer generated code
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		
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
		#endregion

		public GCheckBox() : base()
		{
			InitializeComponent();

			readOnly = false;
		}

		public bool ReadOnly
		{
			get { return readOnly; }
			set 
			{
				if (readOnly != value)
				{
					readOnly = value;
				}
			}
		}

		/// <summary>
		/// Only these three mouse overrides check the flag; keyboard input and the Checked property
		/// are not filtered here.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			if (!readOnly)
				base.OnMouseDown(mevent);
		}

		protected override void OnMouseEnter(EventArgs eventargs)
		{
			if (!readOnly)
				base.OnMouseEnter(eventargs);
		}

		protected override void OnMouseLeave(EventArgs eventargs)
		{
			if (!readOnly)
				base.OnMouseLeave(eventargs);
		}
	}
}
