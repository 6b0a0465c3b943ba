using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Velrotor.Forms.Controls.Grids
{
	/// <summary>
	/// Combo box cell whose value is the list item itself, shown by DisplayMember. The stock cell
	/// would instead store the item's ValueMember, or its DisplayMember when ValueMember is empty.
	/// </summary>
	public class DGVComboBoxItemCell : DataGridViewComboBoxCell
	{
		public DGVComboBoxItemCell()
		{
		}

		/// <summary>
		/// Null and DBNull show as empty text.
		/// </summary>
		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
		{
			if (value == null || value == DBNull.Value)
				return "";
			return GetDisplayText(value);
		}

		/// <summary>
		/// Returns the first item of the list whose display text is the given text; empty text
		/// gives null.
		/// </summary>
		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
		{
			string text = formattedValue as string;
			if (text == null || text.Length == 0)
				return null;

			foreach (object item in GetItems())
			{
				if (GetDisplayText(item) == text)
					return item;
			}
			throw new FormatException();
		}

		/// <summary>
		/// The items of DataSource, or the Items collection when no data source is set.
		/// </summary>
		private IEnumerable GetItems()
		{
			if (DataSource != null)
				return ListBindingHelper.GetList(DataSource) as IEnumerable;
			return Items;
		}

		private string GetDisplayText(object item)
		{
			object text = item;
			if (DisplayMember != null && DisplayMember.Length > 0)
			{
				PropertyDescriptor property = TypeDescriptor.GetProperties(item).Find(DisplayMember, true);
				if (property != null)
					text = property.GetValue(item);
			}
			return text == null ? "" : text.ToString();
		}
	}
}
