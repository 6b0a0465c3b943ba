/*
 * Holds string constants naming the program's user actions, grouped as file handling, printing,
 * clipboard, undo and redo, project settings, help, task moves, zoom, the task and resource views,
 * and product registration. Each constant's value is the same text as its own name.
 */
using System;

namespace Velrotor.ProjectManager.Forms
{
	/// <summary>
	/// The class holds only const strings, so it carries no state and nothing needs to create an
	/// instance of it.
	/// </summary>
	internal class ActionNames
	{
		internal const String New = "New";
		internal const String Open = "Open";
		internal const String Save = "Save";
		internal const String SaveAs = "SaveAs";
		internal const String ExportToExcel = "ExportToExcel";
		internal const String ExportToWord = "ExportToWord";
		internal const String ExportToPDF = "ExportToPDF";
		internal const String Close = "Close";
		internal const String Exit = "Exit";
		
		internal const String Print = "Print";
		internal const String PrintPreview = "PrintPreview";
		internal const String PageSetup = "PageSetup";
		
		internal const String Cut = "Cut";
		internal const String Copy = "Copy";
		internal const String Paste = "Paste";
		
		internal const String Undo = "Undo";
		internal const String Redo = "Redo";
		
		internal const String ProjectProperties = "ProjectProperties";
		internal const String MoveProject = "MoveProject";
		internal const String Options = "Options";
		internal const String Theme = "Theme";
		
		internal const String HelpAbout = "HelpAbout";
		internal const String HelpContents = "HelpContents";
		
		/// <summary>
		/// These four name task outline moves: changing a task's indent level, or moving it up or
		/// down.
		/// </summary>
		internal const String UnindentTask = "UnindentTask";
		internal const String IndentTask = "IndentTask";
		internal const String MoveUpTask = "MoveUpTask";
		internal const String MoveDownTask = "MoveDownTask";
		
		internal const String ZoomIn = "ZoomIn";
		internal const String ZoomOut = "ZoomOut";
		
		internal const String Tasks = "Tasks";
		internal const String Resources = "Resources";
		
		internal const String RegisterProduct = "RegisterProduct";
	}
}
