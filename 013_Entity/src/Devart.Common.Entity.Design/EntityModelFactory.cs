/*
 * Loads a relational schema into an EF Core DatabaseModel by running provider-built SQL queries
 * and mapping each result row onto tables already present in the model. The LoadForeignKeys hook
 * serves as the main table pass: it fills columns for non-view tables, normalizes primary keys,
 * then adds foreign keys and indexes. All of these queries are restricted by one
 * SchemaFilterBuilder holding every table's schema and name. The LoadIndexes hook fills view
 * columns the same way when the provider supports views. Subclasses supply the SQL text and the
 * filter builder, and rows naming tables outside tablesDictionary are skipped.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Microsoft.EntityFrameworkCore.Scaffolding;
using Microsoft.EntityFrameworkCore.Scaffolding.Metadata;
using Microsoft.Extensions.Logging;

#nullable enable

namespace Devart.Common.Entity.Design
{
  /// <summary>
  /// This type is an implementation detail of the Entity Framework scaffolding component.
  /// It is not subject to the same compatibility standards as public types and may be removed, or have its signature or behavior altered at any time.
  /// </summary>
  internal abstract class EntityModelFactory : DatabaseModelFactoryBase
  {
    public EntityModelFactory(ILoggerFactory loggerFactory)
      : base(loggerFactory)
    {
    }

    protected override void LoadForeignKeys(DatabaseModel databaseModel, DbConnection connection, Dictionary<string, DatabaseTable> tablesDictionary)
    {
      SchemaFilterBuilder filterBuilder = CreateSchemaFilter();
      // Views are excluded here because LoadIndexes loads their columns with a separate views
      // query.
      var tables = databaseModel.Tables.Where(t => !(t is DatabaseView));
      // With no tables there is nothing to filter by, so no queries run.
      if (!tables.Any())
        return;

      foreach (var table in tables)
        filterBuilder.AddTable(DatabaseTableExtensions.GetSchema(table), table.Name);
      string sql = BuildTablesQuery(connection, filterBuilder);

      // Columns are loaded before primary keys are normalized and before foreign keys and indexes,
      // whose rows refer to columns by name.
      FillTablesColumns(databaseModel, connection, filterBuilder, tablesDictionary, sql, false);

      NormalizePrimaryKeys(databaseModel);

      FillTablesForeignKeys(databaseModel, connection, filterBuilder, tablesDictionary);
      ReadIndexes(databaseModel, connection, filterBuilder, tablesDictionary);
    }

    protected override void LoadIndexes(DatabaseModel databaseModel, DbConnection connection, Dictionary<string, DatabaseTable> tablesDictionary)
    {
      // Providers without view support skip view column loading entirely.
      if (!SupportsViews)
        return;

      SchemaFilterBuilder filterBuilder = CreateSchemaFilter();
      var views = databaseModel.Tables.OfType<DatabaseView>();
      if (!views.Any())
        return;

      foreach (var view in views)
        filterBuilder.AddTable(DatabaseTableExtensions.GetSchema(view), view.Name);
      string sql = BuildViewsQuery(connection, filterBuilder);

      FillTablesColumns(databaseModel, connection, filterBuilder, tablesDictionary, sql, true);
    }

    /// <summary>
    /// Runs the given columns query and passes each row to AddColumn for the table named by
    /// ReadTableName; useFillView tells AddColumn whether the rows describe view columns.
    /// </summary>
    private void FillTablesColumns(DatabaseModel databaseModel, DbConnection connection, SchemaFilterBuilder filterBuilder, Dictionary<string, DatabaseTable> tablesDictionary, string sql, bool useFillView)
    {

      using(DbCommand command = connection.CreateCommand())
      {
        command.CommandText = sql;

        using(DbDataReader reader = command.ExecuteReader())
        {
          while(reader.Read())
          {
            string fullName = ReadTableName(reader);

            DatabaseTable table;
            if (tablesDictionary.TryGetValue(fullName, out table))
              AddColumn(table, reader, useFillView);
          }
        }
      }
    }

    /// <summary>
    /// The default row layout puts the table's full name in column 0; an override can build it
    /// differently so that it matches the tablesDictionary keys.
    /// </summary>
    protected virtual string ReadTableName(DbDataReader reader)
    {
      return reader.GetString(0);
    }

    /// <summary>
    /// Expected row layout is 0 constraint name, 1 table, 2 column, 3 referenced table, 4
    /// referenced column, 5 key order and 6 delete action. A multi-column key arrives as several
    /// rows, one per column pair.
    /// </summary>
    private void FillTablesForeignKeys(DatabaseModel databaseModel, DbConnection connection, SchemaFilterBuilder filterBuilder, Dictionary<string, DatabaseTable> tablesDictionary)
    {
      string sql = BuildForeignKeysQuery(connection, filterBuilder);

      using(DbCommand command = connection.CreateCommand())
      {
        command.CommandText = sql;

        using(DbDataReader reader = command.ExecuteReader())
        {
          Dictionary<string, DatabaseForeignKey> foreignKeyDictionary = new Dictionary<string, DatabaseForeignKey>();
          while(reader.Read())
          {
            string fkName = reader.GetString(0);
            string table = reader.GetString(1);
            string pkTable = reader.GetString(3);
            DatabaseTable databaseTable;
            DatabaseTable databaseRefTable;
            // A row is used only when both the dependent table and the referenced table were
            // loaded into the model.
            if(tablesDictionary.TryGetValue(table, out databaseTable) &&
              tablesDictionary.TryGetValue(pkTable, out databaseRefTable))
            {
              // Qualifying by table keeps same-named constraints on different tables apart, e.g.
              // T1.FK_X and T2.FK_X.
              string qualifiedForeignKeyName = table + "." + fkName;
              DatabaseForeignKey foreignKey;
              foreignKeyDictionary.TryGetValue(qualifiedForeignKeyName, out foreignKey);
              // The first row of a constraint creates the key and reads its delete action; later
              // rows only add column pairs, and a null key order becomes -1.
              if(foreignKey == null)
              {
                var fkDeleteAction = reader.IsDBNull(6) ? null : reader.GetValue(6);
                foreignKey = AddForeignKey(databaseTable, databaseRefTable, fkName, fkDeleteAction);
                foreignKeyDictionary.Add(qualifiedForeignKeyName, foreignKey);
              }

              string column = reader.GetString(2);
              string refColumn = reader.GetString(4);
              int keyOrder = reader.IsDBNull(5) ? -1 : reader.GetInt32(5);
              AddForeignKeyColumn(foreignKey, databaseTable, databaseRefTable, column, refColumn, keyOrder);
            }    
          }
        }
      }
    }

    /// <summary>
    /// Fills table indexes in 
    /// </summary>
    /// <param name="databaseModel">Database model to fill with data</param>
    /// <param name="connection">Database connection object</param>
    /// <param name="tablesDictionary">Tables dictionary for databaseModel</param>
    protected virtual void ReadIndexes(DatabaseModel databaseModel, DbConnection connection, SchemaFilterBuilder filterBuilder, Dictionary<string, DatabaseTable> tablesDictionary)
    {
      // Expected row layout is 0 index name, 1 table, 2 column, 3 key order and 4 uniqueness flag.
      // As with foreign keys, rows are grouped into indexes by table-qualified name.
      string sql = BuildIndexesQuery(connection, filterBuilder);

      using(DbCommand command = connection.CreateCommand())
      {
        command.CommandText = sql;

        List<DatabaseIndex> cannotCreateIndexes = null;
        using(DbDataReader reader = command.ExecuteReader())
        {
          Dictionary<string, DatabaseIndex> indexDictionary = new Dictionary<string, DatabaseIndex>();
          while(reader.Read())
          {
            string indexName = reader.GetString(0);
            string table = reader.GetString(1);
            DatabaseTable databaseTable = null;

            if(!tablesDictionary.TryGetValue(table, out databaseTable))
              continue;

            string qualifiedIndexName = table + "." + indexName;
            DatabaseIndex index;
            indexDictionary.TryGetValue(qualifiedIndexName, out index);
            if(index == null)
            {
              var isUnique = reader.IsDBNull(4) ? null : reader.GetValue(4);
              index = AddIndex(databaseTable, indexName, isUnique);
              indexDictionary.Add(qualifiedIndexName, index);
            }

            string column = reader.GetString(2);
            int keyOrder = reader.IsDBNull(3) ? -1 : reader.GetInt32(3);
            // When AddIndexColumn returns false, the index is recorded once as unusable, and its
            // remaining rows still attach to the same object through the dictionary.
            if(!AddIndexColumn(index, databaseTable, column, keyOrder, reader))
            {
              if(cannotCreateIndexes == null)
                cannotCreateIndexes = new List<DatabaseIndex>();
              if(!cannotCreateIndexes.Contains(index))
                cannotCreateIndexes.Add(index);
            }
          }
        }

        // Unusable indexes are removed from their tables only after every row has been read, so no
        // partly built index stays in the model.
        if(cannotCreateIndexes != null)
        {
          foreach(var index in cannotCreateIndexes)
          {
            var table = index.Table;
            table.Indexes.Remove(index);
          }
        }
      }
    }

    /// <summary>
    /// Each query builder gets the filter that LoadForeignKeys or LoadIndexes filled with the
    /// tables being loaded, and its SQL must return the row layouts read above.
    /// </summary>
    protected abstract string BuildTablesQuery(DbConnection connection, SchemaFilterBuilder filter);
    protected abstract string BuildViewsQuery(DbConnection connection, SchemaFilterBuilder filter);
    protected abstract string BuildForeignKeysQuery(DbConnection connection, SchemaFilterBuilder filter);
    protected abstract string BuildIndexesQuery(DbConnection connection, SchemaFilterBuilder filter);
    protected abstract SchemaFilterBuilder CreateSchemaFilter();
  }
}
