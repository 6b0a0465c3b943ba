using System;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace Velrotor.PM.Controls.GanttChart
{
	/// <summary>
	/// Formats bar texts: each "{PropertyName}" in the text is replaced with that property of the
	/// task, read from the task shape. An unknown name or a brace left open throws, which the
	/// renderer shows as "####".
	/// </summary>
	public class GanttBarTextFormatterBase : ICustomFormatter, IFormatProvider
	{
		#region IFormatProvider Members

		public object GetFormat(Type formatType)
		{
			if (formatType == typeof(ICustomFormatter)) return this;
			return null;
		}

		#endregion

		#region ICustomFormatter Members

		/// <summary>
		/// Without a format, or for anything but a task shape, the value's own formatting is used.
		/// </summary>
		public string Format(string format, object arg, IFormatProvider formatProvider)
		{
			ITaskShape task = arg as ITaskShape;
			if (format == null || task == null)
			{
				if (arg is IFormattable) return ((IFormattable)arg).ToString(format, CultureInfo.CurrentCulture);
				return arg == null ? string.Empty : arg.ToString();
			}

			StringBuilder result = new StringBuilder();
			int i = 0;
			while (i < format.Length)
			{
				int open = format.IndexOf('{', i);
				if (open < 0)
				{
					result.Append(format, i, format.Length - i);
					break;
				}
				int close = format.IndexOf('}', open);
				if (close < 0)
				{
					throw new FormatException();
				}
				result.Append(format, i, open - i);
				result.Append(FormatValue(GetValue(format.Substring(open + 1, close - open - 1), task)));
				i = close + 1;
			}
			return result.ToString();
		}

		#endregion

		/// <summary>
		/// Gets the value of the named property; the base knows the properties of the task shape.
		/// </summary>
		/// <exception cref="FormatException">No such property.</exception>
		protected virtual object GetValue(string propertyName, ITaskShape task)
		{
			PropertyInfo property = typeof(ITaskShape).GetProperty(propertyName);
			if (property == null)
			{
				throw new FormatException();
			}
			return property.GetValue(task, null);
		}

		/// <summary>
		/// A null value gives an empty text.
		/// </summary>
		protected virtual string FormatValue(object value)
		{
			if (value == null) return string.Empty;
			if (value is IFormattable) return ((IFormattable)value).ToString(null, CultureInfo.CurrentCulture);
			return value.ToString();
		}
	}
}
