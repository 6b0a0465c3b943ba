using System.Reflection;

namespace Velrotor.PM.Controls.GanttChart
{
	/// <summary>
	/// Bar text formatter that also knows the properties of the bound task object, such as
	/// "{ResourceNames}" of a model task, beside those of the task shape.
	/// </summary>
	public class GanttBarTextFormatter : GanttBarTextFormatterBase
	{
		protected override object GetValue(string propertyName, ITaskShape task)
		{
			PropertyInfo property = task.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
			if (property == null || property.GetIndexParameters().Length > 0)
			{
				return base.GetValue(propertyName, task);
			}
			return property.GetValue(task, null);
		}
	}
}
