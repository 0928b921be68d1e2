/*
 * The database calls QuoteClientManage's start path makes (a log row per step, the account's status
 * moved forward only). Written by the next issue ("Accounts start and pause, signal orders are
 * copied to followers, follower risk is checked"): declared here with the signatures the caller needs.
 */
using System.Linq.Expressions;

namespace CALTAVIA.Center
{
    public static class ThreadLocalDbFactory
    {
        public static ThreadLocalDb Create() => throw new NotImplementedException(QuoteClientManage.Issue8);
    }

    public class ThreadLocalDb : IDisposable
    {
        public UpdateFieldsResult Update<T>(T entity, Expression<Func<T, object>> fields, Action<UpdateWhere<T>> where)
            => throw new NotImplementedException(QuoteClientManage.Issue8);

        public void Dispose() => throw new NotImplementedException(QuoteClientManage.Issue8);
    }

    public class UpdateWhere<T>
    {
        public void Where(Expression<Func<T, bool>> predicate) => throw new NotImplementedException(QuoteClientManage.Issue8);

        public void Where(bool enabled, Expression<Func<T, bool>> predicate) => throw new NotImplementedException(QuoteClientManage.Issue8);
    }

    public class UpdateFieldsResult
    {
        public bool HasSuccess => throw new NotImplementedException(QuoteClientManage.Issue8);
    }

    public static class DataLoggerMap<T>
    {
        public static void Add(T entity, ThreadLocalDb db) => throw new NotImplementedException(QuoteClientManage.Issue8);
    }
}
