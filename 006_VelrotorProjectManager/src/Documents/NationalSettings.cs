using System;

namespace Velrotor.ProjectManager.Documents
{
	/// <summary>
	/// Currency display of a document: the symbol and where it stands, as in
	/// NumberFormatInfo.CurrencyPositivePattern (0 to 3).
	/// </summary>
	internal class NationalSettings
	{
		#region Fields

		private string currencySymbol;
		private int currencyPositivePattern;

		#endregion

		#region Constructors

		public NationalSettings()
		{
		}

		#endregion

		#region Properties

		internal string CurrencySymbol
		{
			get { return currencySymbol; }
			set { currencySymbol = value; }
		}

		internal int CurrencyPositivePattern
		{
			get { return currencyPositivePattern; }
			set { currencyPositivePattern = value; }
		}

		#endregion
	}
}
