using System;
using System.Windows.Forms;
using Velrotor.PM.Model;
using Velrotor.ProjectManager.Forms.Views;
using Xunit;
using static Velrotor.Tests.Part006.AppFixture;

namespace Velrotor.Tests.Part006
{
	/// <summary>
	/// The Resource Type combo of the Resources view under Mono.
	/// </summary>
	public partial class ViewTests
	{
		/// <summary>
		/// The cell shows the codelist text of the resource's type, and each text picked from the
		/// list is kept and sets the type (Mono showed "Human", stuck on "Human Resource" and
		/// started the list on its first item).
		/// </summary>
		[Fact]
		public void ResourceTypeShowsAndKeepsTheCodelistText()
		{
			app.Run(() =>
			{
				OpenBuilt(path, Monday, (built, writer) => AddResource(built, "Ann"));
				app.Button("Standard", "Text_Resources").PerformClick();
				DataGridView grid = ResourcesGrid;
				try
				{
					Resource resource = (Resource)grid.Rows[0].DataBoundItem;
					DataGridViewCell cell = grid.Rows[0].Cells["columnResourceType"];
					Assert.Equal(Texts.GetString("Text_HumanResource"), cell.FormattedValue);

					foreach (string text in new[] { "Text_Material", "Text_HumanResource" })
					{
						grid.CurrentCell = cell;
						Assert.True(grid.BeginEdit(true));
						ComboBox combo = (ComboBox)grid.EditingControl;
						// the list starts on the cell's text, as leaving the cell keeps what it shows
						Assert.Equal(cell.FormattedValue, combo.Text);
						combo.SelectedIndex = combo.FindStringExact(Texts.GetString(text));
						grid.NotifyCurrentCellDirty(true);
						Assert.True(grid.EndEdit());
						Assert.Equal(text == "Text_Material" ? ResourceType.Material : ResourceType.Human, resource.ResourceType);
						Assert.Equal(Texts.GetString(text), cell.FormattedValue);
					}
				}
				finally
				{
					grid.CancelEdit();
					app.Button("Standard", "Text_Tasks").PerformClick();
				}
			});
		}
	}
}
