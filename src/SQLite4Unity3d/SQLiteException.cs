/*
 * Exceptions that carry an SQLite3 result code, created through static New factories over
 * protected constructors. The not-null subclass can also report which mapped columns were
 * non-nullable yet held null on the object that failed.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace SQLite4Unity3d
{
	public class SQLiteException : System.Exception
	{
		public SQLite3.Result Result
		{
			get; private set;
		}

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
		public IEnumerable<TableMapping.Column> Columns
		{
			get; protected set;
		}

		protected NotNullConstraintViolationException(SQLite3.Result r, string message)
			: this(r, message, null, null)
		{

		}

		protected NotNullConstraintViolationException(SQLite3.Result r, string message, TableMapping mapping, object obj)
			: base(r, message)
		{
			if (mapping != null && obj != null)
			{
				// The LINQ query is deferred, so the values are read from obj each time Columns is
				// enumerated; Columns stays null if mapping or obj is missing.
				this.Columns = from c in mapping.Columns
					where !c.IsNullable && c.GetValue(obj) == null
					select c; 
			}
		}

		/// <summary>
		/// The new modifier hides the base factory, so calling New through this type returns the
		/// subclass.
		/// </summary>
		public static new NotNullConstraintViolationException New(SQLite3.Result r, string message)
		{
			return new NotNullConstraintViolationException(r, message);
		}

		public static NotNullConstraintViolationException New(SQLite3.Result r, string message, TableMapping mapping, object obj)
		{
			return new NotNullConstraintViolationException(r, message, mapping, obj);
		}

		public static NotNullConstraintViolationException New(SQLiteException exception, TableMapping mapping, object obj)
		{
			return new NotNullConstraintViolationException(exception.Result, exception.Message, mapping, obj);
		}
	}
}
