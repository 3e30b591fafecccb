/*
 * Supplies the SQL and row parsing for a source with no schemas, views or indexes. Tables come
 * from SYS_TABLES with a NULL schema column, columns and primary-key membership come from
 * SYS_COLUMNS left-joined to the key-constraint tables, and foreign keys pair referencing and
 * referenced columns through SYS_KEY_COLUMN_USAGE. The view and index members either throw
 * NotSupportedException or do nothing, and schema filtering goes through NoSchemaFilterBuilder.
 */
namespace Devart.Common.Entity.Design
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Data.Common;
  using System.Linq;
  using System.Text;

  using Devart.Data;

  using Microsoft.EntityFrameworkCore.Metadata;
  using Microsoft.EntityFrameworkCore.Migrations;
  using Microsoft.EntityFrameworkCore.Scaffolding;
  using Microsoft.EntityFrameworkCore.Scaffolding.Metadata;
  using Microsoft.Extensions.Logging;

  internal abstract class ShimModelFactory : EntityModelFactory
  {
    public ShimModelFactory(ILoggerFactory loggerFactory)
      : base(loggerFactory)
    {
    }

    protected override string GetTablesQuery(DbConnection connection, TableSchemaFilter tableSelectionSet)
    {
      // The first column is always NULL, so the base ReadTable never sets a schema.
      var sql = @"SELECT NULL, TABLE_NAME
  FROM SYS_TABLES";

      if (tableSelectionSet.Tables.Any())
        return sql + " WHERE TABLE_NAME IN (" + string.Join(",", tableSelectionSet.Tables.Select(x => "'" + x.Text.Replace("'", "''") + "'")) + ")";
      else
        return sql;
    }

    /// <summary>
    /// Because this is false, the base ReadViews returns before it calls GetViewsQuery, so that
    /// throwing override is not reached from that path.
    /// </summary>
    protected override bool SupportsViews => false;

    protected override string GetViewsQuery(DbConnection connection, TableSchemaFilter tableSelectionSet)
    {
      throw new NotSupportedException();
    }

    protected override string BuildViewsQuery(DbConnection connection, SchemaFilterBuilder tableSelectionSet)
    {
      throw new NotSupportedException();

    }

    protected override string BuildTablesQuery(DbConnection connection, SchemaFilterBuilder tableSelectionSet)
    {
      // ORDINAL_POSITION is shifted down by one so column ordinals start at zero. PK_ORDINAL is
      // NULL for columns outside the primary key because both joins are outer joins.
      return @"SELECT c.TABLE_NAME, c.COLUMN_NAME, c.ORDINAL_POSITION - 1 AS ORDINAL_POSITION, c.IS_NULLABLE, c.DATA_TYPE, c.CHARACTER_MAXIMUM_LENGTH, c.NUMERIC_PRECISION, c.NUMERIC_SCALE, c.COLUMN_DEFAULT, c.ALLOWED_OPERATIONS, c.IS_COMPUTED, usage.ORDINAL_POSITION AS PK_ORDINAL
  FROM SYS_COLUMNS c
  LEFT OUTER JOIN SYS_TABLE_CONSTRAINTS pk ON (c.TABLE_NAME = pk.TABLE_NAME AND pk.CONSTRAINT_TYPE = 'PRIMARY KEY')
  LEFT OUTER JOIN SYS_KEY_COLUMN_USAGE usage ON (pk.CONSTRAINT_NAME = usage.CONSTRAINT_NAME AND c.COLUMN_NAME = usage.COLUMN_NAME)
  WHERE " + tableSelectionSet.BuildFilter(string.Empty, "c.TABLE_NAME");
    }

    protected override void ReadColumn(DatabaseColumn column, DbDataReader reader, bool hasSqlScript)
    {
      // The cast throws InvalidCastException for any reader other than SqlShimDataReader, whose
      // by-name getters this method relies on.
      var specificReader = (SqlShimDataReader)reader;
      column.Name = specificReader.GetString("COLUMN_NAME");
      column.SetOrdinalPlaceholder(specificReader.GetInt32("ORDINAL_POSITION"));

      string dataType = specificReader.GetString("DATA_TYPE");

      column.SetStoreType(GetDataType(dataType));

      int primaryKeyOrdinal = 0;
      if (!specificReader.IsDBNull("PK_ORDINAL"))
      {
        if (column.Table.PrimaryKey == null)
        {
          column.Table.PrimaryKey = new DatabasePrimaryKey { Table = column.Table };
        }

        // The key ordinal comes from the order in which rows arrive, not from PK_ORDINAL: the
        // first key column read gets 1 and the second gets 2.
        primaryKeyOrdinal = column.Table.PrimaryKey.Columns.Count + 1;
      }

      if (!specificReader.IsDBNull("COLUMN_DEFAULT"))
      {
        string defaultValue = specificReader.GetString("COLUMN_DEFAULT");
        if (defaultValue.Length > 0)
          column.SetDefaultValueSql(defaultValue);
      }

      // Key columns are marked non-nullable and OnAdd, and the nullable, read-only and computed
      // columns from the row are not read for them.
      if (primaryKeyOrdinal != 0)  // set for primary key columns;
      {
        column.SetPrimaryKeyOrdinal(primaryKeyOrdinal);
        column.IsNullable = false;
        column.ValueGenerated = ValueGenerated.OnAdd;

        column.Table.PrimaryKey.Columns.Add(column);
      }
      else
      {
        if (!specificReader.IsDBNull("IS_NULLABLE"))
        {
        string nullable = specificReader.GetString("IS_NULLABLE");
        column.IsNullable = (nullable == "YES");
        }

        if (!specificReader.IsDBNull("ALLOWED_OPERATIONS"))
        {
          int allowedOperations = specificReader.GetInt32("ALLOWED_OPERATIONS");
          // Zero allowed operations marks a read-only column, treated as generated on add and
          // update, as computed columns are.
          if (allowedOperations == 0)
            column.ValueGenerated = ValueGenerated.OnAddOrUpdate; // Read-Only Columns.
        }

        if (!specificReader.IsDBNull("IS_COMPUTED"))
        {
          bool isComputed = specificReader.GetBoolean("IS_COMPUTED");
          if (isComputed)
            column.ValueGenerated = ValueGenerated.OnAddOrUpdate;
        }
       }

      string storeType = column.GetStoreType();

      // The type was lowercased by GetDataType, e.g. "STRING" becomes "string"; only the string
      // and binary types take a maximum length.
      if (storeType != "string" && storeType != "binary")
        return;

      if (!specificReader.IsDBNull("CHARACTER_MAXIMUM_LENGTH"))
        column.SetMaxLength(specificReader.GetInt32("CHARACTER_MAXIMUM_LENGTH"));
    }

    string GetDataType(string dataType)
    {
      return dataType.ToLowerInvariant();
    }

    protected override string BuildForeignKeysQuery(DbConnection connection, SchemaFilterBuilder tableSelectionSet)
    {
      return @"SELECT CONS.CONSTRAINT_NAME,
         COLS.TABLE_NAME,
         COLS.COLUMN_NAME,
         refCols.TABLE_NAME,
         refCols.COLUMN_NAME,
         COLS.ORDINAL_POSITION,
         FK.DELETE_RULE
  FROM SYS_TABLE_CONSTRAINTS CONS
       INNER JOIN SYS_REFERENTIAL_CONSTRAINTS FK ON (CONS.CONSTRAINT_NAME = FK.CONSTRAINT_NAME)
       INNER JOIN SYS_KEY_COLUMN_USAGE COLS ON (CONS.CONSTRAINT_NAME = COLS.CONSTRAINT_NAME)
       INNER JOIN SYS_KEY_COLUMN_USAGE refCols ON (FK.UNIQUE_CONSTRAINT_NAME = refCols.CONSTRAINT_NAME AND COLS.ORDINAL_POSITION = refCols.ORDINAL_POSITION)
 WHERE CONS.CONSTRAINT_TYPE = 'FOREIGN KEY'
   AND " + tableSelectionSet.BuildFilter("COLS.TABLE_SCHEMA", "COLS.TABLE_NAME");
    }

    /// <summary>
    /// Left empty, so no indexes are loaded and BuildIndexesQuery and ParseIsUnique are not reached
    /// from this override.
    /// </summary>
    protected override void ReadIndexes(DatabaseModel databaseModel, DbConnection connection, SchemaFilterBuilder tableSelectionSet, Dictionary<string, DatabaseTable> tables)
    {
      // Unsupported
    }

    protected override string BuildIndexesQuery(DbConnection connection, SchemaFilterBuilder tableSelectionSet)
    {
      throw new NotSupportedException();
    }

    protected override bool ParseIsUnique(object value)
    {
      throw new NotSupportedException();
    }

    /// <summary>
    /// No schema filter applies, since this source has no schemas; it matches SupportsSchemas being
    /// false.
    /// </summary>
    protected override SchemaFilterBuilder CreateSchemaFilter()
    {
      return new NoSchemaFilterBuilder();
    }

    public virtual bool SupportsSchemas => false;
  }
}
