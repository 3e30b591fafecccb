/*
 * Reads scaffolding metadata from a source that exposes SYS_TABLES, SYS_COLUMNS and constraint
 * system views and has no schemas, so every table row carries a NULL schema. The table list can be
 * narrowed in SQL by the selection set. Columns come from one query that left-joins primary-key
 * usage, and ReadColumn maps each row to name, type, nullability, default value, key ordinal and
 * value generation. Foreign keys pair the constraint's columns with the referenced key's columns
 * by position. Index reading does nothing, and the schema, index and bool members throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Devart.Data;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Scaffolding;
using Microsoft.EntityFrameworkCore.Scaffolding.Metadata;
using Microsoft.Extensions.Logging;

namespace Devart.Common.Entity.Design
{
	internal abstract class SqlShimModelFactory : DatabaseSchemaReader
	{
		public SqlShimModelFactory(ILoggerFactory loggerFactory)
			: base(loggerFactory)
		{
		}

		protected override string GetTablesQuery(DbConnection connection, TableSelectionSet tableSelectionSet)
		{
			// The NULL first column makes ReadTable leave every schema unset.
			var sql = "SELECT NULL, TABLE_NAME\r\n  FROM SYS_TABLES";
			if (tableSelectionSet.Tables.Any())
			{
				// Each name is quoted with embedded quotes doubled, so a'b becomes 'a''b'. With an
				// empty table list, no WHERE clause is added.
				return sql + " WHERE TABLE_NAME IN (" + string.Join(",", tableSelectionSet.Tables.Select(t => "'" + (t.Text ?? string.Empty).Replace("'", "''") + "'")) + ")";
			}
			return sql;
		}

		protected override bool SupportsSchemas()
		{
			return false;
		}

		protected override string GetSchemasQuery(DbConnection connection, TableSelectionSet tableSelectionSet)
		{
			throw new NotSupportedException();
		}

		protected override string GetColumnsQuery(DbConnection connection, SchemaFilter filter)
		{
			throw new NotSupportedException();
		}

		protected override string GetTablesQuery(DbConnection connection, SchemaFilter filter)
		{
			// ORDINAL_POSITION is shifted to start at zero. PK_ORDINAL is null unless the column
			// belongs to the table's primary key.
			return "SELECT c.TABLE_NAME, c.COLUMN_NAME, c.ORDINAL_POSITION - 1 AS ORDINAL_POSITION, c.IS_NULLABLE, c.DATA_TYPE, c.CHARACTER_MAXIMUM_LENGTH, c.NUMERIC_PRECISION, c.NUMERIC_SCALE, c.COLUMN_DEFAULT, c.ALLOWED_OPERATIONS, c.IS_COMPUTED, usage.ORDINAL_POSITION AS PK_ORDINAL\r\n" +
				"  FROM SYS_COLUMNS c\r\n" +
				"  LEFT OUTER JOIN SYS_TABLE_CONSTRAINTS pk ON (c.TABLE_NAME = pk.TABLE_NAME AND pk.CONSTRAINT_TYPE = 'PRIMARY KEY')\r\n" +
				"  LEFT OUTER JOIN SYS_KEY_COLUMN_USAGE usage ON (pk.CONSTRAINT_NAME = usage.CONSTRAINT_NAME AND c.COLUMN_NAME = usage.COLUMN_NAME)\r\n" +
				"  WHERE " + filter.BuildWhereClause(string.Empty, "c.TABLE_NAME");
		}

		protected override void ReadColumn(ColumnModel column, DbDataReader dataReader, bool isCommonExportCode)
		{
			// The cast throws InvalidCastException for any other reader type.
			var reader = (SqlShimDataReader)dataReader;
			column.Name = reader.GetString("COLUMN_NAME");
			column.SetOrdinal(reader.GetInt32("ORDINAL_POSITION"));
			// Lowercased so that the "string" and "binary" checks below match any casing of the
			// source type name.
			column.SetDataType(NormalizeDataType(reader.GetString("DATA_TYPE")));

			// A value of 0 means "not in the primary key"; the left join yields null for non-key
			// columns.
			var primaryKeyOrdinal = 0;
			if (!reader.IsDBNull("PK_ORDINAL"))
				primaryKeyOrdinal = reader.GetInt32("PK_ORDINAL");

			if (!reader.IsDBNull("COLUMN_DEFAULT"))
			{
				var defaultValue = reader.GetString("COLUMN_DEFAULT");
				// An empty default string is treated as "no default".
				if (defaultValue.Length > 0)
					column.SetDefaultValue(defaultValue);
			}

			if (primaryKeyOrdinal != 0)
			{
				// Key columns are forced non-nullable and marked as generated on add, whatever
				// IS_NULLABLE says.
				column.SetPrimaryKeyOrdinal(primaryKeyOrdinal);
				column.IsNullable = false;
				column.ValueGenerated = ValueGenerated.OnAdd;
			}
			else
			{
				if (!reader.IsDBNull("IS_NULLABLE"))
				{
					var isNullable = reader.GetString("IS_NULLABLE");
					// Only the exact text "YES" makes the column nullable.
					column.IsNullable = isNullable == "YES";
				}
				// A column with no allowed operations, or a computed column, is marked as
				// generated on both insert and update.
				if (!reader.IsDBNull("ALLOWED_OPERATIONS") && reader.GetInt32("ALLOWED_OPERATIONS") == 0)
					column.ValueGenerated = ValueGenerated.OnAddOrUpdate;
				if (!reader.IsDBNull("IS_COMPUTED") && reader.GetBoolean("IS_COMPUTED"))
					column.ValueGenerated = ValueGenerated.OnAddOrUpdate;
			}

			var dataType = column.GetDataType();
			if (dataType == "string" || dataType == "binary")
			{
				// Max length is applied only to string and binary columns, and only when the
				// source reports one.
				if (!reader.IsDBNull("CHARACTER_MAXIMUM_LENGTH"))
					column.SetMaxLength(reader.GetInt32("CHARACTER_MAXIMUM_LENGTH"));
			}
		}

		private string NormalizeDataType(string dataType)
		{
			return dataType.ToLowerInvariant();
		}

		protected override string GetForeignKeysQuery(DbConnection connection, SchemaFilter filter)
		{
			// refCols is joined on matching ORDINAL_POSITION, so in a composite key the second FK
			// column pairs with the second referenced column.
			return "SELECT CONS.CONSTRAINT_NAME,\r\n" +
				"         COLS.TABLE_NAME,\r\n" +
				"         COLS.COLUMN_NAME,\r\n" +
				"         refCols.TABLE_NAME,\r\n" +
				"         refCols.COLUMN_NAME,\r\n" +
				"         COLS.ORDINAL_POSITION,\r\n" +
				"         FK.DELETE_RULE\r\n" +
				"  FROM SYS_TABLE_CONSTRAINTS CONS\r\n" +
				"       INNER JOIN SYS_REFERENTIAL_CONSTRAINTS FK ON (CONS.CONSTRAINT_NAME = FK.CONSTRAINT_NAME)\r\n" +
				"       INNER JOIN SYS_KEY_COLUMN_USAGE COLS ON (CONS.CONSTRAINT_NAME = COLS.CONSTRAINT_NAME)\r\n" +
				"       INNER JOIN SYS_KEY_COLUMN_USAGE refCols ON (FK.UNIQUE_CONSTRAINT_NAME = refCols.CONSTRAINT_NAME AND COLS.ORDINAL_POSITION = refCols.ORDINAL_POSITION)\r\n" +
				" WHERE CONS.CONSTRAINT_TYPE = 'FOREIGN KEY'\r\n" +
				"   AND " + filter.BuildWhereClause("COLS.TABLE_SCHEMA", "COLS.TABLE_NAME");
		}

		protected override void ReadIndexes(DatabaseModel databaseModel, DbConnection connection, SchemaFilter filter, Dictionary<string, TableModel> tables)
		{
		}

		protected override string GetIndexesQuery(DbConnection connection, SchemaFilter filter)
		{
			throw new NotSupportedException();
		}

		protected override bool ParseBool(object value)
		{
			throw new NotSupportedException();
		}

		protected override SchemaFilter CreateFilter()
		{
			return new EmptySchemaFilter();
		}

		public virtual bool SupportsSequences()
		{
			return false;
		}
	}
}
