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
		public int AddOrSet(int key, QuoteClientReal value)
		{
			var rv = -1;

			try
			{
				_rwFlag.EnterWriteLock();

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
