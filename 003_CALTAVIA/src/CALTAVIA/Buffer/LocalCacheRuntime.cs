/*
 * A process-local key/value store whose entries may carry an expiry; an expired entry reads as
 * missing and is dropped when read.
 */
using System.Collections.Concurrent;

namespace CALTAVIA.Buffer
{
    public class LocalCacheRuntime
    {
        private readonly ConcurrentDictionary<string, (object value, DateTime? expireTime)> _items = new();

        public void Set(string key, object value, TimeSpan? expire = null)
        {
            _items[key] = (value, expire.HasValue ? DateTime.UtcNow.Add(expire.Value) : null);
        }

        public bool TryGet<T>(string key, out T value)
        {
            value = default;
            if (!_items.TryGetValue(key, out var item))
                return false;
            if (item.expireTime.HasValue && item.expireTime.Value <= DateTime.UtcNow)
            {
                _items.TryRemove(key, out _);
                return false;
            }
            if (item.value is not T typed)
                return false;
            value = typed;
            return true;
        }

        public bool Remove(string key) => _items.TryRemove(key, out _);
    }
}
