using System;
using System.Windows.Forms;
using Velrotor.Forms.Controls;
using Velrotor.ProjectManager.Forms.Views;
using Xunit;
using static Velrotor.Tests.Part006.AppFixture;

namespace Velrotor.Tests.Part006
{
	/// <summary>
	/// The splitter above the lower panel of the Resources view.
	/// </summary>
	public partial class ViewTests
	{
		/// <summary>
		/// A click on the splitter's button as the window gets it: a press, then a release.
		/// </summary>
		private static void Click(Control control, int x, int y)
		{
			IntPtr at = (IntPtr)((y << 16) | x);
			Call(control, "WndProc", Message.Create(control.Handle, 0x201, (IntPtr)1, at));
			Call(control, "WndProc", Message.Create(control.Handle, 0x202, IntPtr.Zero, at));
		}

		[Fact]
		public void ExpandedPanelHasItsSizeBack()
		{
			app.Run(() =>
			{
				ResourcesView view = Find<ResourcesView>(app.Form);
				app.InResourcesView(() =>
				{
					((TabControl)view.Controls.Find("tabControl1", true)[0]).SelectedIndex = 1;
					GCollapsibleSplitter splitter = Find<GCollapsibleSplitter>(view);
					Control panel = splitter.ControlToHide;
					int height = panel.Height;

					Click(splitter, splitter.Width / 2, splitter.Height / 2);
					Application.DoEvents();
					Assert.False(panel.Visible);
					Click(splitter, splitter.Width / 2, splitter.Height / 2);
					Application.DoEvents();

					Assert.True(panel.Visible);
					Assert.Equal(height, panel.Height);
				});
			});
		}
	}
}
