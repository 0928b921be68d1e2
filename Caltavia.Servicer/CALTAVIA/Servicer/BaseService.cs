/*
 * Builds one query selector and four database contexts once in a static constructor. Each context
 * gets a database type and a connection string read from System.SystemData_.ServerInfo.Database.
 * Derived services reach these objects only through read-only static getters. Static fields in a
 * generic class belong to each closed type, so BaseService<A> and BaseService<B> hold separate
 * selectors and contexts.
 */
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using CALTAVIA.Repository.Database;
using CALTAVIA.Repository.IDatabase;

namespace CALTAVIA.Servicer;

public class BaseService<T> where T : class, new()
{
    #region 属性，属性继承对象

    /// <summary>
    /// Assigned only in the static constructor, which runs before any static member is read, so the
    /// getters never see it unset.
    /// </summary>
    private static ISqlSelect_ _selector;
    public static ISqlSelect_ Selector
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _selector;
        }
    }

    #region 数据库连接

    private static IDatabaseContext _MasterDB;
    public static IDatabaseContext DefaultDatabase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _MasterDB;
        }
    }

    private static IDatabaseContext _MasterDB_Biz_Front;
    public static IDatabaseContext DB_Front
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _MasterDB_Biz_Front;
        }
    }
    private static IDatabaseContext _MasterDB_Local_Base_Sys;
    public static IDatabaseContext DB_Local_Sys
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _MasterDB_Local_Base_Sys;
        }
    }
    private static IDatabaseContext _MasterDB_Local_Base_Biz;
    public static IDatabaseContext DB_Local_Biz
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return _MasterDB_Local_Base_Biz;
        }
    }

    #endregion

    #endregion

    #region 构造函数

    /// <summary>
    /// Runs once per closed type, before the first static access or the first instance. If it
    /// throws, every later use of that closed type throws TypeInitializationException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static BaseService()
    {
        #region BaseService构造实例

        _selector = new SqlSelect();

        _MasterDB = new DatabaseContext();
        _MasterDB.DefaultDbType = DatabaseType.SqlServer;
        _MasterDB.DefaultConnString = System.SystemData_.ServerInfo.Database.Master;

        _MasterDB_Biz_Front = new DatabaseContext();
        _MasterDB_Biz_Front.DefaultDbType = DatabaseType.SqlServer;
        _MasterDB_Biz_Front.DefaultConnString = System.SystemData_.ServerInfo.Database.Master_Biz_Front;

        _MasterDB_Local_Base_Sys = new DatabaseContext();
        // The two local contexts use Sqlite while the two server contexts use SqlServer, so SQL
        // sent through DB_Local_Sys or DB_Local_Biz must suit Sqlite.
        _MasterDB_Local_Base_Sys.DefaultDbType = DatabaseType.Sqlite;
        _MasterDB_Local_Base_Sys.DefaultConnString = System.SystemData_.ServerInfo.Database.Master_Local_Base_Sys;

        _MasterDB_Local_Base_Biz = new DatabaseContext();
        _MasterDB_Local_Base_Biz.DefaultDbType = DatabaseType.Sqlite;
        _MasterDB_Local_Base_Biz.DefaultConnString = System.SystemData_.ServerInfo.Database.Master_Local_Base_Biz;
        #endregion
    }

    /// <summary>
    /// Holds no state; all shared objects live in the static members.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public BaseService()
    {
    }

    #endregion
} 
