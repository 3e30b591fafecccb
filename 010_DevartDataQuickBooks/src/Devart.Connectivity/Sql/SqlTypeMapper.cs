/*
 * Translates column types between DbType, the SQL layer's SqlDataType and the CLR type a reader
 * reports, using one shared set of mappings. Boolean, 32- and 64-bit integers, decimal and double
 * map one to one. Date and DateTime both become a date-time type, and every other type falls back
 * to a string.
 */
using System;
using System.Data;
using Devart.Connectivity.Sql.Expressions;

namespace Devart.Connectivity.Sql
{
	internal static class SqlTypeMapper
	{
		public static SqlDataType ToSqlType(DbType dbType)
		{
			switch (dbType)
			{
				case DbType.Boolean:
					return SqlDataType.Boolean;
				case DbType.Int32:
					return SqlDataType.Int32;
				case DbType.Int64:
					return SqlDataType.Int64;
				case DbType.Decimal:
					return SqlDataType.Decimal;
				case DbType.Double:
					return SqlDataType.Double;
				case DbType.Date:
				case DbType.DateTime:
					// Going back through ToDbType gives DateTime, so a Date column does not
					// round-trip as Date.
					return SqlDataType.DateTime;
				default:
					return SqlDataType.NVarChar;
			}
		}

		public static Type ToClrType(DbType dbType)
		{
			switch (dbType)
			{
				case DbType.Boolean:
					return typeof(bool);
				case DbType.Int32:
					return typeof(int);
				case DbType.Int64:
					return typeof(long);
				case DbType.Decimal:
					return typeof(decimal);
				case DbType.Double:
					return typeof(double);
				case DbType.Date:
				case DbType.DateTime:
					return typeof(DateTime);
				default:
					return typeof(string);
			}
		}

		public static DbType ToDbType(SqlDataType type)
		{
			switch (type)
			{
				case SqlDataType.Boolean:
					return DbType.Boolean;
				case SqlDataType.Int32:
					return DbType.Int32;
				case SqlDataType.Int64:
					return DbType.Int64;
				case SqlDataType.Decimal:
					return DbType.Decimal;
				case SqlDataType.Double:
					return DbType.Double;
				case SqlDataType.DateTime:
					return DbType.DateTime;
				// Any unlisted SqlDataType comes back as String, matching the string fallback of
				// the other two methods.
				default:
					return DbType.String;
			}
		}
	}
}
