using System;
using System.Collections.Generic;
using System.ComponentModel;
using Velrotor.Collections;
using Velrotor.Data;
using Xunit;

namespace Velrotor.Tests.Part001
{
	public class CollectionTests
	{
		private class Names : CollectionBase<string>
		{
			public List<string> Removed = new List<string>();

			protected override void RemoveItem(int index)
			{
				Removed.Add(this[index]);
				base.RemoveItem(index);
			}
		}

		[Fact]
		public void CollectionBaseRaisesEventsAndClearsThroughRemoveItem()
		{
			Names names = new Names();
			List<string> log = new List<string>();
			names.ItemAdded += delegate(object s, CollectionChangeEventArgs e) { log.Add("+" + e.Element + names.Count); };
			names.ItemRemoved += delegate(object s, CollectionChangeEventArgs e) { log.Add("-" + e.Element + names.Count); };

			names.Add("a");
			names.Insert(0, "b");
			((System.Collections.IList)names).Add("c");
			names.Remove("a");
			names.Clear();

			// Each event comes after the change, so the count already includes it.
			Assert.Equal(new[] { "+a1", "+b2", "+c3", "-a2", "-c1", "-b0" }, log);
			Assert.Equal(new[] { "a", "c", "b" }, names.Removed);
		}

		[Fact]
		public void SortedDictionaryBaseKeepsKeyOrderAndReportsChanges()
		{
			SortedDictionaryBase<DateTime, string> days = new SortedDictionaryBase<DateTime, string>();
			List<DictionaryChangeEventArgs> log = new List<DictionaryChangeEventArgs>();
			days.ItemChanged += delegate(object s, DictionaryChangeEventArgs e) { log.Add(e); };
			DateTime d1 = new DateTime(2024, 1, 1), d2 = new DateTime(2024, 1, 2), d3 = new DateTime(2024, 1, 3);

			days.Add(d3, "c");
			days[d1] = "a";
			days.Add(d2, "b");
			days[d1] = "A";
			Assert.True(days.Remove(d2));
			Assert.False(days.Remove(d2));
			Assert.Throws<ArgumentException>(() => days.Add(d1, "x"));

			Assert.Equal(new[] { d1, d3 }, days.Keys);
			Assert.Equal(new[] { "A", "c" }, days.Values);
			// The refused Remove and Add report nothing.
			Assert.Equal(5, log.Count);
			Assert.Equal(DictionaryChangeAction.Add, log[1].Action);
			Assert.Null(log[1].OldValue);
			Assert.Equal(DictionaryChangeAction.Replace, log[3].Action);
			Assert.Equal("a", log[3].OldValue);
			Assert.Equal("A", log[3].NewValue);
			Assert.Equal(DictionaryChangeAction.Remove, log[4].Action);
			Assert.Equal("b", log[4].OldValue);
			Assert.Null(log[4].NewValue);
		}

		[Fact]
		public void DynamicListCreatesUnlistedItemsAndMarksItselfModified()
		{
			HierarchicalList<Row> list = new HierarchicalList<Row>();
			IDynamicList dynamicList = list;

			Row created = (Row)dynamicList.CreateNew();
			Assert.Empty(list);
			Assert.Equal(-1, created.Index);
			Assert.False(list.IsModified);

			list.Add(created);
			Assert.True(list.IsModified);

			Row other = new Row("B");
			list.Add(other);
			list.IsModified = false;
			created.Name = "A";
			Assert.True(list.IsModified);

			list.IsModified = false;
			list.MoveUp(other);
			Assert.True(list.IsModified);

			list.IsModified = false;
			list.Remove(other);
			Assert.True(list.IsModified);

			// Clear goes through RemoveItem, which detaches each item from the list.
			list.Clear();
			Assert.Null(created.List);
		}
	}
}
