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

        public void Set(string key, object value) => _items[key] = value;

        public bool TryGet<T>(string key, out T value)
        {
            value = default;
            if (_items.TryGetValue(key, out var item) && item is T typed)
            {
                value = typed;
                return true;
            }
            return false;
        }

        public bool Remove(string key) => _items.TryRemove(key, out _);
    }
}
