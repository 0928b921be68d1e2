/*
 * A database context names a database by its type and connection string and opens connections to
 * it. SqlSelect builds the SQL text that DbLibrary hands out: table and column names are the
 * entity's class and property names, values are always @parameters named as the columns.
 */
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using CALTAVIA.Repository.IDatabase;
using Microsoft.Data.Sqlite;

namespace CALTAVIA.Repository.Database
{
    public enum DatabaseType
    {
        SqlServer = 0,
        Sqlite = 1
    }

    public class DatabaseContext : IDatabaseContext
    {
        public DatabaseType DefaultDbType { get; set; }

        public string DefaultConnString { get; set; }

        /// <summary>
        /// Opens a new connection; the caller disposes it. A Sqlite connection string may also be
        /// a bare file path, which becomes its Data Source.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IDbConnection CreateConnection()
        {
            if (string.IsNullOrWhiteSpace(this.DefaultConnString))
                throw new InvalidOperationException($"No connection string is set for the {this.DefaultDbType} database.");
            IDbConnection conn;
            switch (this.DefaultDbType)
            {
                case DatabaseType.Sqlite:
                    DbLibrary.InitSqlite();
                    var conn_s = this.DefaultConnString.Contains("=") ? this.DefaultConnString : new SqliteConnectionStringBuilder { DataSource = this.DefaultConnString }.ToString();
                    conn = new SqliteConnection(conn_s);
                    break;
                default:
                    conn = new System.Data.SqlClient.SqlConnection(this.DefaultConnString);
                    break;
            }
            conn.Open();
            return conn;
        }
    }

    public class SqlSelect : ISqlSelect_
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Select<T>(string fields, params string[] whereFields)
        {
            var sql = $"SELECT {(string.IsNullOrEmpty(fields) ? "*" : fields)} FROM [{typeof(T).Name}]";
            return whereFields == null || whereFields.Length == 0 ? sql : sql + " WHERE " + this.Where(whereFields);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Insert<T>(bool orReplace)
        {
            var cols = Columns(typeof(T)).Select(p => p.Name).ToList();
            return $"INSERT {(orReplace ? "OR REPLACE " : "")}INTO [{typeof(T).Name}] ({string.Join(", ", cols.Select(c => "[" + c + "]"))}) VALUES ({string.Join(", ", cols.Select(c => "@" + c))})";
        }

        /// <summary>
        /// fields: comma-separated columns to set, null for every column but the key; where: the
        /// condition, null for the key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Update<T>(string fields, string where)
        {
            var key = Key(typeof(T)).Name;
            var cols = string.IsNullOrEmpty(fields)
                ? Columns(typeof(T)).Select(p => p.Name).Where(c => c != key)
                : fields.Split(',').Select(c => c.Trim()).Where(c => c.Length > 0);
            return $"UPDATE [{typeof(T).Name}] SET {string.Join(", ", cols.Select(c => $"[{c}] = @{c}"))} WHERE {(string.IsNullOrEmpty(where) ? this.Where(key) : where)}";
        }

        /// <summary>
        /// Deletes the rows matching every where field; with none, the row of the key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Delete<T>(params string[] whereFields)
        {
            if (whereFields == null || whereFields.Length == 0)
                whereFields = new[] { Key(typeof(T)).Name };
            return $"DELETE FROM [{typeof(T).Name}] WHERE {this.Where(whereFields)}";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Where(params string[] whereFields)
        {
            return string.Join(" AND ", whereFields.Select(c => $"[{c}] = @{c}"));
        }

        /// <summary>
        /// The public readable and writable instance properties, in declaration order.
        /// </summary>
        internal static PropertyInfo[] Columns(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0).OrderBy(p => p.MetadataToken).ToArray();
        }

        /// <summary>
        /// The key is the property named after the class without its T_L_ / T_ prefix plus "Id"
        /// (T_L_Platform: PlatformId); else the first column.
        /// </summary>
        internal static PropertyInfo Key(Type type)
        {
            var cols = Columns(type);
            var name = type.Name.StartsWith("T_L_") ? type.Name.Substring(4) : type.Name.StartsWith("T_") ? type.Name.Substring(2) : type.Name;
            return cols.FirstOrDefault(p => string.Equals(p.Name, name + "Id", StringComparison.OrdinalIgnoreCase)) ?? cols[0];
        }
    }
}
