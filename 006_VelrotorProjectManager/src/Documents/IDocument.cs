/*
 * Declares the contract for an open project document: lifecycle events, the project with its
 * resources, chart and national settings, a modified flag, and opening by file name.
 */
using System;
using Velrotor.PM.Model;

namespace Velrotor.ProjectManager.Documents
{
    interface IDocument
    {
        event EventHandler New;
        event EventHandler Load;
        event EventHandler Close;
        event EventHandler Save;
        event EventHandler NationalSettingsChanged;

        string FileName { get; }
        Project Project { get; }
        ResourceList Resources { get; }
        ChartSettings ChartSettings { get; }
        NationalSettings NationalSettings { get; set; }

        bool IsModified { get; }

        void Open(string fileName);
    }
}
