/*
 * Shared string constants naming the two views: tasks and resources.
 */
namespace Velrotor.ProjectManager.Forms
{
    class ViewNames
    {
        public const string Tasks = "Tasks";
        public const string Resources = "Resources";
    }
}
