/*
 * Names the selectable themes as string constants, including one that follows the system.
 */
namespace Velrotor.ProjectManager.Forms.Themes
{
	internal class ThemeNames
	{
		internal const string Blue1 = "Blue1";
		internal const string Blue2 = "Blue2";
		internal const string Green1 = "Green";
		internal const string System = "System";
	}
}
