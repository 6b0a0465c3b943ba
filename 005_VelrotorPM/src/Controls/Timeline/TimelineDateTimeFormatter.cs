/*
 * Formats timeline labels with its own date codes. Preformat rewrites a code into a .NET custom
 * date format, the date is formatted with it, and the first character is capitalized. Because the
 * class is its own IFormatProvider, it can be passed to String.Format.
 */
using System;

namespace Velrotor.PM.Controls.Timeline
{
	public sealed class TimelineDateTimeFormatter : ICustomFormatter, IFormatProvider
	{
		public static DateTime GetLongestDate()
		{
			return DateTime.ParseExact(Velrotor.PM.Properties.Resources.Timescale_LabelFormat_LongestDate, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
		}

		#region IFormatProvider Members

		public object GetFormat(Type formatType)
		{
			if (formatType == typeof(ICustomFormatter)) return this;
			return null;
		}

		#endregion

		#region ICustomFormatter Members

		public string Format(string format, object arg, IFormatProvider formatProvider)
		{
			if (format == null)
			{
				// Without a code the argument is formatted normally. With one, the argument must
				// be a DateTime, or the cast below throws.
				if (arg is IFormattable) return ((IFormattable)arg).ToString(format, formatProvider);
				return arg.ToString();
			}

			DateTime argDate = (DateTime)arg;

			string preformatted = Preformat(format, argDate);

			string result = argDate.ToString(preformatted);

			// The first character is uppercased in the current culture, so a month or weekday name
			// that starts in lower case gets a capital.
			result = result.Substring(0, 1).ToUpper() + result.Substring(1);
			
			return result;
		}

		private string Preformat(string format, DateTime argDate)
		{
			int i = 0;
			string result = "";
			
			// A lone d, h, m or n gets a % prefix, so the rewritten single letter is read as a
			// custom format rather than a standard one; for example, m becomes "%M".
			if (format.Length == 1)
			{
				switch (format[0])
				{
					case 'd':
					case 'h':
					case 'm':
					case 'n':
						result += '%';
						break;
				}
			}
			
			while (i < format.Length)
			{
				char ch = format[i];
				switch (ch)
				{
						// Map day of month, hour of day and minute of hour formats to other characters.
					case 'm':
						// Here m is the month and n is the minute, the reverse of .NET's M and m.
						result += 'M';
						i++;
						break;
					case 'n':
						result += 'm';
						i++;
						break;

					case 'D':
						// DDDD and DDD give the full and short weekday names. A single D gives the
						// weekday name's first letter, escaped, so DD gives that letter twice. M
						// works the same way for month names.
						if (Peek(format, i, 4) == "DDDD")
						{
							result += "dddd";
							i += 4;
						}
						else if (Peek(format, i, 3) == "DDD")
						{
							result += "ddd";
							i += 3;
						}
						else
						{
							result += "\\" + argDate.ToString("dddd").Substring(0, 1);
							i++;
						}
						break;

					case 'M':
						if (Peek(format, i, 4) == "MMMM")
						{
							result += "MMMM";
							i += 4;
						}
						else if (Peek(format, i, 3) == "MMM")
						{
							result += "MMM";
							i += 3;
						}
						else
						{
							result += "\\" + argDate.ToString("MMMM").Substring(0, 1);
							i++;
						}
						break;

					case 'H':
						// Half of the year: January-June gives 1, July-December gives 2. The digit
						// is escaped, so a lone code is not read as a standard format.
						result += "\\" + (((argDate.Month - 1) / 6) + 1).ToString();
						i++;
						break;
					case 'h':
						result += 'H';
						i++;
						break;

					case 'Q':
					case 'q':
						// Quarter: e.g. May gives (4/3)+1 = 2, escaped like the half year.
						result += "\\" + (((argDate.Month - 1) / 3) + 1).ToString();
						i++;
						break;

					// A backslash and the character after it are copied unchanged.
					case '\\':
						result += ch;
						i++;
						result += format[i];
						i++;
						break;
					default:
						result += ch;
						i++;
						break;
				}
			}

			return result;
		}

		private string Peek(string s, int startIndex, int length)
		{
			// Near the end of the string the length is cut to what remains; for example,
			// Peek("DD", 0, 4) returns "DD".
			length = (s.Length >= startIndex + length) ? length : (s.Length - startIndex);
			return s.Substring(startIndex, length);
		}

		#endregion
	}
}
