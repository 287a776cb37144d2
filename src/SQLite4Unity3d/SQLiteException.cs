/*
 * Exceptions for the SQLite wrapper that carry the SQLite3.Result code. Constructors are
 * protected, so instances come only from the static New factories. The not-null subclass can also
 * report which mapped columns are non-nullable yet hold null on the object being written.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SQLite4Unity3d
{
    public class SQLiteException : Exception
    {
        /// <summary>
        /// This is set only by the constructor.
        /// </summary>
        public SQLite3.Result Result { get; private set; }

        protected SQLiteException(SQLite3.Result r, string message) : base(message)
        {
            Result = r;
        }

        public static SQLiteException New(SQLite3.Result r, string message)
        {
            return new SQLiteException(r, message);
        }
    }

    public class NotNullConstraintViolationException : SQLiteException
    {
        public IEnumerable<TableMapping.Column> Columns { get; protected set; }

        protected NotNullConstraintViolationException(SQLite3.Result r, string message)
            : this(r, message, null, null)
        {

        }

        protected NotNullConstraintViolationException(SQLite3.Result r, string message, TableMapping mapping, object obj)
            : base(r, message)
        {
            if (mapping != null && obj != null)
            {
                // This is a deferred LINQ query, so obj's values are read each time Columns is
                // enumerated. Columns stays null when mapping or obj is null.
                this.Columns = from c in mapping.Columns
                               where !c.IsNullable && c.GetValue(obj) == null
                               select c;
            }
        }

        /// <summary>
        /// "new" hides the base factory, so calling New on this type returns the subclass.
        /// </summary>
        public static new NotNullConstraintViolationException New(SQLite3.Result r, string message)
        {
            return new NotNullConstraintViolationException(r, message);
        }

        public static NotNullConstraintViolationException New(SQLite3.Result r, string message, TableMapping mapping, object obj)
        {
            return new NotNullConstraintViolationException(r, message, mapping, obj);
        }

        public static NotNullConstraintViolationException New(SQLiteException exception,
            TableMapping mapping, object obj)
        {
            // Only the result code and message are copied; the given exception is not kept as the
            // inner exception.
            return new NotNullConstraintViolationException(exception.Result, exception.Message, mapping, obj);
        }
    }
}
