using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Velrotor.Data;
using Xunit;

namespace Velrotor.Tests.Part001
{
	[Serializable]
	public class Row : HierarchicalItem
	{
		private string name;

		public Row() { }
		public Row(string name) { this.name = name; }

		public string Name
		{
			get { return name; }
			set { name = value; OnPropertyChanged("Name"); }
		}

		public override bool IsEmpty
		{
			get { return string.IsNullOrEmpty(name); }
		}
	}

	public class HierarchicalListTests
	{
		private static HierarchicalList<Row> List(params Row[] rows)
		{
			HierarchicalList<Row> list = new HierarchicalList<Row>();
			foreach (Row row in rows)
				list.Add(row);
			return list;
		}

		private static string Order(HierarchicalList<Row> list)
		{
			string s = "";
			foreach (Row row in list)
				s += new string(' ', row.Level) + row.Name + ";";
			return s;
		}

		[Fact]
		public void AddUnderParentGoesAfterItsSubtree()
		{
			Row a = new Row("A"), b = new Row("B"), c = new Row("C"), d = new Row("D");
			HierarchicalList<Row> list = List(a, d);

			list.Add(b, a);
			list.Add(c, a);

			Assert.Equal("A; B; C;D;", Order(list));
			Assert.Same(a, c.Parent);
			Assert.Equal(new IHierarchicalItem[] { b, c }, a.Childs);
			Assert.True(c.DescendsFrom(a));
			Assert.False(a.DescendsFrom(a));

			// An item already in a list, or a child put beyond its parent's next sibling, is refused.
			Assert.Throws<InvalidOperationException>(() => list.Add(b));
			Assert.Throws<InvalidOperationException>(() => list.Insert(4, new Row("E"), a));
		}

		[Fact]
		public void IndentAndOutdent()
		{
			Row a = new Row("A"), b = new Row("B"), c = new Row("C"), empty = new Row();
			HierarchicalList<Row> list = List(a, b, empty, c);

			list.Indent(new IHierarchicalItem[] { b, c });
			Assert.Equal("A; B; ; C;", Order(list));
			Assert.Same(a, c.Parent);

			// The first row has no earlier sibling to go under.
			list.Indent(a);
			Assert.Equal(0, a.Level);

			list.Outdent(c);
			Assert.Equal("A; B; ;C;", Order(list));
			Assert.Null(c.Parent);
			Assert.Equal(new IHierarchicalItem[] { b, empty }, a.Childs);
		}

		[Fact]
		public void MoveUpAndDownCarryTheSubtree()
		{
			Row a = new Row("A"), b = new Row("B"), c = new Row("C");
			HierarchicalList<Row> list = List(a, b);
			list.Add(c, b);

			list.MoveUp(b);
			Assert.Equal("B; C;A;", Order(list));

			list.MoveDown(b);
			Assert.Equal("A;B; C;", Order(list));

			// Nothing filled lies below the last subtree, and no row below an empty row that ends the list.
			list.MoveDown(b);
			Assert.Equal("A;B; C;", Order(list));
			Row empty = new Row();
			list.Add(empty);
			list.MoveDown(empty);
			Assert.Equal("A;B; C;;", Order(list));
		}

		[Fact]
		public void RemovingAParentRemovesItsChildren()
		{
			Row a = new Row("A"), b = new Row("B"), c = new Row("C"), d = new Row("D");
			HierarchicalList<Row> list = List(a, d);
			list.Add(b, a);
			list.Add(c, b);

			list.Remove(a);

			Assert.Equal("D;", Order(list));
			Assert.Equal(-1, c.Index);
			Assert.Null(c.List);
			Assert.Empty(a.Childs);
		}

		[Fact]
		public void FindWithSearchFlags()
		{
			Row a = new Row("A"), b = new Row("B"), empty = new Row(), c = new Row("C"), d = new Row("D");
			HierarchicalList<Row> list = List(a, d);
			list.Add(b, a);
			list.Add(empty, a);
			list.Add(c, b);

			Assert.Equal("A; B;  C; ;D;", Order(list));
			Assert.Null(list.Find(b, HierarchicalSearchFlag.Sibling | HierarchicalSearchFlag.Next));
			Assert.Same(empty, list.Find(b, HierarchicalSearchFlag.AnyNextSibling));
			Assert.Same(a, list.Find(d, HierarchicalSearchFlag.Sibling | HierarchicalSearchFlag.Previous));
			Assert.Equal(new IHierarchicalItem[] { b }, list.FindAll(a, HierarchicalSearchFlag.Child | HierarchicalSearchFlag.Next));
			Assert.Equal(new IHierarchicalItem[] { b, c }, list.FindAll(a, HierarchicalSearchFlag.Descendant | HierarchicalSearchFlag.Next));
			Assert.Same(empty, list.FindLast(a, HierarchicalSearchFlag.Descendant | HierarchicalSearchFlag.AllowEmpty | HierarchicalSearchFlag.Next));
			Assert.Empty(list.FindAll(new Row("X"), HierarchicalSearchFlag.Sibling | HierarchicalSearchFlag.Next));
		}

		[Fact]
		public void BinaryCopyKeepsTreeAndDropsSubscribers()
		{
			Row a = new Row("A"), b = new Row("B");
			HierarchicalList<Row> list = List(a);
			list.Add(b, a);
			// A form-like subscriber that cannot be serialized.
			list.ListChanged += delegate { };
			list.ItemAdded += delegate { };
			a.PropertyChanged += delegate { };

			BinaryFormatter formatter = new BinaryFormatter();
			MemoryStream stream = new MemoryStream();
			formatter.Serialize(stream, list);
			stream.Position = 0;
			HierarchicalList<Row> copy = (HierarchicalList<Row>)formatter.Deserialize(stream);

			Assert.Equal("A; B;", Order(copy));
			Assert.Equal(1, copy[1].Index);
			Assert.Same(copy[0], copy[1].Parent);
		}
	}
}
