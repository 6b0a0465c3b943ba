using System;
using System.Globalization;

namespace Velrotor.Forms.Controls
{
	/// <summary>
	/// Reads back percentages as the "P" formats write them in the current culture, e.g. "45 %",
	/// "45%" or "%45", and also a bare "45".
	/// </summary>
	public static class PercentUtil
	{
		/// <summary>
		/// The result is the fraction, so "45 %" gives 0.45. The percent sign may stand before or
		/// after the number, with or without a space, and may be left out. Group separators,
		/// decimals and a sign follow the culture's number format.
		/// </summary>
		public static bool TryParse(string s, out decimal result)
		{
			result = new decimal(0);

			if (s == null)
				return false;

			NumberFormatInfo numberFormat = CultureInfo.CurrentCulture.NumberFormat;
			string text = s.Trim();
			string percentSymbol = numberFormat.PercentSymbol;

			if (percentSymbol.Length > 0)
			{
				if (text.EndsWith(percentSymbol))
					text = text.Substring(0, text.Length - percentSymbol.Length).Trim();
				else if (text.StartsWith(percentSymbol))
					text = text.Substring(percentSymbol.Length).Trim();
			}

			decimal percent;
			if (!decimal.TryParse(text, NumberStyles.Number, numberFormat, out percent))
				return false;

			result = percent / 100;
			return true;
		}
	}
}
