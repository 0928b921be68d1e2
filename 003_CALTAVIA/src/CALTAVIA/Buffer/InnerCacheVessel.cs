/*
 * A process-local vessel of shared instances, one per key, made by the given factory on first use.
 */
using System.Collections.Concurrent;

namespace CALTAVIA.Buffer
{
    public class InnerCacheVessel
    {
        private readonly ConcurrentDictionary<string, object> _items = new();

        public T GetOrAdd<T>(string key, Func<T> factory) => (T)_items.GetOrAdd(key, _ => factory());

        public bool Remove(string key) => _items.TryRemove(key, out _);
    }
}
