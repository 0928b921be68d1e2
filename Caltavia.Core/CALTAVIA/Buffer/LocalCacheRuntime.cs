/*
 * A process-local key/value store.
 */
using System.Collections.Concurrent;

namespace CALTAVIA.Buffer
{
    /// <summary>
    /// Holds objects by string key in a concurrent dictionary; Set overwrites any earlier value,
    /// and Remove reports whether the key was present.
    /// </summary>
    public class LocalCacheRuntime
    {
        private readonly ConcurrentDictionary<string, object> _items = new();

        public void Set(string key, object value)
        {
            _items[key] = value;
        }

        public bool TryGet<T>(string key, out T value)
        {
            value = default;
            // A stored value of another type fails like a missing key, leaving value at default.
            if (!_items.TryGetValue(key, out var item) || item is not T typed)
                return false;
            value = typed;
            return true;
        }

        public bool Remove(string key) => _items.TryRemove(key, out _);
    }
}
