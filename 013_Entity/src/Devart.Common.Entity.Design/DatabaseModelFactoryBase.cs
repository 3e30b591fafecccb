/*
 * Reads a database's tables, views, columns, primary keys, foreign keys and indexes into an EF
 * Core scaffolding DatabaseModel, leaving the provider-specific SQL and row parsing to subclasses.
 * Either Create entry point ends in one private Create, which runs BeforeLoad, fetches the
 * database name, reads tables and then views through a shared row loop that applies the
 * TableSchemaFilter, and then loads foreign keys and indexes against a schema-qualified lookup of
 * the selected tables before AfterLoad. The filter's FilterItem objects carry IsMatched state that
 * the table pass and the view pass both update. Helper methods such as AddColumn, AddForeignKey
 * and AddIndex give subclasses one way to attach parsed objects to their tables.
 */
namespace Devart.Common.Entity.Design
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Data.Common;
  using System.Linq;

  using Microsoft.EntityFrameworkCore.Migrations;
  using Microsoft.EntityFrameworkCore.Scaffolding;
  using Microsoft.EntityFrameworkCore.Scaffolding.Metadata;
  using Microsoft.Extensions.Logging;

  internal abstract class DatabaseModelFactoryBase : IDatabaseModelFactory
  {
    /// <summary>
    /// Created once in the constructor under the fixed category
    /// "Microsoft.EntityFrameworkCore.Tools"; the setter is private, so subclasses can read it but
    /// not replace it.
    /// </summary>
    public ILogger Logger { get; private set; }

    protected abstract string GetTablesQuery(DbConnection connection, TableSchemaFilter tableSelectionSet);
    protected abstract string GetViewsQuery(DbConnection connection, TableSchemaFilter tableSelectionSet);
    protected abstract void LoadForeignKeys(DatabaseModel databaseModel, DbConnection connection, Dictionary<string, DatabaseTable> tables);
    protected abstract void ReadColumn(DatabaseColumn column, DbDataReader reader, bool hasSqlScript);
    protected abstract void LoadIndexes(DatabaseModel databaseModel, DbConnection connection, Dictionary<string, DatabaseTable> tables);
    protected abstract bool ParseIsUnique(object value);
    protected abstract DbConnection CreateConnection();

    public DatabaseModelFactoryBase(ILoggerFactory loggerFactory)
    {
      Guard.ThrowIfNull(loggerFactory, nameof(loggerFactory));

      Logger = loggerFactory.CreateLogger("Microsoft.EntityFrameworkCore.Tools");
    }

    DatabaseModel IDatabaseModelFactory.Create(string connectionString, DatabaseModelFactoryOptions options)
    {
      Guard.ThrowIfNullOrWhiteSpace(connectionString, nameof(connectionString));
      Guard.ThrowIfNull(options, nameof(options));

      var tableSelectionSet = new TableSchemaFilter(options.Tables, options.Schemas);
      return Create(connectionString, tableSelectionSet);
    }

    DatabaseModel IDatabaseModelFactory.Create(DbConnection connection, DatabaseModelFactoryOptions options)
    {
      Guard.ThrowIfNull(connection, nameof(connection));
      Guard.ThrowIfNull(options, nameof(options));

      var tableSelectionSet = new TableSchemaFilter(options.Tables, options.Schemas);

      // The connection is opened only if it arrived closed, and the finally block closes it only
      // in that case, so a connection the caller passes in already open stays open afterwards.
      bool openedConnection = connection.State == ConnectionState.Closed;

      if (openedConnection)
        connection.Open();

      try
      {
        return Create(connection, tableSelectionSet);
      }
      finally
      {
        if (openedConnection)
          connection.Close();
      }
    }

    private DatabaseModel Create(string connectionString, TableSchemaFilter tableSelectionSet)
    {
      // The factory-made connection is disposed when the using block ends, even if loading throws.
      using (var connection = CreateConnection())
      {
        connection.ConnectionString = connectionString;
        connection.Open();

        return Create(connection, tableSelectionSet);
      }
    }

    /// <summary>
    /// The order matters: tables and views must be in Tables before GetAllTables builds the lookup
    /// that LoadForeignKeys and LoadIndexes resolve against. When the filter selects nothing, both
    /// loads are skipped, but AfterLoad still runs.
    /// </summary>
    DatabaseModel Create(DbConnection connection, TableSchemaFilter tableSelectionSet)
    {
      BeforeLoad(connection);

      var databaseModel = new DatabaseModel();
      databaseModel.DatabaseName = GetDatabaseName(connection);

      ReadTables(databaseModel, connection, tableSelectionSet);
      ReadViews(databaseModel, connection, tableSelectionSet);

      if (databaseModel.Tables.Any())
      {
        var tables = GetAllTables(databaseModel);

        LoadForeignKeys(databaseModel, connection, tables);
        LoadIndexes(databaseModel, connection, tables);
      }

      AfterLoad(databaseModel, connection);

      return databaseModel;
    }

    protected virtual void BeforeLoad(DbConnection connection)
    {
      // Default implementation does nothing
    }

    protected virtual string GetDatabaseName(DbConnection connection)
    {
      return connection.Database;
    }

    protected virtual void AfterLoad(DatabaseModel databaseModel, DbConnection connection)
    {
    }
    #region ReadTables
    /// <summary>
    /// Shared row loop for tables and views: the factory picks the object type, readTableAction
    /// fills it from the current row, and the filter then decides whether it is kept. With Schemas
    /// {"dbo"} and no table names, a row for sales.Orders is dropped, while dbo.Orders is kept and
    /// the "dbo" item gets IsMatched = true.
    /// </summary>
    private void ReadTables(DatabaseModel databaseModel, DbConnection connection, TableSchemaFilter tableSelectionSet, string sql, Func<DatabaseTable> databaseTableFactory, Action<DatabaseTable, DbDataReader> readTableAction)
    {
      using (var command = connection.CreateCommand())
      {
        command.CommandText = sql;

        using (var reader = command.ExecuteReader())
        {
          while (reader.Read())
          {
            var table = databaseTableFactory();

            readTableAction(table, reader);

            var selected = true;

            if (tableSelectionSet != null)
            {
              if (tableSelectionSet.Schemas.Any())
              {
                var filter = tableSelectionSet.Schemas.FirstOrDefault(m => m.Text == table.GetSchema());
                if (filter != null)
                  filter.IsMatched = true;
                else
                  selected = false;
              }

              if (selected && tableSelectionSet.Tables.Any())
              {
                // Table names are compared only with the bare Name, with exact case, so a filter
                // entry "Orders" matches Orders in every selected schema.
                var filter = tableSelectionSet.Tables.FirstOrDefault(m => m.Text == table.Name);
                if (filter != null)
                  filter.IsMatched = true;
                else
                  selected = false;
              }
            }

            if (selected)
              databaseModel.Tables.Add(table);
          }
        }
      }
    }
    #endregion

    private Dictionary<string, DatabaseTable> GetAllTables(DatabaseModel databaseModel)
    {
      var tables = new Dictionary<string, DatabaseTable>(databaseModel.Tables.Count);
      foreach (var table in databaseModel.Tables)
      {
        // The key is "schema.name", or just the name when there is no schema, e.g. "dbo.Orders" or
        // "Orders". Views are also in Tables, and Dictionary.Add throws if two entries produce the
        // same key.
        var key = (string.IsNullOrEmpty(table.GetSchema()) ? "" : table.GetSchema() + ".") + table.Name;

        tables.Add(key, table);
      }
      return tables;
    }
    #region ReadTable
    private void ReadTables(DatabaseModel databaseModel, DbConnection connection, TableSchemaFilter tableSelectionSet)
    {
      var sql = GetTablesQuery(connection, tableSelectionSet);

      ReadTables(databaseModel, connection, tableSelectionSet, sql, () => new DatabaseTable(), ReadTable);
    }

    /// <summary>
    /// Expects the schema in column 0, which may be DBNull, in which case the schema is left unset,
    /// and the table name in column 1.
    /// </summary>
    protected virtual void ReadTable(DatabaseTable table, DbDataReader reader)
    {
      if (!reader.IsDBNull(0))
        table.SetSchema(reader.GetString(0));
      table.Name = reader.GetString(1);
    }

    protected virtual bool SupportsViews => true;

    private void ReadViews(DatabaseModel databaseModel, DbConnection connection, TableSchemaFilter tableSelectionSet)
    {
      if (!SupportsViews)
        return;

      var sql = GetViewsQuery(connection, tableSelectionSet);

      ReadTables(databaseModel, connection, tableSelectionSet, sql, () => new DatabaseView(), ReadView);
    }

    protected virtual void ReadView(DatabaseTable table, DbDataReader reader)
    {
      ReadTable(table, reader);
    }
    #endregion

    /// <summary>
    /// Table is set before ReadColumn runs, so an override can reach the owning table (for example
    /// its PrimaryKey) while it parses the row.
    /// </summary>
    protected void AddColumn(DatabaseTable table, DbDataReader reader, bool hasSqlScript)
    {
      var column = new DatabaseColumn
      {
        Table = table
      };
      ReadColumn(column, reader, hasSqlScript);

      table.Columns.Add(column);
    }

    /// <summary>
    /// Sorts each composite key's columns by the primary-key ordinal stored on each column,
    /// rebuilding the list only if some position differs. For example, columns added as [B(2),
    /// A(1)] become [A, B]. The ordinal annotations are then removed from the columns of every key,
    /// including single-column keys.
    /// </summary>
    protected void NormalizePrimaryKeys(DatabaseModel databaseModel)
    {
      foreach (var table in databaseModel.Tables)
      {
        var primaryKey = table.PrimaryKey;
        if (primaryKey != null && primaryKey.Columns.Count > 0)
        {
          if (primaryKey.Columns.Count > 1)
          {
            var rightOrderedkeyColumns = primaryKey.Columns.OrderBy(key => key.GetPrimaryKeyOrdinal()).ToList();
            bool isValid = false;
            for (int i = 0; i < rightOrderedkeyColumns.Count; i++)
            {
              DatabaseColumn column = primaryKey.Columns[i];
              DatabaseColumn rightOrderKeyColumn = rightOrderedkeyColumns[i];

              if (column != rightOrderKeyColumn)
              {
                isValid = true;
                break;
              }
            }

            if (isValid)
            {
              primaryKey.Columns.Clear();
              foreach (DatabaseColumn column in rightOrderedkeyColumns)
                primaryKey.Columns.Add(column);
            }
          }

          foreach (var column in primaryKey.Columns)
            column.RemovePrimaryKeyOrdinal();
        }
      }
    }

    /// <summary>
    /// The foreign key is added to table.ForeignKeys right away; columns are attached later through
    /// AddForeignKeyColumn. OnDelete keeps its default when the action is null or not recognized.
    /// </summary>
    protected DatabaseForeignKey AddForeignKey(DatabaseTable table, DatabaseTable principalTable, string name, object onDeleteAction)
    {
      var foreignKey = new DatabaseForeignKey
      {
        Name = name,
        Table = table,
        PrincipalTable = principalTable
      };

      if (onDeleteAction != null)
      {
        var onDelete = ParseReferentialAction(onDeleteAction);
        if (onDelete != null)
          foreignKey.OnDelete = onDelete;
      }

      table.ForeignKeys.Add(foreignKey);

      return foreignKey;
    }

    /// <summary>
    /// Matching ignores case, so "cascade" gives Cascade. Non-string values and unknown text return
    /// null.
    /// </summary>
    protected virtual ReferentialAction? ParseReferentialAction(object onDeleteAction)
    {
      var data = onDeleteAction as string;
      if (data == null)
        return null;

      switch (data.ToUpperInvariant())
      {
        case "NO ACTION":
          return ReferentialAction.NoAction;

        case "RESTRICT":
          return ReferentialAction.Restrict;

        case "CASCADE":
          return ReferentialAction.Cascade;

        case "SET NULL":
          return ReferentialAction.SetNull;

        case "SET DEFAULT":
          return ReferentialAction.SetDefault;
      }

      return null;
    }

    /// <summary>
    /// Columns are found by exact name and appended in call order, so callers must pass them in key
    /// order; ordinal is not used here.
    /// </summary>
    protected void AddForeignKeyColumn(DatabaseForeignKey foreignKey, DatabaseTable table, DatabaseTable principalTable, string columnName, string principalColumnName, int ordinal)
    {
      var column = table.Columns.FirstOrDefault(c => c.Name == columnName);
      var principalColumn = principalTable.Columns.FirstOrDefault(c => c.Name == principalColumnName);

      foreignKey.Columns.Add(column);
      foreignKey.PrincipalColumns.Add(principalColumn);
    }

    protected DatabaseIndex AddIndex(DatabaseTable table, string name, object isUnique)
    {
      var index = new DatabaseIndex
      {
        Name = name,
        Table = table
      };

      if (isUnique != null)
        index.IsUnique = ParseIsUnique(isUnique);

      table.Indexes.Add(index);

      return index;
    }

    /// <summary>
    /// Returns false and leaves the index unchanged when no column has that name. The reader is not
    /// read here but is handed to overrides.
    /// </summary>
    protected virtual bool AddIndexColumn(DatabaseIndex index, DatabaseTable table, string columnName, int ordinal, DbDataReader reader)
    {
      var column = table.Columns.FirstOrDefault(c => c.Name == columnName);
      if (column == null)
      {
        return false;
      }

      index.Columns.Add(column);

      return true;
    }

    /// <summary>
    /// Built from the EF Core options for each Create call. Its FilterItems are mutable, so
    /// IsMatched flags set while reading tables remain set during the view pass.
    /// </summary>
    internal class TableSchemaFilter
    {
      public static readonly TableSchemaFilter Empty = new TableSchemaFilter();

      private TableSchemaFilter()
        : this(Enumerable.Empty<string>(), Enumerable.Empty<string>())
      {
      }

      public TableSchemaFilter(IEnumerable<string> tables, IEnumerable<string> schemas)
      {
        Guard.ThrowIfNull(tables, nameof(tables));
        Guard.ThrowIfNull(schemas, nameof(schemas));

        Schemas = schemas.Select(schema => new FilterItem(schema)).ToList();
        Tables = tables.Select(table => new FilterItem(table)).ToList();
      }

      public IReadOnlyList<FilterItem> Schemas { get; }

      public IReadOnlyList<FilterItem> Tables { get; }

      public class FilterItem
      {
        public FilterItem(string text)
        {
          // Null or blank names are rejected, so every item has non-blank text to compare.
          Guard.ThrowIfNullOrWhiteSpace(text, nameof(text));

          Text = text;
        }

        public string Text { get; }

        public bool IsMatched { get; set; }
      }
    }
  }
}
