// Stand-in for the SQLite4Unity3d port of sqlite-net: the served sqlite-net-pcl package does the
// work; this thin shim only gives its types the namespace the code names.
using System;
using System.Reflection;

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

        // sqlite-net knows a key only by its own attributes' exact types, so a key marked with this
        // namespace's attributes is handed to it as its implicit key (a property named Id, any
        // case), auto-incremented where so marked. The table's mapping then keeps the key.
        public new SQLite.CreateTableResult CreateTable<T>(SQLite.CreateFlags createFlags = SQLite.CreateFlags.None)
        {
            foreach (PropertyInfo property in typeof(T).GetProperties())
            {
                if (property.IsDefined(typeof(PrimaryKeyAttribute), true))
                {
                    createFlags |= SQLite.CreateFlags.ImplicitPK;
                    if (property.IsDefined(typeof(AutoIncrementAttribute), true))
                    {
                        createFlags |= SQLite.CreateFlags.AutoIncPK;
                    }
                }
            }
            return base.CreateTable<T>(createFlags);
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
