/*
 * Fills an already-listed set of scaffolding tables with their columns, foreign keys and indexes
 * by running provider-specific SQL text and reading the result rows. LoadColumns builds one
 * SchemaFilter from the schema and name of every table in the model. The same filter goes to every
 * abstract query builder, so all queries cover the same tables. Each step matches rows to tables
 * through the name-keyed dictionary and skips rows for any other table. Subclasses supply the
 * query text and the filter type, and may override how table names and indexes are read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Microsoft.EntityFrameworkCore.Scaffolding;
using Microsoft.EntityFrameworkCore.Scaffolding.Metadata;
using Microsoft.Extensions.Logging;

namespace Devart.Common.Entity.Design
{
	internal abstract class DatabaseSchemaReader : DatabaseModelFactoryBase
	{
		#region Constructors

		public DatabaseSchemaReader(ILoggerFactory loggerFactory)
			: base(loggerFactory)
		{
		}

		#endregion

		#region Factory

		/// <summary>
		/// When the model has no tables, this returns before any command is created, so no query
		/// runs.
		/// </summary>
		protected override void LoadColumns(DatabaseModel p_model, DbConnection p_connection, Dictionary<string, TableModel> p_tables)
		{
			var selection = CreateFilter();
			var tables = p_model.Tables;
			if (!tables.Any())
			{
				return;
			}

			foreach (var table in tables)
			{
				selection.AddFilter(table.GetSchemaName(), table.Name);
			}

			var tablesQuery = GetTablesQuery(p_connection, selection);
			AddTables(p_model, p_connection, selection, p_tables, tablesQuery, false);
			AddForeignKeys(p_model, p_connection, selection, p_tables);
			ReadIndexes(p_model, p_connection, selection, p_tables);
		}

		/// <summary>
		/// Runs the given query and passes each row whose table name is found in p_tables to
		/// AddColumn, together with p_flag. How the rest of the row is read is left to AddColumn.
		/// </summary>
		private void AddTables(DatabaseModel p_model, DbConnection p_connection, SchemaFilter p_selection, Dictionary<string, TableModel> p_tables, string p_query, bool p_flag)
		{
			using (var command = p_connection.CreateCommand())
			{
				command.CommandText = p_query;

				using (var reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						var tableName = ReadTableName(reader);
						TableModel tableModel;

						if (p_tables.TryGetValue(tableName, out tableModel))
						{
							AddColumn(tableModel, reader, p_flag);
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads the first result column as the table name. Override this when a provider's query
		/// puts the name in another column.
		/// </summary>
		protected virtual string ReadTableName(DbDataReader p_reader)
		{
			return p_reader.GetString(0);
		}

		/// <summary>
		/// The query returns one row per foreign-key column: 0 key name, 1 dependent table, 2
		/// column, 3 principal table, 4 principal column, 5 ordinal (null becomes -1), 6 delete
		/// action. Keys are tracked as "table.key", so a two-column key on orders builds one model
		/// from its first row and then makes two AddForeignKeyColumn calls.
		/// </summary>
		private void AddForeignKeys(DatabaseModel p_model, DbConnection p_connection, SchemaFilter p_selection, Dictionary<string, TableModel> p_tables)
		{
			using (var command = p_connection.CreateCommand())
			{
				command.CommandText = GetForeignKeysQuery(p_connection, p_selection);
				using (var reader = command.ExecuteReader())
				{
					var foreignKeyRefs = new Dictionary<string, ForeignKeyModel>();

					while (reader.Read())
					{
						var fkName = reader.GetString(0);
						var tableName = reader.GetString(1);
						var principalTableName = reader.GetString(3);

						TableModel tableModel;
						TableModel principalTableModel;
						// Both ends must be known tables; a key that points outside the selection
						// is skipped.
						if (p_tables.TryGetValue(tableName, out tableModel)
						   && p_tables.TryGetValue(principalTableName, out principalTableModel))
						{
							var fkRefName = tableName + '.' + fkName;
							ForeignKeyModel fk;
							foreignKeyRefs.TryGetValue(fkRefName, out fk);
							if (fk == null)
							{
								var onDeleteRef = reader.IsDBNull(6) ? null : reader.GetValue(6);
								fk = AddForeignKey(tableModel, principalTableModel, fkName, onDeleteRef);

								foreignKeyRefs.Add(fkRefName, fk);
							}

							var columnName = reader.GetString(2);
							var principalColumnName = reader.GetString(4);
							var ordinal = reader.IsDBNull(5) ? -1 : reader.GetInt32(5);

							AddForeignKeyColumn(fk, tableModel, principalTableModel, columnName, principalColumnName, ordinal);
						}
					}
				}
			}
		}

		/// <summary>
		/// The query returns one row per index column: 0 index name, 1 table, 2 column, 3 ordinal
		/// (null becomes -1), 4 type description, read only on the first row of each "table.index".
		/// If AddIndexColumn returns false for any column, the whole index is removed from its
		/// table once the reader is done.
		/// </summary>
		protected virtual void ReadIndexes(DatabaseModel p_model, DbConnection p_connection, SchemaFilter p_selection, Dictionary<string, TableModel> p_tables)
		{
			using (var command = p_connection.CreateCommand())
			{
				command.CommandText = GetIndexesQuery(p_connection, p_selection);

				List<IndexModel> unneededIndexes = null;
				using (var reader = command.ExecuteReader())
				{
					var indexRefs = new Dictionary<string, IndexModel>();

					while (reader.Read())
					{
						var indexName = reader.GetString(0);
						var tableName = reader.GetString(1);

						TableModel tableModel = null;
						if (p_tables.TryGetValue(tableName, out tableModel))
						{
							var indexRefName = tableName + '.' + indexName;
							IndexModel indexModel;
							indexRefs.TryGetValue(indexRefName, out indexModel);
							if (indexModel == null)
							{
								var typeDesc = reader.IsDBNull(4) ? null : reader.GetValue(4);

								indexModel = AddIndex(tableModel, indexName, typeDesc);

								indexRefs.Add(indexRefName, indexModel);
							}

							var columnName = reader.GetString(2);
							var ordinal = reader.IsDBNull(3) ? -1 : reader.GetInt32(3);

							// Later rows of an index that is already marked still reach
							// AddIndexColumn through indexRefs. The Contains check keeps each
							// index in the list once.
							if (!AddIndexColumn(indexModel, tableModel, columnName, ordinal, reader))
							{
								if (unneededIndexes == null)
									unneededIndexes = new List<IndexModel>();
								if (!unneededIndexes.Contains(indexModel))
									unneededIndexes.Add(indexModel);
							}
						}
					}
				}

				if (unneededIndexes != null)
				{
					foreach (var unneededIndex in unneededIndexes)
					{
						unneededIndex.Table.Indexes.Remove(unneededIndex);
					}
				}
			}
		}

		protected abstract string GetTablesQuery(DbConnection p_connection, SchemaFilter p_selection);

		protected abstract string GetColumnsQuery(DbConnection p_connection, SchemaFilter p_selection);

		protected abstract string GetForeignKeysQuery(DbConnection p_connection, SchemaFilter p_selection);

		protected abstract string GetIndexesQuery(DbConnection p_connection, SchemaFilter p_selection);

		protected abstract SchemaFilter CreateFilter();

		#endregion
	}
}
