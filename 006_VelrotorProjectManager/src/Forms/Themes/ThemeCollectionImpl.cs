using Velrotor.Collections;

namespace Velrotor.ProjectManager.Forms.Themes
{
	internal class ThemeCollectionImpl : CollectionBase<ITheme>, IThemeCollection
	{
		#region IThemeCollection Members

		/// <summary>
		/// Returns the first theme with exactly this name, or null when none has it (also for a
		/// null name).
		/// </summary>
		public ITheme this[string name]
		{
			get
			{
				foreach (ITheme theme in this)
				{
					if (theme.Name == name)
					{
						return theme;
					}
				}
				return null;
			}
		}

		#endregion
	}
}
