/*
 * Keeps a fixed set of four themes and tracks which one is current. The current theme starts from
 * the theme name saved in application settings. Subscribers are notified through ThemeChanged
 * whenever SetTheme switches to a theme the collection finds.
 */
using System;

namespace Velrotor.ProjectManager.Forms.Themes
{
	internal class ThemeManagerImpl : IThemeManager
	{
		private ThemeCollectionImpl themes;
		private ITheme currentTheme;
		private EventHandler themeChanged;
		
		public event EventHandler ThemeChanged 
		{
			add { themeChanged += value; }
			remove { themeChanged -= value; }
		}
		
		internal ThemeManagerImpl()
		{
			this.themes = new ThemeCollectionImpl();
			
			CreateThemes();
			
			String theme = Properties.Settings.Default.Theme;
			
			// If the saved name is blank or the lookup yields null, currentTheme stays null and
			// the Blue1 fallback below applies. A lookup that succeeds here is assigned directly
			// and raises no event.
			if (theme != null && theme.Trim() != String.Empty)
			{
				currentTheme = themes[theme];
			}
			
			if (currentTheme == null)
			{
				SetTheme(ThemeNames.Blue1);
			}
		}
		
		private void CreateThemes()
		{
			themes.Add(new Blue1Theme(ThemeNames.Blue1));
			themes.Add(new Blue2Theme(ThemeNames.Blue2));
			themes.Add(new Green1Theme(ThemeNames.Green1));
			themes.Add(new SystemTheme(ThemeNames.System));
		}
		
		private void OnThemeChanged()
		{
			if (themeChanged != null) 
			{
				themeChanged(this, new EventArgs());
			}
		}

		public IThemeCollection Themes
		{
			get { return themes; }
		}

		public ITheme CurrentTheme
		{
			get { return currentTheme; }
		}
		
		public void SetTheme(String name)
		{
			ITheme theme = themes[name];
			
			// An unknown name changes nothing and raises no event.
			if (theme != null)
			{
				currentTheme = theme;
				
				OnThemeChanged();
			}
		}
	}
}
