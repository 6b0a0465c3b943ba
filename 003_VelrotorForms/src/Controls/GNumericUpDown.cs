using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Velrotor.Forms.Controls
{
	/// <summary>
	/// An up-down box for a decimal number. Value, Format, NumberStyle, AllowNull and
	/// ErrorMessage mean what they mean in GNumberBox; the buttons and arrow keys step the value
	/// by Increment within Minimum and Maximum.
	/// </summary>
	public class GNumericUpDown : UpDownBase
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

		#region Fields

		private string errorMessage;
		private object value;
		private bool allowNull;
		private string format;
		private NumberStyles numberStyle;
		private decimal increment;
		private decimal minimum;
		private decimal maximum;

		#endregion

		#region Events

		public event EventHandler ValueChanged;

		#endregion

		#region Constructors

		/// <summary>
		/// Unlike GNumberBox, nulls are not allowed and decimals can be typed unless set
		/// otherwise: the margin editors of PageMarginsControl set neither and read their values
		/// with a decimal cast.
		/// </summary>
		public GNumericUpDown() : base()
		{
			InitializeComponent();

			allowNull = false;
			format = "G";
			numberStyle = NumberStyles.Number;
			increment = new decimal(1);
			// As in GNumberBox, -1 switches that side of the range off. By default there is no
			// upper bound and the lower bound is 0.
			minimum = new decimal(0);
			maximum = new decimal(-1);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Any format beginning with "p" or "P" sends parsing through PercentUtil and ignores
		/// NumberStyle.
		/// </summary>
		internal bool IsPercent
		{
			get
			{
				return format != null && format.ToLower().StartsWith("p");
			}
		}

		public bool AllowNull
		{
			get { return allowNull; }
			set { allowNull = value; }
		}

		public string ErrorMessage
		{
			get { return errorMessage; }
			set { errorMessage = value; }
		}

		public string Format
		{
			get { return format; }
			set
			{
				if (format != value)
				{
					format = value;
					UpdateEditText();
				}
			}
		}

		public decimal Increment
		{
			get { return increment; }
			set { increment = value; }
		}

		public decimal Minimum
		{
			get { return minimum; }
			set { minimum = value; }
		}

		public decimal Maximum
		{
			get { return maximum; }
			set { maximum = value; }
		}

		public NumberStyles NumberStyle
		{
			get { return numberStyle; }
			set { numberStyle = value; }
		}

		/// <summary>
		/// The stored value is always a decimal or null. Setting it does not check the range;
		/// stepping and typed input do.
		/// </summary>
		public object Value
		{
			get { return value; }
			set
			{
				if (!object.Equals(this.value, value))
				{
					if (value != null)
						this.value = Convert.ToDecimal(value);
					else
						this.value = null;

					UpdateEditText();
					OnValueChanged();
				}
			}
		}

		#endregion

		#region Implementation

		private void ShowError()
		{
			if (errorMessage != null && errorMessage.Trim() != string.Empty)
			{
				MessageBox.Show(errorMessage, Application.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		private bool TryParseNumber(string text, out decimal result)
		{
			if (IsPercent)
				return PercentUtil.TryParse(text, out result);

			return decimal.TryParse(text, numberStyle,
				CultureInfo.CurrentCulture.NumberFormat, out result);
		}

		private bool IsInRange(decimal number)
		{
			return (minimum == -1 || number >= minimum) && (maximum == -1 || number <= maximum);
		}

		/// <summary>
		/// Stores the typed text as Value and writes it back in Format. Returns false, leaving
		/// the text as typed, when it is no number, lies out of range, or is empty while nulls
		/// are not allowed.
		/// </summary>
		private bool ApplyText()
		{
			string text = Text == null ? "" : Text.Trim();
			if (text == string.Empty)
			{
				if (!allowNull)
					return false;
				Value = null;
			}
			else
			{
				decimal number;
				if (!TryParseNumber(text, out number) || !IsInRange(number))
					return false;
				Value = number;
			}
			UpdateEditText();
			return true;
		}

		/// <summary>
		/// Steps from the typed number if there is a valid one, else from Value. An empty box
		/// starts at Minimum (or 0 without a lower bound) and is not stepped.
		/// </summary>
		private void Step(decimal delta)
		{
			if (UserEdit)
				ApplyText();

			decimal number;
			if (value == null)
			{
				number = minimum == -1 ? new decimal(0) : minimum;
			}
			else
			{
				number = (decimal)value + delta;
				if (minimum != -1 && number < minimum)
					number = minimum;
				if (maximum != -1 && number > maximum)
					number = maximum;
			}
			Value = number;
			UpdateEditText();
		}

		public override void UpButton()
		{
			if (!ReadOnly && Enabled)
				Step(increment);
		}

		public override void DownButton()
		{
			if (!ReadOnly && Enabled)
				Step(-increment);
		}

		/// <summary>
		/// Shows Value in Format, replacing any typed text. ChangingText keeps the base from
		/// taking the new text for a user edit.
		/// </summary>
		protected override void UpdateEditText()
		{
			UserEdit = false;
			ChangingText = true;
			if (value == null)
				Text = "";
			else if (format != null)
				Text = ((decimal)value).ToString(format);
			else
				Text = value.ToString();
			// An unchanged text raises no TextChanged, which would leave the flag set.
			ChangingText = false;
		}

		/// <summary>
		/// Enter and leaving the box take the typed text. Invalid text stays for OnValidating to
		/// report.
		/// </summary>
		protected override void ValidateEditText()
		{
			ApplyText();
		}

		protected virtual void OnValueChanged()
		{
			if (ValueChanged != null)
				ValueChanged(this, new EventArgs());
		}

		/// <summary>
		/// Cancelling keeps the focus in the box. base.OnValidating, and with it the Validating
		/// event, runs only for accepted input.
		/// </summary>
		protected override void OnValidating(CancelEventArgs e)
		{
			if (!ApplyText())
			{
				ShowError();
				e.Cancel = true;
				return;
			}

			base.OnValidating(e);
		}

		#endregion
	}
}
