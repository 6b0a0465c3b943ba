using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Velrotor.Data;
using Velrotor.Forms.Controls.Grids;
using Velrotor.Forms.Controls.Grids.Hierarchy;
using Velrotor.Forms.Controls.Grids.Printing;
using Xunit;

namespace Velrotor.Tests.Part004
{
	[Serializable]
	public class Node : HierarchicalItem
	{
		private string name;

		public Node() { }
		public Node(string name) { this.name = name; }

		public string Name
		{
			get { return name; }
			set { name = value; OnPropertyChanged("Name"); }
		}

		public override bool IsEmpty
		{
			get { return name == null; }
		}
	}

	/// <summary>
	/// A GDataTreeView on a shown form, bound to the tree A { A1 { A11 }, A2 }, B.
	/// </summary>
	public class TreeGridTests : IDisposable
	{
		private readonly Form form = new Form();
		private readonly GDataTreeView grid = new GDataTreeView();
		private readonly HierarchicalList<Node> list = new HierarchicalList<Node>();
		private readonly GDataTreeViewSupport support = new GDataTreeViewSupport();
		private readonly Node a = new Node("A"), a1 = new Node("A1"), a11 = new Node("A11"), a2 = new Node("A2"), b = new Node("B");

		public TreeGridTests()
		{
			list.Add(a, null);
			list.Add(a1, a);
			list.Add(a11, a1);
			list.Add(a2, a);
			list.Add(b, null);

			DataTreeViewTextBoxColumn column = new DataTreeViewTextBoxColumn();
			column.DataPropertyName = "Name";
			column.HeaderText = "Name";
			grid.Columns.Add(column);
			grid.AllowUserToAddRows = false;
			grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			form.Controls.Add(grid);
			form.Show();
			grid.DataSource = list;
			support.DataGridView = grid;
		}

		public void Dispose()
		{
			form.Dispose();
		}

		private string Visible()
		{
			string s = "";
			for (int i = 0; i < grid.Rows.Count; i++)
			{
				Assert.Same(list[i], grid.Rows[i].DataBoundItem);
				if (grid.Rows[i].Visible)
					s += list[i].Name + ";";
			}
			return s;
		}

		private string Order()
		{
			string s = "";
			foreach (Node node in list)
				s += new string(' ', node.Level) + node.Name + ";";
			return s;
		}

		private void Select(params Node[] nodes)
		{
			grid.ClearSelection();
			foreach (Node node in nodes)
				grid.Rows[node.Index].Selected = true;
		}

		private DataTreeViewRow Row(Node node)
		{
			return (DataTreeViewRow)grid.Rows[node.Index];
		}

		[Fact]
		public void CollapseHidesDescendantsAndExpandRestoresThem()
		{
			grid.CurrentCell = grid.Rows[b.Index].Cells[0];
			Assert.True(Row(a).IsSummaryRow(a.Index));
			Assert.False(Row(a2).IsSummaryRow(a2.Index));
			Assert.Same(Row(a1), Row(a11).GetParentRow(a11.Index));

			Row(a1).IsCollapsed = true;
			Assert.Equal("A;A1;A2;B;", Visible());
			Row(a).IsCollapsed = true;
			Assert.Equal("A;B;", Visible());

			// A1 is still collapsed, so its child stays hidden when A opens.
			Row(a).IsCollapsed = false;
			Assert.Equal("A;A1;A2;B;", Visible());
			Row(a1).IsCollapsed = false;
			Assert.Equal("A;A1;A11;A2;B;", Visible());
		}

		[Fact]
		public void CollapsedStateFollowsTheItemWhenTheListChanges()
		{
			grid.CurrentCell = grid.Rows[b.Index].Cells[0];
			Row(a1).IsCollapsed = true;

			// A new row above moves A1's subtree down by one; the hidden row moves with it.
			list.Insert(0, new Node("C"), null);
			Assert.Equal("C;A;A1;A2;B;", Visible());
			Assert.True(Row(a1).IsCollapsed);
		}

		[Fact]
		public void ExpandIconsAreDrawnTransparent()
		{
			DataTreeViewTextBoxCell cell = new DataTreeViewTextBoxCell();

			Assert.Equal(0, cell.CollapsedIcon.GetPixel(0, 0).A);
			Assert.Equal(0, cell.ExpandedIcon.GetPixel(0, 0).A);
		}

		[Fact]
		public void FindAncestorSiblingReturnsTheRowAfterTheSubtree()
		{
			HierarchicalSearchFlag flags = HierarchicalSearchFlag.Sibling | HierarchicalSearchFlag.AncestorSibling | HierarchicalSearchFlag.Next;

			Assert.Same(a2, list.Find(a11, flags));
			Assert.Same(a2, list.Find(a1, flags));
			Assert.Same(b, list.Find(a2, flags));
			Assert.Null(list.Find(b, flags));
			Assert.Null(list.Find(a2, HierarchicalSearchFlag.Sibling | HierarchicalSearchFlag.Next));
		}

		[Fact]
		public void IndentOutdentAndMoveTheCurrentRow()
		{
			grid.CurrentCell = grid.Rows[b.Index].Cells[0];

			support.IndentCurrentRow();
			Assert.Same(a, b.Parent);
			support.OutdentCurrentRow();
			Assert.Null(b.Parent);

			support.MoveUpCurrentRow();
			Assert.Equal("A; A1;  A11; B; A2;", Order());
			Assert.Equal(b.Index, grid.CurrentCell.RowIndex);
			support.MoveDownCurrentRow();
			Assert.Equal("A; A1;  A11; A2; B;", Order());
			Assert.Equal(b.Index, grid.CurrentCell.RowIndex);

			support.Enabled = false;
			support.IndentCurrentRow();
			Assert.Same(a, b.Parent);
		}

		[Fact]
		public void CopyAndPasteInsertsNewSubtrees()
		{
			support.RowPasteMode = DGVRowPasteMode.InsertCopy;
			Select(a1);
			support.CopyRows();

			grid.CurrentCell = grid.Rows[b.Index].Cells[0];
			Select(b);
			support.PasteRows();
			Assert.Equal("A; A1;  A11; A2;A1; A11;B;", Order());

			Node copy = list[4], childCopy = list[5];
			Assert.NotSame(a1, copy);
			Assert.NotSame(a11, childCopy);
			Assert.Same(copy, childCopy.Parent);
			Assert.Null(copy.Parent);

			// Each paste gives new objects again.
			Select(b);
			support.PasteRows();
			Assert.Equal(9, list.Count);
			Assert.NotSame(copy, list[6]);
			Assert.Equal(list.Count, grid.Rows.Count);
		}

		[Fact]
		public void DeleteRemovesSelectedItemsWithTheirChildren()
		{
			Select(a, a2);

			support.Enabled = false;
			support.DeleteSelectedRows();
			Assert.Equal(5, list.Count);

			support.Enabled = true;
			support.DeleteSelectedRows();
			Assert.Equal("B;", Order());
			Assert.Equal(1, grid.Rows.Count);
		}

		[Fact]
		public void InsertSelectedRowsAddsAnEmptySibling()
		{
			Select(a2);

			support.InsertSelectedRows();

			Assert.True(list[3].IsEmpty);
			Assert.Same(a, list[3].Parent);
			Assert.Equal(4, a2.Index);
			Assert.Equal(6, grid.Rows.Count);
		}

		[Fact]
		public void PercentColumnShowsAndParsesPercent()
		{
			DataGridView numbers = new DataGridView();
			DGVNumberColumn column = new DGVNumberColumn();
			column.Format = "P0";
			column.NumberStyle = System.Globalization.NumberStyles.Integer;
			numbers.Columns.Add(column);
			numbers.AllowUserToAddRows = false;
			form.Controls.Add(numbers);
			numbers.Rows.Add(0.45m);

			DataGridViewCell cell = numbers.Rows[0].Cells[0];
			string text = (string)cell.FormattedValue;

			Assert.Equal(0.45m.ToString("P0"), text);
			Assert.Contains("45", text);
			Assert.Equal(0.45m, cell.ParseFormattedValue(text, cell.InheritedStyle, null, null));
			Assert.Null(cell.ParseFormattedValue(" ", cell.InheritedStyle, null, null));
			column.AllowNull = false;
			Assert.Throws<FormatException>(() => cell.ParseFormattedValue(" ", cell.InheritedStyle, null, null));
		}

		private class RecordingRenderer : DGVPrintRenderer
		{
			public readonly List<Point> Cells = new List<Point>();

			public RecordingRenderer(DataGridView grid) : base(grid) { }

			protected override void DrawCell(DataGridViewCell cell, Rectangle cellRect, DataGridViewCellBorderStyle cellBorderStyle)
			{
				base.DrawCell(cell, cellRect, cellBorderStyle);
				Cells.Add(new Point(cell.ColumnIndex, cell.RowIndex));
			}
		}

		[Fact]
		public void PrintRendererMeasuresRowsThatFitAndSkipsCollapsedRows()
		{
			int header = grid.ColumnHeadersHeight, row = grid.Rows[0].Height;
			RecordingRenderer renderer = new RecordingRenderer(grid);
			int rowCount;

			Size all = renderer.MeasureSheetRectangle(new Rectangle(0, 0, 1000, 1000), 0, true, true, out rowCount);
			Assert.Equal(5, rowCount);
			Assert.Equal(header + 5 * row, all.Height);
			Assert.Equal(grid.RowHeadersWidth + grid.Columns[0].Width, all.Width);

			Size two = renderer.MeasureSheetRectangle(new Rectangle(0, 0, 1000, header + 2 * row + 1), 0, true, true, out rowCount);
			Assert.Equal(2, rowCount);
			Assert.Equal(header + 2 * row, two.Height);

			grid.CurrentCell = grid.Rows[b.Index].Cells[0];
			Row(a).IsCollapsed = true;
			Size collapsed = renderer.MeasureSheetRectangle(new Rectangle(0, 0, 1000, header + 2 * row + 1), 0, true, true, out rowCount);
			Assert.Equal(5, rowCount);
			Assert.Equal(header + 2 * row, collapsed.Height);

			using (Bitmap bitmap = new Bitmap(400, 400))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				renderer.Draw(g, new Rectangle(new Point(0, 0), collapsed), 0, rowCount, true, new DGVPrintStyle());
			}
			Assert.Equal(new[] { new Point(-1, -1), new Point(0, -1), new Point(-1, 0), new Point(0, 0), new Point(-1, 4), new Point(0, 4) },
				renderer.Cells.ToArray());

			// Without printAllColumns only the columns shown on screen are printed.
			DataGridViewTextBoxColumn wide = new DataGridViewTextBoxColumn(), hidden = new DataGridViewTextBoxColumn();
			wide.Width = 1000;
			hidden.Width = 50;
			grid.Columns.Add(wide);
			grid.Columns.Add(hidden);
			Application.DoEvents();
			Assert.Equal(all.Width + 1050, renderer.MeasureSheetRectangle(new Rectangle(0, 0, 1000, 1000), 0, true, true, out rowCount).Width);
			Assert.Equal(all.Width + 1000, renderer.MeasureSheetRectangle(new Rectangle(0, 0, 1000, 1000), 0, false, true, out rowCount).Width);
		}
	}
}
