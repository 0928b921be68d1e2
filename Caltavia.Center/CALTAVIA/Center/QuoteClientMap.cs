/*
 * Keyed store of QuoteClientReal values guarded by a single ReaderWriterLockSlim: TryGet, Exist
 * and ListAll enter read mode so they can overlap, while Delete and AddOrSet enter write mode for
 * exclusive access. Each method releases its lock in finally. The lock uses the default
 * no-recursion policy, so no method here may call another while holding it. The same lock guards
 * the logins in progress (pending, by account and type, found by a pause before the connection
 * exists); the orders of the connections are kept in a GroupMap.
 */
using System.Collections.Generic;
using System.Threading;

namespace CALTAVIA.Center
{
	public class QuoteClientMap
	{
		ReaderWriterLockSlim _rwFlag = new ReaderWriterLockSlim();
		Dictionary<int, QuoteClientReal> _map = new Dictionary<int, QuoteClientReal>();

		public QuoteClientMap()
		{
		}

		public bool TryGet(int key, out QuoteClientReal val)
		{
			var rv = false;
			val = default!;
			try
			{
				_rwFlag.EnterReadLock();
				rv = _map.TryGetValue(key, out val!);
			}
			catch
			{

			}
			finally
			{
				_rwFlag.ExitReadLock();
			}
			return rv;
		}
		public void Delete(int key)
		{
			try
			{
				_rwFlag.EnterWriteLock();
				_map.Remove(key);
			}
			catch
			{

			}
			finally
			{
				_rwFlag.ExitWriteLock();
			}
		}
		public bool Exist(int key)
		{
			bool rv = false;

			try
			{
				_rwFlag.EnterReadLock();
				rv = _map.ContainsKey(key);
			}
			catch
			{

			}
			finally
			{
				_rwFlag.ExitReadLock();
			}

			return rv;
		}

		public List<(int key, QuoteClientReal val)> ListAll()
		{
			var rv = new List<(int key, QuoteClientReal val)>();

			try
			{
				_rwFlag.EnterReadLock();
				foreach(var item in _map)
					rv.Add((item.Key, item.Value));
			}
			catch
			{

			}
			finally
			{
				_rwFlag.ExitReadLock();
			}
			return rv;
		}
		#region 登录中
		/*登录中的帐号(帐号, 类型)：还没有连接时为一个未连接的代位连接，暂停请求也能找到它*/
		Dictionary<(int account, int type), QuoteClientReal> _pending = new Dictionary<(int account, int type), QuoteClientReal>();
		int _pending_login_TK;
		GroupMap _group = new GroupMap();

		/// <summary>
		/// 最近一次登记的登录中令牌（每次登记加一）
		/// </summary>
		public int Pending_login_TK => Volatile.Read(ref _pending_login_TK);
		/// <summary>
		/// 一次登录最多尝试的服务器数
		/// </summary>
		public int Pending_login_TK_SYS_LOOP_MAX => 10;

		public void UpdateMapPending_login_TK(int account, int type, QuoteClientReal? qc, string mt4ServerHost)
		{
			try
			{
				_rwFlag.EnterWriteLock();
				_pending[(account, type)] = qc ?? new QuoteClientReal { User = account, __AccountUser = account, __Type = type, __IsOnline = false, Connection = { Host = mt4ServerHost } };
				Interlocked.Increment(ref _pending_login_TK);
			}
			catch
			{

			}
			finally
			{
				_rwFlag.ExitWriteLock();
			}
		}

		/// <summary>
		/// 连线中的（同一类型）优先，否则登录中的；都没有为 null
		/// </summary>
		public QuoteClientReal? GetMapOrPending(int account, int type)
		{
			QuoteClientReal? rv = null;
			try
			{
				_rwFlag.EnterReadLock();
				if(!_map.TryGetValue(account, out rv) || rv.__Type != type)
					_pending.TryGetValue((account, type), out rv);
			}
			catch
			{

			}
			finally
			{
				_rwFlag.ExitReadLock();
			}
			return rv;
		}

		/// <summary>
		/// 移除登录中的登记：true 为确有（没有即登录中已被暂停）
		/// </summary>
		public bool DeletePending(int account, int type)
		{
			var rv = false;
			try
			{
				_rwFlag.EnterWriteLock();
				rv = _pending.Remove((account, type));
			}
			catch
			{

			}
			finally
			{
				_rwFlag.ExitWriteLock();
			}
			return rv;
		}

		public GroupMap.QC_order? GetOrderFromGroup(GroupMap.QC_order key, out int index) => _group.Get(key, out index);

		public void SetOrderToGroup(GroupMap.QC_order order) => _group.Set(order);

		public bool DeleteOrderFromGroup(GroupMap.QC_order key) => _group.Remove(key);
		#endregion

		public int AddOrSet(int key, QuoteClientReal value)
		{
			var rv = -1;

			try
			{
				_rwFlag.EnterWriteLock();
				// 1: added, 0: an existing entry replaced; -1 stays only if the write failed.
				rv = _map.ContainsKey(key) ? 0 : 1;
				_map[key] = value;
			}
			catch
			{

			}
			finally
			{
				_rwFlag.ExitWriteLock();
			}
			return rv;
		}
	}
}
