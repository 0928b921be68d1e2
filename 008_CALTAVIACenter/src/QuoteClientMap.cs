/*
 * Keyed store of QuoteClientReal values guarded by a single ReaderWriterLockSlim: TryGet, Exist
 * and ListAll enter read mode so they can overlap, while Delete and AddOrSet enter write mode for
 * exclusive access. Each method releases its lock in finally. The lock uses the default
 * no-recursion policy, so no method here may call another while holding it.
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
		#region 登录中 (written by the next issue: "Accounts start and pause, signal orders are copied to followers, follower risk is checked")
		public int Pending_login_TK => throw new NotImplementedException(QuoteClientManage.Issue8);
		public int Pending_login_TK_SYS_LOOP_MAX => throw new NotImplementedException(QuoteClientManage.Issue8);

		public void UpdateMapPending_login_TK(int account, int type, QuoteClientReal? account_user, string mt4ServerHost)
			=> throw new NotImplementedException(QuoteClientManage.Issue8);

		public QuoteClientReal? GetMapOrPending(int account, int type)
			=> throw new NotImplementedException(QuoteClientManage.Issue8);

		public GroupMap.QC_order? GetOrderFromGroup(GroupMap.QC_order key, out int index)
			=> throw new NotImplementedException(QuoteClientManage.Issue8);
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
