/*
 * Exercises LRUCache through its public members: eviction of the least recently used entry,
 * trimming when Capacity shrinks, rejection of zero capacity, and consistency under parallel Set,
 * TryGetValue, TryRemove and Clear calls.
 */
using System;
using System.Threading.Tasks;
using Xunit;

namespace evrilix.Reporting.Tests
{
	public class LRUCacheTests
	{
		[Fact]
		public void EvictsTheLeastRecentlyUsedEntry()
		{
			var cache = new LRUCache<int, string>(3);
			cache.Set(1, "one");
			cache.Set(2, "two");
			cache.Set(3, "three");
			Assert.True(cache.TryGetValue(1, out var one));
			Assert.Equal("one", one);

			// Reading key 1 made it the most recent, so the order from oldest is 2, 3, 1, and
			// adding 4 must evict key 2.
			cache.Set(4, "four");

			Assert.Equal(3, cache.Count);
			Assert.False(cache.TryGetValue(2, out _));
			Assert.True(cache.TryGetValue(1, out _));

			cache.Capacity = 1;

			Assert.Equal(1, cache.Count);
			Assert.True(cache.TryGetValue(1, out _));
		}

		[Fact]
		public void RejectsZeroCapacityAndMissingKeys()
		{
			Assert.Throws<ArgumentException>(() => new LRUCache<int, int>(0));
			var cache = new LRUCache<int, int>(1);
			Assert.Throws<ArgumentException>(() => cache.Capacity = 0);
			Assert.False(cache.TryRemove(7, out _));
		}

		[Fact]
		public void ConcurrentSetsReadsAndRemovesKeepTheListWhole()
		{
			for (int round = 0; round < 500; round++)
			{
				var cache = new LRUCache<int, int>(100);
				Parallel.For(0, 8, thread =>
				{
					for (int key = 0; key < 100; key++)
						cache.Set(key, thread);
				});
				for (int key = 0; key < 100; key++)
					cache.TryRemove(key, out _);

				// Keys 0 to 100 are 101 entries for a capacity of 100, so key 0, the oldest, is
				// the one expected to be evicted.
				for (int key = 0; key <= 100; key++)
					cache.Set(key, key);

				Assert.False(cache.TryGetValue(0, out _));
				for (int key = 1; key <= 100; key++)
					Assert.True(cache.TryGetValue(key, out _), "key " + key + " in round " + round);
			}

			// This part passes as long as no exception escapes Parallel.Invoke.
			var shared = new LRUCache<int, int>(1);
			Parallel.Invoke(
				() => { for (int i = 0; i < 1000000; i++) { shared.Set(0, i); shared.TryRemove(0, out _); } },
				() => { for (int i = 0; i < 1000000; i++) { shared.TryGetValue(0, out _); shared.Clear(); } });
		}
	}
}
