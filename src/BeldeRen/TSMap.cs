/*
 * Two multimaps that file several values under one key. ListMultiMap keeps them in a List that
 * preserves order and duplicates, and SetMultiMap keeps them in a HashSet that holds each value
 * once. Add creates a key's collection on first use, and Remove deletes the key once its
 * collection becomes empty. Storage exposes the backing dictionary itself, so edits made through
 * it bypass that cleanup.
 */
using System;
using System.Collections.Generic;

namespace BeldeRen
{
	[Serializable]
	public class ListMultiMap<TKey, TValue>
	{
		private readonly Dictionary<TKey, List<TValue>> storage = new Dictionary<TKey, List<TValue>>();
		public Dictionary<TKey, List<TValue>> Storage => storage;
		public int KeysCount => storage.Keys.Count;

		public int Count
		{
			get
			{
				// Sums the sizes of every key's collection on each read, so the cost grows with
				// the number of keys.
				var count = 0;
				foreach (var kvp in storage)
				{
					count += kvp.Value.Count;
				}
				return count;
			}
		}

		public void Add(TKey key, TValue value)
		{
			if (!storage.ContainsKey(key))
			{
				storage[key] = new List<TValue>();
			}
			storage[key].Add(value);
		}

		public void Remove(TKey key, TValue value)
		{
			if (storage.ContainsKey(key) && storage[key].Contains(value))
			{
				// Removes a single matching occurrence, and any other duplicates under the key
				// remain.
				storage[key].Remove(value);
				if (storage[key].Count == 0)
				{
					storage.Remove(key);
				}
			}
		}

		public void Clear()
		{
			storage.Clear();
		}

		public bool ContainsKey(TKey key)
		{
			return storage.ContainsKey(key);
		}

		public bool Contains(TKey key, TValue value)
		{
			return storage.ContainsKey(key) && storage[key].Contains(value);
		}

		public List<TValue> this[TKey key]
		{
			get
			{
				if (!storage.ContainsKey(key))
				{
					throw new KeyNotFoundException($"The given key {key} was not found in the collection.");
				}

				// Returns the stored list itself, so changes made to it change the map.
				return storage[key];
			}
		}
	}

	[Serializable]
	public class SetMultiMap<TKey, TValue>
	{
		private readonly Dictionary<TKey, HashSet<TValue>> storage = new Dictionary<TKey, HashSet<TValue>>();
		public Dictionary<TKey, HashSet<TValue>> Storage => storage;

		public int KeysCount => storage.Keys.Count;

		public int Count
		{
			get
			{
				var count = 0;
				foreach (var kvp in storage)
				{
					count += kvp.Value.Count;
				}
				return count;
			}
		}

		public void Add(TKey key, TValue value)
		{
			if (!storage.ContainsKey(key))
			{
				storage[key] = new HashSet<TValue>();
			}
			// Adding a value that is already in the set has no effect and leaves Count unchanged.
			storage[key].Add(value);
		}

		public void Remove(TKey key, TValue value)
		{
			if (storage.ContainsKey(key) && storage[key].Contains(value))
			{
				storage[key].Remove(value);
				if (storage[key].Count == 0)
				{
					storage.Remove(key);
				}
			}
		}

		public void Clear()
		{
			storage.Clear();
		}

		public bool ContainsKey(TKey key)
		{
			return storage.ContainsKey(key);
		}

		public bool Contains(TKey key, TValue value)
		{
			return storage.ContainsKey(key) && storage[key].Contains(value);
		}

		public HashSet<TValue> this[TKey key]
		{
			get
			{
				if (!storage.ContainsKey(key))
				{
					throw new KeyNotFoundException($"The given key {key} was not found in the collection.");
				}

				return storage[key];
			}
		}
	}
}
