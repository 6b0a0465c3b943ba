using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Velrotor.ProjectManager.Forms.Controls;

namespace Velrotor.ProjectManager.Forms.Services
{
	/// <summary>
	/// Creates the registered views in the content panel, one instance each, and shows one of
	/// them at a time. The views are reached through the toolbar actions of the same names, not
	/// through a menu.
	/// </summary>
	internal class ViewManagerImpl : IViewManager
	{
		#region Fields

		private DesktopImpl desktop;
		private Panel contentPanel;
		private MenuStrip menuStrip;
		private Dictionary<string, ViewControl> views;
		private ViewControl currentView;

		#endregion

		#region Constructors

		internal ViewManagerImpl(DesktopImpl desktop, Panel contentPanel, MenuStrip menuStrip)
		{
			this.desktop = desktop;
			this.contentPanel = contentPanel;
			this.menuStrip = menuStrip;
			this.views = new Dictionary<string, ViewControl>();
		}

		#endregion

		#region IViewManager Members

		/// <summary>
		/// Creates the view hidden and docked in the content panel, then raises its Init, so the
		/// view already has its size when it initializes.
		/// </summary>
		public void Register(string name, string text, Type viewControlType)
		{
			ViewControl view = (ViewControl)Activator.CreateInstance(viewControlType);
			view.Name = name;
			view.Text = text;
			view.Dock = DockStyle.Fill;
			view.Visible = false;
			// A hidden control takes no part in docking, so it gets the panel's size here.
			view.Size = this.contentPanel.ClientSize;
			this.contentPanel.Controls.Add(view);
			this.views.Add(name, view);

			view.RaiseInit();
		}

		/// <summary>
		/// The old view is hidden before the new one is shown, because both switch the same shared
		/// actions off and on. Showing the current view again does nothing.
		/// </summary>
		public void Show(string name)
		{
			ViewControl view = this.views[name];
			if (view == this.currentView)
			{
				return;
			}

			if (this.currentView != null)
			{
				this.currentView.RaiseViewHide();
				this.currentView.Visible = false;
			}

			this.currentView = view;
			view.Visible = true;
			view.RaiseViewShow();
		}

		#endregion
	}
}
