/*
 * The data layer of the local services. CreateConnection opens a connection to a database named by
 * Database (both members are the local business SQLite file whose connection string is
 * SystemData_.ServerInfo.Database.Master_Local_Base_Biz, read at each call). The Get*Sql helpers
 * give SQL text over an entity's table, with @parameters named as its properties; the extensions
 * write whole entities; throw_if_non_write turns a write that did not run into an exception, so the
 * caller's catch rolls its transaction back. EnsureSchema creates the missing tables and columns.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using CALTAVIA.Entity;
using CALTAVIA.Repository.Database;
using Dapper;
using Microsoft.Data.Sqlite;

namespace CALTAVIA.Repository.IDatabase
{
    public interface IDatabaseContext
    {
        DatabaseType DefaultDbType { get; set; }

        string DefaultConnString { get; set; }

        IDbConnection CreateConnection();
    }

    public interface ISqlSelect_
    {
        string Select<T>(string fields, params string[] whereFields);

        string Insert<T>(bool orReplace);

        string Update<T>(string fields, string where);

        string Delete<T>(params string[] whereFields);

        string Where(params string[] whereFields);
    }

    public static class DbLibrary
    {
        /// <summary>
        /// _bind: the local business database, for reads and single writes; _blwc: the same
        /// database, for a write of several steps under one transaction.
        /// </summary>
        public enum Database
        {
            _bind = 0,
            _blwc = 1
        }

        private static readonly ISqlSelect_ _sql = new SqlSelect();
        private static readonly object _initLock = new object();
        private static bool _sqliteReady;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitSqlite()
        {
            if (_sqliteReady) return;
            lock (_initLock)
            {
                if (_sqliteReady) return;
                SQLitePCL.Batteries_V2.Init();
                _sqliteReady = true;
            }
        }

        /// <summary>
        /// An open connection to the database; the caller disposes it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IDbConnection CreateConnection(Database db)
        {
            var context = new DatabaseContext { DefaultDbType = DatabaseType.Sqlite, DefaultConnString = System.SystemData_.ServerInfo.Database.Master_Local_Base_Biz };
            return context.CreateConnection();
        }

        /// <summary>
        /// Lets go of the pooled connections, so the database file is no longer held open.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ClearPool()
        {
            SqliteConnection.ClearAllPools();
        }

        #region SQL

        /// <summary>
        /// SELECT fields (null: every column) of T's table, where every named field equals its
        /// parameter; no where field reads every row.
        /// </summary>
        public static string GetSelectSql<T>(string fields = null, params string[] whereFields) => _sql.Select<T>(fields, whereFields);

        public static string GetInsertSql<T>() => _sql.Insert<T>(false);

        /// <summary>
        /// UPDATE the comma-separated fields (null: every column but the key) where the condition
        /// (null: the key) holds.
        /// </summary>
        public static string GetUpdateSql<T>(string fields = null, string where = null) => _sql.Update<T>(fields, where);

        /// <summary>
        /// DELETE the rows where every named field equals its parameter; none: the key.
        /// </summary>
        public static string GetDeleteSql<T>(params string[] whereFields) => _sql.Delete<T>(whereFields);

        /// <summary>
        /// "A = @A AND B = @B" for the fields named.
        /// </summary>
        public static string WhereField(params string[] whereFields) => _sql.Where(whereFields);

        /// <summary>
        /// A bracketed condition on alias.field: has a value (notEmpty) or has none.
        /// </summary>
        public static string BracketsWhere(string alias, string field, bool notEmpty)
        {
            var col = string.IsNullOrEmpty(alias) ? field : alias + "." + field;
            return notEmpty ? $"({col} IS NOT NULL AND {col} <> '')" : $"({col} IS NULL OR {col} = '')";
        }

        #endregion

        #region 写入

        /// <summary>
        /// Inserts one entity; a string key left empty gets a new Guid first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Insert<T>(this IDbConnection db_c, T entity, IDbTransaction tran = null)
        {
            FillKey(entity);
            return db_c.Execute(_sql.Insert<T>(false), entity, tran);
        }

        /// <summary>
        /// Inserts each entity (orReplace: a row with the same key is replaced); gives the rows
        /// written, 0 for an empty or null list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Insert<T>(this IDbConnection db_c, IEnumerable<T> entitys, IDbTransaction tran, bool orReplace)
        {
            if (entitys == null) return 0;
            var list = entitys.ToList();
            if (list.Count == 0) return 0;
            list.ForEach(FillKey);
            return db_c.Execute(_sql.Insert<T>(orReplace), list, tran);
        }

        public static int InsertAll<T>(this IDbConnection db_c, IEnumerable<T> entitys, IDbTransaction tran = null) => db_c.Insert(entitys, tran, false);

        /// <summary>
        /// Writes every column of the entity's row, found by its key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Update<T>(this IDbConnection db_c, T entity, IDbTransaction tran = null)
        {
            return db_c.Execute(_sql.Update<T>(null, null), entity, tran);
        }

        /// <summary>
        /// Writes only the columns whose value is not null, on the row found by the key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int LightUpdate<T>(this IDbConnection db_c, T entity, IDbTransaction tran = null)
        {
            var key = SqlSelect.Key(typeof(T)).Name;
            var fields = SqlSelect.Columns(typeof(T)).Where(p => p.Name != key && p.GetValue(entity) != null).Select(p => p.Name).ToList();
            if (fields.Count == 0) return 0;
            return db_c.Execute(_sql.Update<T>(string.Join(",", fields), null), entity, tran);
        }

        /// <summary>
        /// A negative count means the statement wrote nothing: throws, so the caller's catch rolls
        /// back and fails. Otherwise returns the result unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result<T> throw_if_non_write<T>(Result<T> result, int affected)
        {
            if (affected < 0)
                throw new InvalidOperationException($"写入未执行（{affected}）");
            return result;
        }

        private static void FillKey<T>(T entity)
        {
            var key = SqlSelect.Key(typeof(T));
            if (entity != null && key.PropertyType == typeof(string) && string.IsNullOrEmpty((string)key.GetValue(entity)))
                key.SetValue(entity, Guid.NewGuid().ToString("N"));
        }

        #endregion

        #region 结构

        /// <summary>
        /// Creates each entity's table when missing (one column per property, named as the
        /// property, the key as primary key) and adds the columns a stored table lacks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void EnsureSchema(Database db, params Type[] entityTypes)
        {
            using var db_c = CreateConnection(db);
            foreach (var type in entityTypes)
            {
                var key = SqlSelect.Key(type).Name;
                var cols = SqlSelect.Columns(type);
                var stored = db_c.Query<string>($"SELECT name FROM pragma_table_info('{type.Name}')").ToList();
                if (stored.Count == 0)
                    db_c.Execute($"CREATE TABLE IF NOT EXISTS [{type.Name}] ({string.Join(", ", cols.Select(p => $"[{p.Name}] {ColumnType(p.PropertyType)}{(p.Name == key ? " PRIMARY KEY" : "")}"))})");
                else
                    foreach (var p in cols.Where(p => !stored.Contains(p.Name, StringComparer.OrdinalIgnoreCase)))
                        db_c.Execute($"ALTER TABLE [{type.Name}] ADD COLUMN [{p.Name}] {ColumnType(p.PropertyType)}");
            }
        }

        private static string ColumnType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum || type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte) || type == typeof(bool))
                return "INTEGER";
            if (type == typeof(double) || type == typeof(float))
                return "REAL";
            return "TEXT";
        }

        #endregion
    }
}
