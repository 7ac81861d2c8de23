using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace evrilix.Reporting
{
	/// <summary>
	/// Implements a thread-safe Least Recently Used (LRU) cache for storing key-value pairs with a fixed capacity.
	/// </summary>
	public class LRUCache<TKey, TValue>
	{
			private int _capacity; // Maximum number of items in the cache
			/// <summary>
			/// Each key maps to its node in the recency list, so a hit can move or unlink that node
			/// directly instead of searching the list.
			/// </summary>
			private readonly ConcurrentDictionary<TKey, LinkedListNode<(TKey Key, TValue Value)>> _cacheMap;
			/// <summary>
			/// The front holds the most recently used entry and the back the least, so eviction
			/// always takes the last node.
			/// </summary>
			private readonly LinkedList<(TKey Key, TValue Value)> _lruList;
			private readonly object _lock = new object(); // Guards modifications to the list and capacity

			public LRUCache(int capacity)
			{
				if (capacity <= 0)
					throw new ArgumentException("Capacity must be greater than zero.", nameof(capacity));

				_capacity = capacity;
				_cacheMap = new ConcurrentDictionary<TKey, LinkedListNode<(TKey Key, TValue Value)>>();
				_lruList = new LinkedList<(TKey Key, TValue Value)>();
			}

			public int Capacity
			{
				get => _capacity;
				set
				{
					if (value <= 0)
						throw new ArgumentException("Capacity must be greater than zero.", nameof(Capacity));

					lock (_lock)
					{
							_capacity = value;
							EnsureCapacity(); // Rely on existing logic to handle reduction
					}
				}
			}


			/// <summary>
			/// Removes the item associated with the specified key from the cache, if it exists.
			/// </summary>
			/// <param name="key">The key to remove from the cache.</param>
			/// <param name="value">When this method returns, contains the value associated with the specified key before removal, or the default value if the key was not found.</param>
			/// <returns><c>true</c> if the key was found and removed; otherwise, <c>false</c>.</returns>
			public bool TryRemove(TKey key, out TValue value)
			{
					// The map entry is removed under the lock, so only the thread that wins the
					// removal unlinks the node, and no eviction or Clear unlinks it in between.
					lock (_lock)
					{
						if (_cacheMap.TryRemove(key, out var node))
						{
							_lruList.Remove(node); // Remove from LRU list

							value = node.Value.Value;
							return true;
						}
					}

					value = default;
					return false;
			}

			/// <summary>
			/// Removes all items from the cache, resetting the cache state to empty.
			/// </summary>
			public void Clear()
			{
					lock (_lock) // Ensure thread safety during the dual clear operations
					{
						_lruList.Clear();
						_cacheMap.Clear();
					}
			}

			public void Set(TKey key, TValue value)
			{
					// The lookup and the update or insert happen under the one lock, so several
					// threads that set the same missing key at once add a single node.
					lock (_lock)
					{
							if (_cacheMap.TryGetValue(key, out var cachedItem))
							{
									_lruList.Remove(cachedItem);
									// The node is reused rather than replaced, so the map entry
									// keeps pointing at it and needs no update.
									cachedItem.Value = (key, value); // Update existing item
									_lruList.AddFirst(cachedItem);
							}
							else
							{
									var newNode = new LinkedListNode<(TKey Key, TValue Value)>((key, value));
									_lruList.AddFirst(newNode);
									_cacheMap[key] = newNode;
									// Runs after the insert, so a cache at capacity 3 that
									// receives a fourth key briefly holds four entries and then
									// drops the back node.
									EnsureCapacity();
							}
					}
			}



			/// <summary>
			/// Attempts to retrieve the value associated with the specified key.
			/// </summary>
			/// <param name="key">The key of the value to get.</param>
			/// <param name="value">When this method returns, contains the value associated with the specified key, if the key is found; otherwise, the default value for the type.</param>
			/// <returns><c>true</c> if the key was found; otherwise, <c>false</c>.</returns>
			public bool TryGetValue(TKey key, out TValue value)
			{
					// Lock the lookup and the reordering step, so an entry evicted or removed
					// in between is not unlinked a second time
					lock (_lock)
					{
						if (_cacheMap.TryGetValue(key, out var node))
						{
							// Removing and re-adding the node moves a read entry to the front, so
							// reads also protect it from eviction.
							_lruList.Remove(node);
							_lruList.AddFirst(node); // Move to the front

							value = node.Value.Value;
							return true;
						}
					}

					value = default;
					return false;
			}

			/// <summary>
			/// Gets the number of cached items.
			/// </summary>
			public int Count => _cacheMap.Count;

			private void EnsureCapacity()
			{
					// Compares the map count, not the list length, and removes from both until
					// they fit, so lowering Capacity from 10 to 4 evicts the six oldest entries in
					// one call.
					while (_cacheMap.Count > _capacity)
					{
						var last = _lruList.Last;
						if (last != null)
						{
							_lruList.RemoveLast();
							_cacheMap.TryRemove(last.Value.Key, out _);
						}
					}
			}
	}
}
