/*
 * A TextBox that holds a nullable decimal Value and keeps its text in step with it. Setting Value
 * converts the input to decimal, rewrites the text through Format and raises ValueChanged; setting
 * Text parses it with TryParseNumber and stores the number without raising the event. On
 * Validating the typed text is parsed and checked against AllowNull, Minimum and Maximum. A
 * failure shows ErrorMessage and cancels, so focus stays in the box, and success goes through
 * Value.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;

namespace Velrotor.Forms.Controls
{
	/// <summary ></summary>
	public class GNumberBox : TextBox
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
		/// <summary>
		/// NumberStyles.Number unless set, so that the box reads back the sign and decimal point
		/// of the text it shows for its Value. NumberStyles.None accepts only plain digits.
		/// </summary>
		private NumberStyles numberStyle;
		private decimal minimum;
		private decimal maximum;
		
		#endregion
		
		#region Events
		
		public event EventHandler ValueChanged;
		
		#endregion
		
		#region Constructors
		
		public GNumberBox() : base()
		{
			InitializeComponent();

			allowNull = true;
			format = "G";
			numberStyle = NumberStyles.Number;
			// A bound of -1 turns that check off in OnValidating, so by default negatives are
			// rejected and there is no upper limit.
			minimum = new decimal(0);
			maximum = new decimal(-1);
		}
		
		#endregion

		#region Properties

		internal bool IsPercent
		{
			get 
			{
				// Any format starting with p or P, such as "P2", counts; null does not.
				return format != null && format.ToLower().StartsWith("p");
			}
		}

		public bool AllowNull
		{
			get { return allowNull; }
			set 
			{
				if (allowNull != value)
				{
					allowNull = value;
				}
			}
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
				}
			}
		}

		public decimal Minimum
		{
			get { return minimum; }
			set 
			{
				if (minimum != value)
				{
					minimum = value;
				}
			}
		}

		public decimal Maximum
		{
			get { return maximum; }
			set 
			{
				if (maximum != value)
				{
					maximum = value;
				}
			}
		}

		public NumberStyles NumberStyle
		{
			get { return numberStyle; }
			set 
			{
				if (numberStyle != value)
				{
					numberStyle = value;
				}
			}
		}

		public object Value
		{
			get { return value; }
			set 
			{
				// Equals on the boxed objects is type-sensitive: an int 5 differs from a stored
				// decimal 5, so it is converted and ValueChanged is raised again.
				if (!object.Equals(this.value, value))
				{
					if (value != null)
						this.value = Convert.ToDecimal(value);
					else
						this.value = null;
					
					// Text is rewritten before handlers run, so they see the formatted text.
					UpdateText();
					OnValueChanged();
				}
			}
		}

		public override string Text
		{
			get 
			{
				return base.Text;
			}
			set 
			{
				if (value == null || value.Trim() == string.Empty)
				{
					base.Text = "";
				}
				else
				{
					decimal result;
					// Unparseable text throws and changes nothing; parsed text is shown as given,
					// not reformatted.
					if (!TryParseNumber(value, out result))
						throw new ArgumentException();
					
					base.Text = value;
					
					this.value = result;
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
		
		private bool TryParseNumber(object obj, out decimal result)
		{
			result = new decimal(0);

			if (obj == null)
				return false;
			
			// percent-values?
			if (IsPercent)
			{
				// A percent format parses only through PercentUtil, with no fallback to
				// decimal.TryParse; otherwise the current culture's separators and numberStyle
				// apply.
				if (PercentUtil.TryParse(obj.ToString(), out result))
					return true;
			}
			else
			{
				// number
				if (decimal.TryParse(obj.ToString(), numberStyle, 
					CultureInfo.CurrentCulture.NumberFormat, out result))
				{
				    return true;
				}
			}
			return false;
		}
				
		private void UpdateText()
		{
			if (value == null)
			{
				base.Text = "";
			}
			else if (value is decimal)
			{
				if (format != null)
				{
					// For example, in a culture with a decimal point, 1234.5 shows as 1234.5 with
					// "G" and as 1234.50 with "F2".
					base.Text = ((decimal)value).ToString(format);
				}
				else
				{
					base.Text = value.ToString();
				}
			}
			else
				base.Text = "";
		}

		protected virtual void OnValueChanged()
		{
			if (ValueChanged != null)
				ValueChanged(this, new EventArgs());
		}
				
		protected override void OnValidating(CancelEventArgs e)
		{
			if (Text == null || Text.Trim() == string.Empty)
			{
				if (!allowNull)
				{
					ShowError();
					e.Cancel = true;
					return;
				}
				else
				{
					Value = null;
				}
			}
			else
			{
				decimal value;
				if (!TryParseNumber(Text.Trim(), out value))
				{
					ShowError();
					e.Cancel = true;
					return;
				}
				else if ((minimum != -1 && value < minimum)
				         || (maximum != -1 && value > maximum))
				{
					// With Minimum 0 and Maximum -1, "-3" is refused here while "1000000" is
					// accepted.
					ShowError();
					e.Cancel = true;
					return;
				}
				else
				{
					Value = value;
				}
			}
			
			// Validating handlers run only for accepted input, since every refusal returns first.
			base.OnValidating(e);
		}

		#endregion
	}
}
