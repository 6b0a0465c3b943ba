/*
 * Keeps a tree as a flat list in which each row's subtree follows it, and each row's place is read
 * from its Level compared with its neighbours. Rows enter through Add or Insert, which set the
 * parent before InsertItem checks the position and links the row into its parent's Childs. Indent,
 * Outdent, MoveUp, MoveDown and RemoveItem reparent rows that are already in the list through
 * ChangeParent, which raises ItemParentChanged and then ListChanged. Every ListChanged first
 * recomputes LastNonEmptyItem, and when that moves down with AutoIndentAddedItems on, the new last
 * row can be reparented during the same notification.
 */
namespace Velrotor.Data
{
    #region Using Directives Section.

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    using Velrotor.Collections;
    #endregion
    
    /// <summary>
    /// Hierarchical implementation of the <see cref="System.ComponentModel.BindingList&lt;T&gt;" />.
    /// </summary>
    [Serializable]
    public class HierarchicalList<T> : DynamicList<T>, IHierarchicalList where T : HierarchicalItem, new()
    {
        #region Member Variables

        /// <summary>
        /// When true, AutoIndentItem gives a parentless new last non-empty row the parent of the
        /// previous one; MoveUp turns it off while it raises its move notification.
        /// </summary>
        private bool autoIndentAddedItems;
        /// <summary>
        /// Recomputed by UpdateLastNonEmpty on every OnListChanged; holds the bottom-most row that
        /// is non-empty or has a parent.
        /// </summary>
        private IHierarchicalItem lastNonEmptyItem;

        /// <summary>
        /// The handler lists are kept out of serialization, so a deserialized list starts with no
        /// subscribers.
        /// </summary>
        [field:NonSerialized()]
        private event EventHandler lastNonEmptyItemChanged;

        [field: NonSerialized()]
        private event HierarchicalItemParentChangedEventHandler itemParentChanged;

        #endregion

        #region Constructors 

        public HierarchicalList()
        {
        }
        #endregion

        #region IDynamicList Members

        /// <summary>
        /// Sorting is reported as unsupported; the order of the rows carries the hierarchy, because
        /// Find works out relations from the levels of neighbouring rows.
        /// </summary>
        protected override bool SupportsSortingCore
        {
            get { return false; }
        }

        #endregion

        #region Member Variables

        /// <summary>
        /// First stops the walk at the first match, Last keeps only the final match of a walk, and
        /// All collects every match.
        /// </summary>
        private enum HierarchicalSearchType
        {
            First,
            Last,
            All
        }

        #endregion

        #region Event Declarations

        /// <summary>
        /// Occurs when the last non empty item was changed.
        /// </summary>
        public event EventHandler LastNonEmptyItemChanged
        {
            add{ lastNonEmptyItemChanged += value;}
            remove{lastNonEmptyItemChanged -=value;}
        }

        /// <summary>
        /// Occurs when the parent of an item has changed.
        /// </summary>
        public event HierarchicalItemParentChangedEventHandler ItemParentChanged
        {
            add{ itemParentChanged += value;}
            remove{itemParentChanged -=value;}
        }

        #endregion

        #region Properties

        /// <summary>
        /// Indicates whether items that are added to the list ar automatically indented to the same level as the last
        /// non empty item. The default value is false.
        /// </summary>
        public bool AutoIndentAddedItems
        {
            get{return autoIndentAddedItems;}
            set{autoIndentAddedItems =value;}
        }

        /// <summary>
        /// Gets the last non empty item.
        /// </summary>
        public IHierarchicalItem LastNonEmptyItem
        {
            get{return lastNonEmptyItem;}
            // Raises the change event only on a real change. When the new row lies below the old
            // one, AutoIndentItem may then put it under the old row's parent. Its ChangeParent
            // raises a nested ListChanged, which finds the same row, so this setter returns at the
            // equality test.
            private set
            {
                if (lastNonEmptyItem != value)
                {
                    IHierarchicalItem oldItem = lastNonEmptyItem;
                    lastNonEmptyItem = value;
                    OnLastNonEmptyItemChanged(new EventArgs());

                    if(oldItem != null && lastNonEmptyItem != null && lastNonEmptyItem.Index > oldItem.Index)
                        AutoIndentItem(lastNonEmptyItem, oldItem.Parent);
                }
            }
        }

        #endregion
        
        #region Public Methods

        /// <summary>
        /// With a parent, the item goes after the parent's last descendant, or right after the
        /// parent if it has none. For a parent at index 3 whose descendants run to index 6, the
        /// item is inserted at 7. Without a parent, it is appended.
        /// </summary>
        public void Add(IHierarchicalItem item, IHierarchicalItem parent)
        {
            if(parent != null)
            {
                IHierarchicalItem last = FindLast(parent, HierarchicalSearchFlag.Descendant |
                                                          HierarchicalSearchFlag.AllowEmpty |
                                                          HierarchicalSearchFlag.Next);
                if(last == null)
                    Insert(parent.Index + 1, item, parent);
                else
                    Insert(last.Index +1 , item, parent);
            }
            else
                Insert(this.Count, item, null);
        }

        /// <summary>
        /// Parent is set before the base insert so that InsertItem can check the position against
        /// it and add the item to the parent's Childs.
        /// </summary>
        public void Insert(int index, IHierarchicalItem item, IHierarchicalItem parent)
        {
            T listItem = (T)item;
            listItem.Parent = parent;
            base.Insert(index, (T)item);
        }

        public void Indent(IHierarchicalItem item)
        {
            Indent(new IHierarchicalItem[] { item });
        }

        public void Indent(IHierarchicalItem[] items)
        {
            IndentItems(items);
        }

        public void Outdent(IHierarchicalItem item)
        {
            OutdentItems(new IHierarchicalItem[] { item });
        }

        public void Outdent(IHierarchicalItem[] items)
        {
            OutdentItems(items);
        }

        /// <summary>
        /// Moves the specified item on top of the prior item.
        /// </summary>
        /// <param name="item"></param>
        public void MoveUp(IHierarchicalItem item)
        {
            // The first row has nothing above it to swap with.
            if(item.Index <= 0)
                return;

            int itemIndex = item.Index;
            
            // Finds the end of the item's subtree, so that the item moves together with its
            // descendants.
            IHierarchicalItem previous = FindLast(item, HierarchicalSearchFlag.Descendant |
                                                        HierarchicalSearchFlag.AllowEmpty |
                                                        HierarchicalSearchFlag.Next);

            if(previous == null)
                previous = item;

            // The row directly above the item is taken out and put back after the item's subtree.
            // This works on Items directly, so InsertItem and RemoveItem do not run. For A(0),
            // B(1) child of A and C(2) at the root, MoveUp(C) gives [A, C, B], and C takes B's
            // parent A.
            IHierarchicalItem before = this[item.Index - 1];

            // On move the list items before the new index!
            this.Items.Remove(before as T);
            this.Items.Insert(this.Items.IndexOf(previous as T) + 1, before as T);
            
            ChangeParent(item, before.Parent);

            // Auto-indent is off during the move notification so that the UpdateLastNonEmpty it
            // triggers does not reparent rows, and the finally block restores it even if a handler
            // throws.
            bool savedValue = autoIndentAddedItems;

            autoIndentAddedItems = false;
            try
            {
                // New index itemIndex - 1, old index itemIndex.
                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemMoved, itemIndex - 1, itemIndex));
            }
            finally
            {
                autoIndentAddedItems = savedValue;
            }
        }

        /// <summary>
        /// Moves the specified item under the following item.
        /// </summary>
        /// <param name="item"></param>
        public void MoveDown(IHierarchicalItem item)
        {
            // An item whose subtree ends the list or the filled rows is caught by the test below.
            int itemIndex = item.Index;

            // Finds the end of the item's subtree; the block from the item to that row is the part
            // that moves down.
            IHierarchicalItem next = FindLast(item, HierarchicalSearchFlag.Descendant |
                                                        HierarchicalSearchFlag.AllowEmpty |
                                                        HierarchicalSearchFlag.Next);
            if(next == null)
                next = item;

            // Nothing filled lies below, or no row at all, so there is nothing to move past.
            if(next == this.lastNonEmptyItem || next.Index + 1 >= this.Count)
                return;

            // The row after the block is taken out and put back at the item's position, which
            // shifts the whole block down by one.
            IHierarchicalItem after = this[next.Index + 1];

            // On move the list items before the new index!
            this.Items.Remove(after as T);
            this.Items.Insert(this.Items.IndexOf(item as T), after as T);

            // The item goes under the row it passed when that row has children, otherwise under
            // that row's parent. For A(0), then B(1) with child C(2), MoveDown(A) gives [B, A, C],
            // with A under B.
            ChangeParent(item, after.Childs.Count > 0 ? after : after.Parent);

            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemMoved, itemIndex + 1, itemIndex));
        }

        /// <summary>
        /// Find returns the first match or null, FindLast the final match of the walk or null, and
        /// FindAll every match. With both Previous and Next set, the upward walk is tried first.
        /// </summary>
        public IHierarchicalItem Find(IHierarchicalItem current, HierarchicalSearchFlag flags)
        {
            IHierarchicalItem[] items = Find(current, flags, HierarchicalSearchType.First);
            return items.Length > 0 ? items[0] : null;  
        }

        public IHierarchicalItem FindLast(IHierarchicalItem current, HierarchicalSearchFlag flags)
        {
            IHierarchicalItem[] items = Find(current, flags, HierarchicalSearchType.Last);
            return items.Length > 0 ? items[0] : null;
        }

        public IHierarchicalItem[] FindAll(IHierarchicalItem current, HierarchicalSearchFlag flags)
        {
            return Find(current, flags, HierarchicalSearchType.All);
        }

        #endregion
        
		#region Private Methods 

        /// <summary>
        /// Sorts a copy ascending by Index, so that parents come before their selected descendants
        /// and the caller's array is left as it was.
        /// </summary>
        private List<IHierarchicalItem> GetSortedItemsList(IHierarchicalItem[] items)
        {
            List<IHierarchicalItem> lst = new List<IHierarchicalItem>();
            lst.AddRange(items);

            lst.Sort(delegate(IHierarchicalItem item1, IHierarchicalItem item2)
            {
                return item1.Index > item2.Index ? 1 : item1.Index < item2.Index ? -1 : 0;
            });

            return lst;
        }

        private void IndentItems(IHierarchicalItem[] items)
        {
            List<IHierarchicalItem> indentList = GetSortedItemsList(items);

            // Each IndentItem call removes at least its own item from the list, so the loop always
            // ends.
            while(indentList.Count > 0)
                IndentItem(indentList[0], indentList);
        }

        /// <summary>
        /// The new parent is the nearest non-empty row above at the same level; deeper rows on the
        /// way are skipped. An empty item, or an item with no such row above it, keeps its parent.
        /// Empty rows directly above a moved item go under the same new parent.
        /// </summary>
        private void IndentItem(IHierarchicalItem item, List<IHierarchicalItem> list)
        {
            list.Remove(item);

            IHierarchicalItem previous = Find(item, HierarchicalSearchFlag.Sibling | HierarchicalSearchFlag.Previous);
           
                if(!item.IsEmpty && previous != null)
                {
                    IndentPreceedingEmptyItems(item, previous);
                    ChangeParent(item, previous);
                }

            // Selected rows that descend from the item move with it, so they are dropped here.
            // Because the list is sorted, they form its leading run.
            while(list.Count > 0 && list[0].DescendsFrom(item))
                list.RemoveAt(0);
        }

        private void OutdentItems(IHierarchicalItem[] items)
        {
            List<IHierarchicalItem> indentList = GetSortedItemsList(items);

            while(indentList.Count > 0)
                OutdentItem(indentList[0], indentList);
        }

        /// <summary>
        /// For a non-empty item with a parent, the later non-empty siblings are outdented first, by
        /// recursion, so the last one moves first. Then the remaining rows after the item at its
        /// level, empty ones included, move to the grandparent, starting from the last, and leave
        /// the pending list. Finally the item itself moves to the grandparent.
        /// </summary>
        private void OutdentItem(IHierarchicalItem item, List<IHierarchicalItem> list)
        {
            list.Remove(item);
            
            IHierarchicalItem parent = item.Parent;

            if(!item.IsEmpty && parent != null)
            {
                // Outdent all Siblings
				IHierarchicalItem nextsibling = Find(item, HierarchicalSearchFlag.Sibling | HierarchicalSearchFlag.Next);
                if(nextsibling != null)
                    OutdentItem(nextsibling, list);

                // Outdent descendants of Siblings
				IHierarchicalItem[] mynextsiblings = FindAll(item, HierarchicalSearchFlag.AnyNextSibling);
                for(int i = mynextsiblings.Length -1; i >= 0; --i)
                {
                    ChangeParent(mynextsiblings[i], parent.Parent);
                    if(list.Contains(mynextsiblings[i]))
                        list.Remove(mynextsiblings[i]);
                }

                // Outdent item
                IHierarchicalItem sibling = Find(item, HierarchicalSearchFlag.Sibling | HierarchicalSearchFlag.Previous);
                
                ChangeParent(item, parent.Parent);

                // Reindent only whenever there no other chdild beoynd that point.
                // For sample:
                // Item 1
                // Item 2
                // Item 3
                // if parent of item3 outdent then item 1 and two will also be reindented.  
                if(sibling == null)
                    IndentPreceedingEmptyItems(item, parent.Parent);
            }

            while(list.Count > 0 && list[0].DescendsFrom(item))
                list.RemoveAt(0);
        }

        /// <summary>
        /// Walks upward from the row above the item while the rows are empty and stops at the first
        /// non-empty row or at the top. A null newParent makes those rows roots. With empty rows at
        /// 4 and 5 above an item at 6, row 5 and then row 4 are reparented.
        /// </summary>
        private void IndentPreceedingEmptyItems(IHierarchicalItem item, IHierarchicalItem newParent)
        {
            int i = item.Index - 1;
            while(i >= 0 && this[i].IsEmpty)
            {
                ChangeParent(this[i], newParent);
                i--;
            }
        }

        /// <summary>
        /// Scans from the bottom and skips only rows that are both empty and parentless, so an
        /// empty row with a parent still counts. The result is null for an empty list or one that
        /// holds only empty root rows.
        /// </summary>
        private void UpdateLastNonEmpty()
        {
            for(int i =  this.Count -1; i >= 0; --i)
            {
                if(this[i].IsEmpty && this[i].Parent == null)
                    continue;

                LastNonEmptyItem = this[i];
                return;
            }

            LastNonEmptyItem = null;
        }

        /// <summary>
        /// Throws on a null item and returns an empty array for an item that is not in the list.
        /// Next is searched only for All, or when Previous found nothing. With neither direction
        /// flag, the result is empty.
        /// </summary>
        private IHierarchicalItem[] Find(IHierarchicalItem current, HierarchicalSearchFlag flags, HierarchicalSearchType type)
        {
            if(current == null)
                throw new ArgumentException();

            // If current is not part of the list return nothing
            if(current.Index < 0)
                return new IHierarchicalItem[] { };
 
            ArrayList al = new ArrayList();

            if((flags & HierarchicalSearchFlag.Previous) == HierarchicalSearchFlag.Previous)
                Find(current, flags, type, -1, ref al);

            if((flags & HierarchicalSearchFlag.Next) == HierarchicalSearchFlag.Next)
                if(type == HierarchicalSearchType.All || al.Count == 0)
                    Find(current, flags, type, +1, ref al);

            return al.ToArray(typeof(IHierarchicalItem)) as IHierarchicalItem[];
        }

        /// <summary>
        /// Walks from the row next to current in the given direction and stops at a shallower row
        /// unless AncestorSibling is set. A same-level row also stops the walk unless Sibling is set.
        /// </summary>
        private void Find(IHierarchicalItem current, HierarchicalSearchFlag flags, HierarchicalSearchType type, int increment, ref ArrayList result)
        {
            // The index moves before the tests, so continue still advances. Deeper rows can match
            // only with Descendant, or with Child when they are exactly one level deeper;
            // otherwise Sibling skips over them, and without Sibling they end the walk. A row
            // needs to be non-empty unless AllowEmpty is set. For example, FindLast from a level-0
            // row at 3 with Descendant | AllowEmpty | Next matches rows 4 to 6 and stops at the
            // level-0 row 7, returning row 6.
            int i = current.Index + increment;
            int level = current.Level;
            IHierarchicalItem last = null;

            // Searching Next and Previous
            while(i >= 0 && i <= (this.Count -1))
            {
                IHierarchicalItem temp = this[i];
                i = i + increment;

                // High level or sibling not requested!
                if((temp.Level < level && (flags & HierarchicalSearchFlag.AncestorSibling) == 0) || (temp.Level == level && (flags & HierarchicalSearchFlag.Sibling) == 0))
                    break;

                // Child or descendant!
                if(temp.Level > level && (flags & HierarchicalSearchFlag.Descendant) == 0)
                {
                    if(temp.Level > level +1 || (flags & HierarchicalSearchFlag.Child) == 0)
                    {
                        if((flags & HierarchicalSearchFlag.Sibling) != 0)
                            continue;

                        break;
                    }
                }

                if(!temp.IsEmpty || (flags & HierarchicalSearchFlag.AllowEmpty) != 0)
                {
                    last = temp;

                    if(type == HierarchicalSearchType.First || type == HierarchicalSearchType.All)
                        result.Add(temp);

                    if(type == HierarchicalSearchType.First)
                        break;
                }
            }

            // For Previous, the last row visited is the one farthest upward.
            if(type == HierarchicalSearchType.Last && last != null)
                result.Add(last);
        }

        /// <summary>
        /// Runs after the list has been deserialized and links each item back to this list.
        /// </summary>
        [OnDeserialized()]
        private void OnDeserialized(StreamingContext stream)
        {
            // The reference to the owning list is not serialized.
            foreach (HierarchicalItem item in this)
                item.List = this;
        }

        #endregion

        #region Event methods

        protected virtual void OnLastNonEmptyItemChanged(EventArgs e)
        {
            if (lastNonEmptyItemChanged != null)
                lastNonEmptyItemChanged(this, e);
        }

        protected virtual void OnItemParentChanged(HierarchicalItemParentChangedEventArgs e)
        {
            if (itemParentChanged != null)
                itemParentChanged(this, e);
        }

        #endregion
        
        #region DynamicList Members

        /// <summary>
        /// LastNonEmptyItem is refreshed before subscribers are told. Any auto-indent it causes
        /// raises nested ListChanged events that reach them before this one.
        /// </summary>
        protected override void OnListChanged(ListChangedEventArgs e)
        {
            UpdateLastNonEmpty();
            base.OnListChanged(e);
        }

        /// <summary>
        /// Rejects an item that already belongs to a list and a position at or before its parent.
        /// It also rejects a position after the parent's next row at the parent's level: with the
        /// parent at 2 and that row at 5, index 6 throws.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            if (item.List != null)
                throw new InvalidOperationException();

            if (item.Parent != null)
			{
                if (item.Parent.Index >= index)
                    throw new InvalidOperationException();

				IHierarchicalItem parentLastDescendant = Find(item.Parent, HierarchicalSearchFlag.AnyNextSibling);
                if (parentLastDescendant != null && parentLastDescendant.Index < index)
                    throw new InvalidOperationException();
			}

            item.List = this;

            base.InsertItem(index, item);

            // The Contains test keeps a child from being added twice when it comes back in through
            // the child loop below, because its Parent and Childs are already set there.
            if (item.Parent != null && !item.Parent.Childs.Contains(item))
            {
                item.Parent.Childs.Add(item);
                OnItemParentChanged(new HierarchicalItemParentChangedEventArgs(item, null));
                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, item.Index));
            }

            IHierarchicalItem previous = null;

            // base.Insert calls this override again, so each child is checked and its own children
            // are placed as well. The first child goes directly after the item, and each later
            // child goes after the end of the previous child's subtree. For an item at 4 with
            // children X and Y, where X has child Z, X goes to 5, Z to 6 and Y to 7.
            foreach (IHierarchicalItem child in item.Childs)
            {
				if (previous == null)
					base.Insert(item.Index + 1, (T)child);
				else
				{
					IHierarchicalItem sameLevel = Find(previous, HierarchicalSearchFlag.Descendant |
																 HierarchicalSearchFlag.AllowEmpty |
																 HierarchicalSearchFlag.Next);
                    base.Insert(sameLevel != null ? sameLevel.Index + 1 : previous.Index + 1, (T)child);
				}

                previous = child;
            }
        }

        /// <summary>
        /// The item is detached from its parent, and then each child is removed through Remove,
        /// which re-enters here, until Childs is empty. The index stays valid for the final removal
        /// because descendants lie after the item.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            HierarchicalItem item = this[index];
            
            IHierarchicalItem parent = item.Parent;

            ChangeParent(item, null);
            while (item.Childs.Count > 0)
                Remove((T)item.Childs[0]);

            item.List = null;
            base.RemoveItem(index);

            // When the old parent has no non-empty direct child left, its remaining children move
            // to the grandparent, starting from the last. Each ChangeParent takes the child out of
            // Childs, so the loop ends.
            if(parent != null && Find(parent, HierarchicalSearchFlag.Child | HierarchicalSearchFlag.Next) == null)
            {
                while(parent.Childs.Count > 0)
                {
                    IHierarchicalItem c = parent.Childs[parent.Childs.Count - 1];
                    ChangeParent(c, parent.Parent);
                }
            }
        }

        #endregion

        #region IHierarchicalList Members

        /// <summary>
        /// Acts only when the flag is on and the item has no parent. It moves the empty rows
        /// directly above the item, and then the item, under the given parent.
        /// </summary>
        protected virtual void AutoIndentItem(IHierarchicalItem item, IHierarchicalItem parent)
        {
            if(autoIndentAddedItems && item.Parent == null)
            {
                IndentPreceedingEmptyItems(item, parent);
                ChangeParent(item, parent);
            }
        }
        
        /// <summary>
        /// An unchanged parent returns early, without events. An item cannot become its own parent,
        /// and a parent that already lists it is rejected. The item is unlinked from its old
        /// parent, its Parent is set, and it is appended to the new parent's Childs. Then
        /// ItemParentChanged is raised with the old parent, followed by ItemChanged at the item's
        /// index.
        /// </summary>
        protected virtual void ChangeParent(IHierarchicalItem item, IHierarchicalItem newParent)
        {
            if(item == null)
                throw new InvalidOperationException();

            if(item.Parent == newParent)
                return;

            if(newParent != null && (newParent == item || newParent.Childs.Contains(item)))
                throw new InvalidOperationException();

            IHierarchicalItem oldParent = item.Parent;
            if(oldParent != null)
                oldParent.Childs.Remove(item);

            T hitem = (T)item;
            hitem.Parent = newParent;

            if(newParent != null)
                newParent.Childs.Add(item);

            OnItemParentChanged(new HierarchicalItemParentChangedEventArgs(item, oldParent));
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, item.Index));
        }

        #endregion
    }
}
