/*
 * A TextBox that holds a Model.Rate: setting Value writes the rate's text and raises ValueChanged,
 * while typing reparses the text into the value without raising the event.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Velrotor.PM.Controls
{
	public class RateTextBox : TextBox
	{
		#region ValueChanged event

		internal event EventHandler ValueChanged;

		#endregion

		#region Fields

		Model.Rate value;

		#endregion

		#region Constructors

		public RateTextBox()
			: base()
		{
			InitializeComponent();
		}

		IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		#region Properties

		internal Model.Rate Value
		{
			get
			{
				return value;
			}
			set
			{
				this.value = value;
				// Setting Text runs OnTextChanged, so the stored value ends as whatever ToString
				// reparses to.
				Text = (value == null) ? "" : value.ToString();
				OnValueChanged();
			}
		}

		#endregion

		#region Methods

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Model.Rate r;
			// The value becomes whatever TryParse writes to r, whether the text parsed or not.
			Model.Rate.TryParse(Text, out r);
			value = r;
		}

		void OnValueChanged()
		{
			if (ValueChanged != null)
			{
				ValueChanged(this, new EventArgs());
			}
		}

		#endregion
	}
}
