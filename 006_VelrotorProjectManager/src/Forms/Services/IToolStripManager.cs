/*
 * Creates named tool strips and exposes the collection of existing ones.
 */
namespace Velrotor.ProjectManager.Forms.Services
{
    interface IToolStripManager
    {
        IToolStrip CreateToolStrip(string name, string text);

        IToolStripCollection ToolStrips { get; }
    }
}
