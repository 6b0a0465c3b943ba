using System.Windows.Forms;

namespace Velrotor.ProjectManager.Forms
{
	/// <summary>
	/// Message boxes of the program, titled with the product name.
	/// </summary>
	internal static class FormMessages
	{
		/// <summary>
		/// Tells the user about something that stopped a command; the user can only confirm.
		/// </summary>
		internal static void Alert(string message)
		{
			MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		/// <summary>
		/// Reports a failed operation.
		/// </summary>
		internal static void Error(string message)
		{
			MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Asks the user, with the given buttons, and returns the button chosen.
		/// </summary>
		internal static DialogResult Question(string message, MessageBoxButtons buttons)
		{
			return MessageBox.Show(message, Application.ProductName, buttons, MessageBoxIcon.Question);
		}
	}
}
