/*
 * The database calls QuoteClientManage's start path makes (a log row per step, the account's status
 * moved forward only), on the local database (DbLibrary, Database._bind). Create opens one connection
 * for the caller's unit of work; Update writes the fields named by an anonymous object of the entity's
 * members where the enabled conditions hold (none: the row of the entity's key), the conditions
 * translated from their expressions into SQL with parameters; DataLoggerMap adds a log row.
 */
using System.Data;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using CALTAVIA.Repository.IDatabase;
using Dapper;

namespace CALTAVIA.Center
{
    public static class ThreadLocalDbFactory
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ThreadLocalDb Create() => new ThreadLocalDb(DbLibrary.CreateConnection(DbLibrary.Database._bind));
    }

    public class ThreadLocalDb : IDisposable
    {
        internal ThreadLocalDb(IDbConnection connection)
        {
            Connection = connection;
        }

        internal IDbConnection Connection { get; }

        /// <summary>
        /// fields: ff => new { ff.A, ff.B } (or one member); the values are the entity's.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UpdateFieldsResult Update<T>(T entity, Expression<Func<T, object>> fields, Action<UpdateWhere<T>> where)
        {
            var body = fields.Body is UnaryExpression u ? u.Operand : fields.Body;
            var names = body is NewExpression n ? n.Members.Select(m => m.Name) : new[] { ((MemberExpression)body).Member.Name };
            var args = new DynamicParameters(entity);
            var wcc = new UpdateWhere<T>();
            where?.Invoke(wcc);
            var sql = DbLibrary.GetUpdateSql<T>(string.Join(",", names), wcc.ToSql(args));
            return new UpdateFieldsResult(Connection.Execute(sql, args));
        }

        public void Dispose() => Connection.Dispose();
    }

    public class UpdateWhere<T>
    {
        readonly List<LambdaExpression> _predicates = new List<LambdaExpression>();

        public void Where(Expression<Func<T, bool>> predicate) => _predicates.Add(predicate);

        /// <summary>
        /// The condition counts only when enabled.
        /// </summary>
        public void Where(bool enabled, Expression<Func<T, bool>> predicate)
        {
            if (enabled)
                _predicates.Add(predicate);
        }

        static readonly Dictionary<ExpressionType, string> Ops = new Dictionary<ExpressionType, string>
        {
            [ExpressionType.AndAlso] = "AND", [ExpressionType.OrElse] = "OR", [ExpressionType.Equal] = "=", [ExpressionType.NotEqual] = "<>",
            [ExpressionType.LessThan] = "<", [ExpressionType.LessThanOrEqual] = "<=", [ExpressionType.GreaterThan] = ">", [ExpressionType.GreaterThanOrEqual] = ">=",
        };

        /// <summary>
        /// The conditions joined by AND; null when there is none (the update then finds the row by its key).
        /// </summary>
        internal string? ToSql(DynamicParameters args)
        {
            return _predicates.Count == 0 ? null : string.Join(" AND ", _predicates.Select(p => Sql(p.Body, args)));
        }

        /// <summary>
        /// A member of the entity becomes its column; any other part is evaluated into a parameter.
        /// </summary>
        static string Sql(Expression e, DynamicParameters args)
        {
            if (e is BinaryExpression b && Ops.TryGetValue(b.NodeType, out var op))
                return $"({Sql(b.Left, args)} {op} {Sql(b.Right, args)})";
            var m = e as MemberExpression ?? (e.NodeType == ExpressionType.Convert ? ((UnaryExpression)e).Operand as MemberExpression : null);
            if (m?.Expression is ParameterExpression)
                return $"[{m.Member.Name}]";
            var name = "w" + args.ParameterNames.Count();
            args.Add(name, Expression.Lambda(e).Compile().DynamicInvoke());
            return "@" + name;
        }
    }

    public class UpdateFieldsResult
    {
        public UpdateFieldsResult(int count)
        {
            Count = count;
        }

        /// <summary>
        /// Rows written.
        /// </summary>
        public int Count { get; }

        public bool HasSuccess => Count > 0;
    }

    public static class DataLoggerMap<T>
    {
        /// <summary>
        /// Adds the log row to T's table (a string key left empty gets a new id).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Add(T entity, ThreadLocalDb db) => db.Connection.Insert(entity);
    }
}
