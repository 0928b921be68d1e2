/*
 * Local buffers of data the trading library reads often: the server details of every platform
 * server (Buff_ServerDetail, by detail id) and the broker config rows (Buff_CenterConfig, the JSON
 * list held in the system setting "CenterConfig"). Each is loaded from the local service on first
 * use.
 */
using System.Runtime.CompilerServices;
using System.Text.Json;
using CALTAVIA.Entity;
using CALTAVIA.Servicer;

namespace CALTAVIA.Buffer.Cache
{
    public static class BuffLocalUtil
    {
        public const string SysKey_CenterConfig = "CenterConfig";

        public static BuffStore<T_L_PlatSerDetail> Buff_ServerDetail = new BuffStore<T_L_PlatSerDetail>(c => c.PlatSerDetailId, () =>
        {
            var service = new LocalService();
            var list = new List<T_L_PlatSerDetail>();
            var servers = service.GetPlatServerList();
            foreach (var server in servers.isSuccess && servers.data != null ? servers.data : new List<T_L_PlatServer>())
            {
                var details = service.GetPlatSerDetailList(server.PlatServerId);
                if (details.isSuccess && details.data != null)
                    list.AddRange(details.data);
            }
            return list;
        });

        public static BuffStore<D_CenterConfig> Buff_CenterConfig = new BuffStore<D_CenterConfig>(c => $"{c.SInt0}|{c.SText4}", () =>
        {
            var setting = new LocalService().GetSysSetting(SysKey_CenterConfig);
            if (!setting.isSuccess || string.IsNullOrWhiteSpace(setting.data))
                return new List<D_CenterConfig>();
            return JsonSerializer.Deserialize<List<D_CenterConfig>>(setting.data) ?? new List<D_CenterConfig>();
        });
    }

    /// <summary>
    /// 经纪商配置行：SInt0 类别（1 为 srv 帐号规则）、SText3 经纪商名、SText4 帐号前缀（正则）
    /// </summary>
    public class D_CenterConfig
    {
        public int? SInt0 { get; set; }
        public string? SText3 { get; set; }
        public string? SText4 { get; set; }
    }

    /// <summary>
    /// 按键存放的一组数据，首次读取时由 load 载入
    /// </summary>
    public class BuffStore<T>
    {
        readonly Func<T, string> _key;
        readonly Func<List<T>> _load;
        readonly object _lock = new object();
        Dictionary<string, T>? _items;

        public BuffStore(Func<T, string> key, Func<List<T>> load)
        {
            _key = key;
            _load = load;
        }

        Dictionary<string, T> Items()
        {
            if (_items == null)
            {
                var items = new Dictionary<string, T>();
                foreach (var item in _load())
                    items[_key(item)] = item;
                _items = items;
            }
            return _items;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<T> ListAll()
        {
            lock (_lock)
                return Items().Values.ToList();
        }
    }
}
