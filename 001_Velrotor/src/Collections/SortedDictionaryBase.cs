namespace Velrotor.Collections
{
	#region Using Directives Section.

	using System;
	using System.Collections;
	using System.Collections.Generic;

	#endregion

	/// <summary>
	/// A dictionary kept in key order that reports every added, replaced and removed entry through
	/// ItemChanged.
	/// </summary>
	[Serializable]
	public class SortedDictionaryBase<TKey, TValue> : IDictionary<TKey, TValue>
	{
		#region Member Variables

		private SortedDictionary<TKey, TValue> items;

		/// <summary>
		/// Not serialized: after deserialization the dictionary has no subscribers.
		/// </summary>
		[field: NonSerialized()]
		public event EventHandler<DictionaryChangeEventArgs> ItemChanged;

		#endregion

		#region Constructors

		public SortedDictionaryBase()
		{
			items = new SortedDictionary<TKey, TValue>();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Setting a key that is not there adds it (Add); setting an existing key replaces its value
		/// (Replace).
		/// </summary>
		public TValue this[TKey key]
		{
			get { return items[key]; }
			set
			{
				TValue oldValue;
				if (items.TryGetValue(key, out oldValue))
				{
					items[key] = value;
					OnItemChanged(new DictionaryChangeEventArgs(DictionaryChangeAction.Replace, key, oldValue, value));
				}
				else
				{
					items[key] = value;
					OnItemChanged(new DictionaryChangeEventArgs(DictionaryChangeAction.Add, key, null, value));
				}
			}
		}

		/// <summary>
		/// The keys in ascending order.
		/// </summary>
		public ICollection<TKey> Keys
		{
			get { return items.Keys; }
		}

		/// <summary>
		/// The values in the order of their keys.
		/// </summary>
		public ICollection<TValue> Values
		{
			get { return items.Values; }
		}

		public int Count
		{
			get { return items.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Throws, as a Dictionary does, when the key is already there.
		/// </summary>
		public void Add(TKey key, TValue value)
		{
			items.Add(key, value);
			OnItemChanged(new DictionaryChangeEventArgs(DictionaryChangeAction.Add, key, null, value));
		}

		public bool Remove(TKey key)
		{
			TValue oldValue;
			if (!items.TryGetValue(key, out oldValue))
				return false;

			items.Remove(key);
			OnItemChanged(new DictionaryChangeEventArgs(DictionaryChangeAction.Remove, key, oldValue, null));
			return true;
		}

		public bool ContainsKey(TKey key)
		{
			return items.ContainsKey(key);
		}

		public bool TryGetValue(TKey key, out TValue value)
		{
			return items.TryGetValue(key, out value);
		}

		/// <summary>
		/// Removes the entries one by one, so each is reported.
		/// </summary>
		public void Clear()
		{
			foreach (TKey key in new List<TKey>(items.Keys))
				Remove(key);
		}

		public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		#endregion

		#region ICollection<KeyValuePair<TKey,TValue>> Members

		void ICollection<KeyValuePair<TKey, TValue>>.Add(KeyValuePair<TKey, TValue> item)
		{
			Add(item.Key, item.Value);
		}

		bool ICollection<KeyValuePair<TKey, TValue>>.Contains(KeyValuePair<TKey, TValue> item)
		{
			return ((ICollection<KeyValuePair<TKey, TValue>>)items).Contains(item);
		}

		void ICollection<KeyValuePair<TKey, TValue>>.CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
		{
			items.CopyTo(array, arrayIndex);
		}

		bool ICollection<KeyValuePair<TKey, TValue>>.Remove(KeyValuePair<TKey, TValue> item)
		{
			if (!((ICollection<KeyValuePair<TKey, TValue>>)items).Contains(item))
				return false;

			return Remove(item.Key);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion

		#region Event methods

		protected virtual void OnItemChanged(DictionaryChangeEventArgs e)
		{
			if (ItemChanged != null)
				ItemChanged(this, e);
		}

		#endregion
	}
}
