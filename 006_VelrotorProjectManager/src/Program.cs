using System;
using System.Windows.Forms;
using Velrotor.ProjectManager.Documents;

namespace Velrotor.ProjectManager
{
	internal static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		private static void Main(string[] args)
		{
			// Makes resource lookups use the same culture as formatting, so UI text follows the
			// user's regional setting.
			System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
			// Registered before any form is created so exceptions raised on the UI thread reach
			// the error dialog.
			Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			Program.args = args;

			// The file is opened from Load, after the form has been created.
			AppForm appForm = new AppForm();

			appForm.Load += new EventHandler(appForm_Load);

			Application.Run(appForm);
		}

		/// <summary>
		/// After the error dialog closes the application exits instead of resuming with possibly
		/// broken state.
		/// </summary>
		private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			using (ErrorForm errorForm = new ErrorForm())
			{
				errorForm.Exception = e.Exception;
				errorForm.ShowDialog();
				Application.Exit();
				// Mono's modal loop, where the error may have come from, takes the quit message
				// that Exit posts, and the main loop would go on with no window.
				if (Type.GetType("Mono.Runtime") != null)
				{
					Environment.Exit(0);
				}
			}
		}

		static void appForm_Load(object sender, EventArgs e)
		{
			// Only the first command-line argument is used, as the path of the file to open.
			if (args.Length > 0)
			{
				IDocument document = ClientServices.GetService(typeof(IDocument)) as IDocument;

				try
				{
					// Any failure to open the file is swallowed, so the application still starts
					// with no document.
					document.Open(args[0]);
				}
				catch
				{
				}
			}
		}

		#region Fields

		static string[] args;

		#endregion
	}
}
