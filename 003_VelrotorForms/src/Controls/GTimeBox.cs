using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Velrotor.Forms.Controls
{
	/// <summary>
	/// A text box for a time of day. Value is null or a TimeSpan, shown and read with a
	/// DateTime format such as "t" in the current culture.
	/// </summary>
	public class GTimeBox : TextBox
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

		private object value;
		private bool allowNull;
		private string format;

		#endregion

		#region Constructors

		public GTimeBox() : base()
		{
			InitializeComponent();

			allowNull = true;
			format = "t";
		}

		#endregion

		#region Properties

		public bool AllowNull
		{
			get { return allowNull; }
			set { allowNull = value; }
		}

		/// <summary>
		/// A DateTime format string; TimeSpan has no "t" format of its own.
		/// </summary>
		public string Format
		{
			get { return format; }
			set
			{
				if (format != value)
				{
					format = value;
					UpdateText();
				}
			}
		}

		/// <summary>
		/// Null or a TimeSpan. A full day, 24:00, shows as midnight, and midnight reads back as
		/// 00:00; callers take a finish of 00:00 as the end of the day.
		/// </summary>
		public object Value
		{
			get { return value; }
			set
			{
				if (!object.Equals(this.value, value))
				{
					if (value != null)
						this.value = (TimeSpan)value;
					else
						this.value = null;

					UpdateText();
				}
			}
		}

		#endregion

		#region Implementation

		private void UpdateText()
		{
			if (value == null)
			{
				base.Text = "";
			}
			else
			{
				TimeSpan time = (TimeSpan)value;
				// Only the time of day is shown, so whole days drop out.
				DateTime dateTime = DateTime.MinValue.AddTicks(time.Ticks % TimeSpan.TicksPerDay);
				base.Text = dateTime.ToString(format, CultureInfo.CurrentCulture);
			}
		}

		private bool TryParseTime(string text, out TimeSpan result)
		{
			result = TimeSpan.Zero;

			DateTime dateTime;
			if (!DateTime.TryParse(text, CultureInfo.CurrentCulture,
				DateTimeStyles.NoCurrentDateDefault | DateTimeStyles.AllowWhiteSpaces, out dateTime))
			{
				return false;
			}

			result = dateTime.TimeOfDay;
			return true;
		}

		/// <summary>
		/// Typed text becomes the Value here, and is written back in Format. Text that is no
		/// time, or empty text when nulls are not allowed, cancels and keeps the focus in the
		/// box. base.OnValidating runs only for accepted input.
		/// </summary>
		protected override void OnValidating(CancelEventArgs e)
		{
			if (Text == null || Text.Trim() == string.Empty)
			{
				if (!allowNull)
				{
					e.Cancel = true;
					return;
				}
				Value = null;
			}
			else
			{
				TimeSpan time;
				if (!TryParseTime(Text.Trim(), out time))
				{
					e.Cancel = true;
					return;
				}
				Value = time;
			}
			// Value does not change for an equal time typed another way, so the text is put
			// back in Format here.
			UpdateText();

			base.OnValidating(e);
		}

		#endregion
	}
}
