using Velrotor.Collections;

namespace Velrotor.ProjectManager.Forms.Views
{
	/// <summary>
	/// An item in a Codelist.
	/// </summary>
	public class CodelistItem
	{
		/// <summary>
		/// Value and Text are independent and both mutable; the item holds whatever object it is
		/// given, including null.
		/// </summary>
		private object value;
		private string text;
		public CodelistItem(object value, string text)
		{
			this.value = value;
			this.text = text;
		}
		public object Value
		{
			get
			{
				return value;
			}
			set
			{
				this.value = value;
			}
		}
		public string Text
		{
			get
			{
				return text;
			}
			set
			{
				text = value;
			}
		}
	}
	
	/// <summary>
	/// A Codelist is a collection of CodelistItem instances.
	/// </summary>
	public class Codelist : CollectionBase<CodelistItem>
	{
		/// <summary>
		/// Adds no members; exists so lists of value/text pairs have their own named type.
		/// </summary>
		public Codelist()
		{
		}
	}
}
