// Stand-in for the SQLite4Unity3d port of sqlite-net: the served sqlite-net-pcl package does the
// work; this thin shim only gives its types the namespace the code names.
using System;

namespace SQLite4Unity3d
{
    [Flags]
    public enum SQLiteOpenFlags
    {
        ReadWrite = SQLite.SQLiteOpenFlags.ReadWrite,
        Create = SQLite.SQLiteOpenFlags.Create
    }

    public class SQLiteConnection : SQLite.SQLiteConnection
    {
        public SQLiteConnection(string databasePath, SQLiteOpenFlags openFlags, bool storeDateTimeAsTicks = false)
            : base(databasePath, (SQLite.SQLiteOpenFlags)openFlags, storeDateTimeAsTicks)
        {
        }
    }

    public class TableMapping : SQLite.TableMapping
    {
        public TableMapping(Type type) : base(type)
        {
        }
    }

    public static class SQLite3
    {
        public enum Result
        {
            OK = SQLite.SQLite3.Result.OK,
            Error = SQLite.SQLite3.Result.Error,
            Constraint = SQLite.SQLite3.Result.Constraint
        }
    }

    public class PrimaryKeyAttribute : SQLite.PrimaryKeyAttribute
    {
    }

    public class AutoIncrementAttribute : SQLite.AutoIncrementAttribute
    {
    }

    public class IndexedAttribute : SQLite.IndexedAttribute
    {
    }
}
