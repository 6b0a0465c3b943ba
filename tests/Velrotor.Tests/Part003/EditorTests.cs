using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Velrotor.Forms.Controls;
using Velrotor.Forms.Printing;
using Xunit;

namespace Velrotor.Tests.Part003
{
	/// <summary>
	/// The number and time editors, hosted on a shown form so that leaving a box validates it as
	/// in the dialogs. The Part003 classes run one after another: Mono's forms and fonts are not
	/// to be made on several threads at once.
	/// </summary>
	[Collection("Part003")]
	public class EditorTests : IDisposable
	{
		private readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;
		private readonly Form form = new Form();
		private readonly Button other = new Button();

		public EditorTests()
		{
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
			form.Controls.Add(other);
			form.Show();
		}

		public void Dispose()
		{
			form.Dispose();
			Thread.CurrentThread.CurrentCulture = culture;
		}

		private T Host<T>(T control) where T : Control
		{
			control.Top = 40;
			form.Controls.Add(control);
			return control;
		}

		/// <summary>
		/// Types into the box and leaves it; returns whether the box let the focus go.
		/// </summary>
		private bool Type(Control box, string text)
		{
			box.Focus();
			box.Text = text;
			return form.ValidateChildren();
		}

		[Fact]
		public void NumericUpDownPercentStepsWithinRangeAndReadsTypedPercent()
		{
			// As editScale of the page setup form.
			GNumericUpDown box = Host(new GNumericUpDown());
			box.AllowNull = false;
			box.Format = "P0";
			box.Increment = 0.1m;
			box.Minimum = 0.5m;
			box.Maximum = 2m;
			box.NumberStyle = NumberStyles.Any;
			int changes = 0;
			box.ValueChanged += delegate { changes++; };

			box.Value = 1.5f;
			Assert.Equal(1.5m, (decimal)box.Value);
			Assert.Equal(1.5m.ToString("P0"), box.Text);

			for (int i = 0; i < 7; i++)
				box.UpButton();
			Assert.Equal(2m, box.Value);
			for (int i = 0; i < 20; i++)
				box.DownButton();
			Assert.Equal(0.5m, box.Value);

			Assert.True(Type(box, 0.75m.ToString("P0")));
			Assert.Equal(0.75m, box.Value);
			Assert.True(Type(box, "120"));
			Assert.Equal(1.2m, box.Value);
			Assert.Equal(1.2m.ToString("P0"), box.Text);

			// Out of range, not a number, or empty without nulls: refused, Value kept.
			Assert.False(Type(box, 3m.ToString("P0")));
			Assert.False(Type(box, "abc"));
			Assert.False(Type(box, ""));
			Assert.Equal(1.2m, box.Value);
			Assert.True(changes > 0);

			box.ReadOnly = true;
			box.Text = 1.2m.ToString("P0");
			box.UpButton();
			Assert.Equal(1.2m, box.Value);
		}

		[Fact]
		public void NumericUpDownDecimalRoundTrip()
		{
			// As the margin editors: a double in, F2 shown, decimals typed with the default style.
			GNumericUpDown box = Host(new GNumericUpDown());
			box.Format = "F2";
			box.Increment = new decimal(0.1);
			box.Maximum = 12.8m;

			box.Value = 100 / 39.0625;
			Assert.Equal("2.56", box.Text);
			box.UpButton();
			Assert.Equal(2.66m, box.Value);
			Assert.True(Type(box, "3.5"));
			Assert.Equal(3.5m, box.Value);
			Assert.Equal("3.50", box.Text);
			Assert.False(Type(box, "13"));
			Assert.False(Type(box, "-1"));
			Assert.Equal(3.5m, box.Value);
		}

		[Fact]
		public void NumberBoxPercentAndDecimalRoundTrip()
		{
			GNumberBox percent = Host(new GNumberBox());
			percent.Format = "P0";
			percent.Value = 0.45m;
			Assert.Equal(0.45m.ToString("P0"), percent.Text);
			Assert.True(Type(percent, "45%"));
			Assert.Equal(0.45m, percent.Value);
			Assert.True(Type(percent, "% 60"));
			Assert.Equal(0.6m, percent.Value);
			Assert.True(Type(percent, "1,250 %"));
			Assert.Equal(12.5m, percent.Value);

			// A box of the default style lets go of the text it shows for a fractional value.
			GNumberBox plain = Host(new GNumberBox());
			plain.Value = 1.5m;
			plain.Focus();
			Assert.True(form.ValidateChildren());

			GNumberBox number = Host(new GNumberBox());
			number.Format = "F2";
			number.NumberStyle = NumberStyles.Number;
			number.Maximum = 10m;
			Assert.True(Type(number, "7.25"));
			Assert.Equal(7.25m, number.Value);
			// Refused; the typed number is stored all the same, as GNumberBox.Text says.
			Assert.False(Type(number, "11"));
		}

		[Fact]
		public void TimeBoxShowsAndReadsTimesOfDay()
		{
			GTimeBox box = Host(new GTimeBox());
			box.AllowNull = true;
			box.Format = "t";

			box.Value = new TimeSpan(8, 30, 0);
			Assert.Equal(new DateTime(1, 1, 1, 8, 30, 0).ToString("t"), box.Text);
			Assert.True(Type(box, "17:45"));
			Assert.Equal(new TimeSpan(17, 45, 0), box.Value);

			// A stored end of day shows as midnight and comes back as 00:00.
			box.Value = new TimeSpan(1, 0, 0, 0);
			Assert.Equal(DateTime.MinValue.ToString("t"), box.Text);
			Assert.True(form.ValidateChildren());
			Assert.Equal(TimeSpan.Zero, box.Value);

			Assert.True(Type(box, "  "));
			Assert.Null(box.Value);
			Assert.Equal("", box.Text);

			box.Value = new TimeSpan(9, 0, 0);
			Assert.False(Type(box, "25:99"));
			Assert.Equal(new TimeSpan(9, 0, 0), box.Value);
			box.AllowNull = false;
			Assert.False(Type(box, ""));
			Assert.Equal(new TimeSpan(9, 0, 0), box.Value);
		}

		[Fact]
		public void PageMarginsEditRaisesRepaintAndChangesMargins()
		{
			PageMarginsControl margins = Host(new PageMarginsControl());
			margins.Margins = new System.Drawing.Printing.Margins(50, 50, 50, 50);
			int invalidated = 0;
			margins.Invalidated += delegate { invalidated++; };

			GNumericUpDown left = null;
			foreach (Control c in margins.Controls)
			{
				if (c is GNumericUpDown && left == null)
					left = (GNumericUpDown)c;
			}
			// Half an inch in centimetres.
			Assert.Equal("1.27", left.Text);
			left.UpButton();

			Assert.True(invalidated > 0);
			// (1.27 + 0.1) * 100 / 2.54 = 53.9, rounded.
			Assert.Equal(54, margins.Margins.Left);
			Assert.Equal(50, margins.Margins.Right);

			Assert.True(Type(left, "5"));
			Assert.Equal(197, margins.Margins.Left);
			margins.Margins = margins.Margins;
			Assert.Equal("5.00", left.Text);
			// The upper bound is five times the default margin: 12.7 cm.
			Assert.False(Type(left, "13"));
			Assert.Equal(197, margins.Margins.Left);
		}

		[Fact]
		public void PaperOrientationTextsComeFromTheEmbeddedResources()
		{
			PaperOrientationControl orientation = new PaperOrientationControl();
			Assert.Equal("Portrait", orientation.Controls[0].Text);
			Assert.Equal("Landscape", orientation.Controls[1].Text);
		}
	}
}
