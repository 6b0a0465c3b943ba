using Velrotor.ProjectManager.Forms.Services;

namespace Velrotor.ProjectManager.Forms
{
	/// <summary>
	/// The desktop's shared print and clipboard actions. Every view hooks the same instances, and
	/// the shown view enables them.
	/// </summary>
	internal static class StandardActions
	{
		internal static IAction Print
		{
			get { return ClientContext.Desktop.Actions[ActionNames.Print]; }
		}

		internal static IAction PrintPreview
		{
			get { return ClientContext.Desktop.Actions[ActionNames.PrintPreview]; }
		}

		internal static IAction PageSetup
		{
			get { return ClientContext.Desktop.Actions[ActionNames.PageSetup]; }
		}

		internal static IAction Cut
		{
			get { return ClientContext.Desktop.Actions[ActionNames.Cut]; }
		}

		internal static IAction Copy
		{
			get { return ClientContext.Desktop.Actions[ActionNames.Copy]; }
		}

		internal static IAction Paste
		{
			get { return ClientContext.Desktop.Actions[ActionNames.Paste]; }
		}
	}
}
