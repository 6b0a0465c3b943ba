namespace Velrotor.Globalization
{
	/// <summary>
	/// English texts of the common commands, for menus, buttons and tabs. Callers add "..." where a
	/// dialog follows, so no text carries it.
	/// </summary>
	public static class StandardCommandTexts
	{
		public const string About = "About";
		public const string Cancel = "Cancel";
		public const string Close = "Close";
		public const string Contents = "Contents";
		public const string Copy = "Copy";
		public const string Customize = "Customize";
		public const string Cut = "Cut";
		public const string Delete = "Delete";
		public const string Details = "Details";
		public const string Edit = "Edit";
		public const string Exit = "Exit";
		public const string Export = "Export";
		public const string File = "File";
		public const string General = "General";
		public const string Help = "Help";
		public const string InsertNew = "Insert New";
		public const string New = "New";
		public const string OK = "OK";
		public const string Open = "Open";
		public const string Options = "Options";
		public const string PageSetup = "Page Setup";
		public const string Paste = "Paste";
		public const string Print = "Print";
		public const string PrintPreview = "Print Preview";
		public const string Properties = "Properties";
		public const string Save = "Save";
		public const string SaveAs = "Save As";
		public const string Tools = "Tools";
		public const string View = "View";
		public const string ZoomIn = "Zoom In";
		public const string ZoomOut = "Zoom Out";
	}
}
