/*
 * Builds an EF Core scaffolding DatabaseModel from a live database connection. The explicit
 * IDatabaseModelFactory.Create checks its arguments, opens a connection from the subclass's
 * CreateConnection, then runs the subclass's table query and keeps each row that passes the
 * TableSelectionSet. If any table was kept, the tables are keyed by "schema.name" and that lookup
 * is handed to the abstract column loader and the foreign-key hook. Subclasses supply the SQL and
 * row readers and attach parts through AddColumn, AddForeignKey, AddForeignKeyColumn, AddIndex and
 * AddIndexColumn, while OnBeforeRead and OnModelRead run before and after the read.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Devart.Common;
using Devart.Common.Entity;
using Devart.Data;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Scaffolding;
using Microsoft.EntityFrameworkCore.Scaffolding.Metadata;
using Microsoft.Extensions.Logging;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Internal;

namespace Devart.Common.Entity.Design
{
	internal abstract class DatabaseModelFactoryBase : IDatabaseModelFactory
	{
		/// <summary>
		/// Created once in the constructor and handed out through GetLogger.
		/// </summary>
		private ILogger _logger;
		/// <summary>
		/// The returned SQL must put the nullable schema in column 0 and the table name in column
		/// 1, because ReadTable reads those ordinals.
		/// </summary>
		protected abstract string GetTablesQuery(DbConnection connection, TableSelectionSet tableSelectionSet);
		/// <summary>
		/// Called only when at least one table was kept; the dictionary keys follow
		/// GetTablesDictionary.
		/// </summary>
		protected abstract void LoadColumns(DatabaseModel databaseModel, DbConnection connection, Dictionary<string, TableModel> tables);
		protected abstract string GetSchemasQuery(DbConnection connection, TableSelectionSet tableSelectionSet);
		protected abstract void ReadColumn(ColumnModel column, DbDataReader dataReader, bool isCommonExportCode);
		protected abstract bool ParseBool(object value);
		protected abstract DbConnection CreateConnection();

		public DatabaseModelFactoryBase(ILoggerFactory loggerFactory)
		{
			ArgumentValidator.NotNull(loggerFactory, "loggerFactory");
			_logger = loggerFactory.CreateLogger("Microsoft.EntityFrameworkCore.Tools");
		}

		/// <inheritdoc />
		DatabaseModel IDatabaseModelFactory.Create(string connectionString, TableSelectionSet tableSelectionSet)
		{
			ArgumentValidator.NotEmpty(connectionString, "connectionString");
			ArgumentValidator.NotNull(tableSelectionSet, "tableSelectionSet");

			return Create(connectionString, tableSelectionSet);
		}

		private DatabaseModel Create(string connectionString, TableSelectionSet tableSelectionSet)
		{
			// The connection is disposed once the model is built, including when reading throws.
			using (var connection = CreateConnection())
			{
				connection.ConnectionString = connectionString;
				connection.Open();

				return Create(connection, tableSelectionSet);
			}
		}

		private DatabaseModel Create(DbConnection connection, TableSelectionSet tableSelectionSet)
		{
			// Runs after the connection is open and before any query, so subclasses can prepare
			// the session.
			OnBeforeRead(connection);
			var databaseModel = new DatabaseModel();
			databaseModel.DatabaseName = GetDatabaseName(connection);

			LoadTables(connection, tableSelectionSet, databaseModel);
			// The argument is a TableSelectionSet, so this binds to the private overload with the
			// empty body, not to the abstract dictionary overload.
			LoadColumns(databaseModel, connection, tableSelectionSet);
			// With no kept tables, column and foreign-key loading is skipped entirely.
			if (databaseModel.Tables.Any())
			{
				var tables = GetTablesDictionary(databaseModel);

				LoadColumns(databaseModel, connection, tables);
				LoadForeignKeys(databaseModel, connection, tables);
			}
			OnModelRead(databaseModel, connection);


			return databaseModel;
		}

		protected virtual void OnBeforeRead(DbConnection connection)
		{
		}

		protected virtual string GetDatabaseName(DbConnection connection)
		{
			return connection.Database;
		}

		protected virtual void OnModelRead(
			DatabaseModel databaseModel,
			DbConnection connection)
		{
		}

		/// <summary>
		/// Creates one model per row, fills it through the callback and then filters it. A null
		/// selection set keeps every row. Otherwise the schema list is checked first and then the
		/// table list, and each matching selection entry is flagged IsMatched. For example, with
		/// schemas {dbo} and tables {Orders}, a row (sales, Orders) is dropped at the schema step,
		/// while (dbo, Orders) is kept and both entries are flagged. Names are compared with
		/// ordinal, case-sensitive string equality.
		/// </summary>
		private void ExecuteReader(DatabaseModel databaseModel, DbConnection connection, TableSelectionSet tableSelectionSet, string sql,
			Func<TableModel> tableModelFactory, Action<TableModel, DbDataReader> setTableModel)
		{

			using (var command = connection.CreateCommand())
			{
				command.CommandText = sql;
				using (var dataReader = command.ExecuteReader())
				{
					while (dataReader.Read())
					{
						var tableModel = tableModelFactory();

						setTableModel(tableModel, dataReader);

						var isTableMatched = true;
						if (tableSelectionSet != null)
						{
							if (tableSelectionSet.Schemas.Any())
							{
								var selectedSchema = tableSelectionSet.Schemas.FirstOrDefault(s => s.Text == tableModel.GetSchemaName());
								if (selectedSchema != null) selectedSchema.IsMatched = true;
								else isTableMatched = false;
							}
							// Because this step only runs when the schema step passed, a table
							// entry is never flagged by a row from an unselected schema.
							if (isTableMatched && tableSelectionSet.Tables.Any())
							{
								var selectedTable = tableSelectionSet.Tables.FirstOrDefault(t => t.Text == tableModel.Name);
								if (selectedTable != null) selectedTable.IsMatched = true;
								else isTableMatched = false;
							}
						}

						if (isTableMatched)
							databaseModel.Tables.Add(tableModel);
					}
				}
			}
		}

		private Dictionary<string, TableModel> GetTablesDictionary(DatabaseModel databaseModel)
		{
			var tableNamedLookup = new Dictionary<string, TableModel>(databaseModel.Tables.Count);
			foreach (var t in databaseModel.Tables)
			{
				// Example: schema "dbo" and table "Orders" give "dbo.Orders", and a table with no
				// schema gives "Orders". Two tables with the same key make Dictionary.Add throw
				// ArgumentException.
				var key = (string.IsNullOrEmpty(t.GetSchemaName()) ? "" : t.GetSchemaName() + ".") + t.Name;
				tableNamedLookup.Add(key, t);
			}
			return tableNamedLookup;
		}

		private void LoadTables(DbConnection connection, TableSelectionSet tableSelectionSet, DatabaseModel databaseModel)
		{
			var sql = GetTablesQuery(connection, tableSelectionSet);
			ExecuteReader(databaseModel, connection, tableSelectionSet, sql,
				() => new TableModel(),
				(table, dataReader) => ReadTable(table, dataReader)
			);
		}

		protected virtual void ReadTable(TableModel table, DbDataReader dataReader)
		{
			// A DB null in column 0 leaves the schema unset; column 1 must not be null.
			if (!dataReader.IsDBNull(0))
				table.SetSchemaName(dataReader.GetString(0));
			table.Name = dataReader.GetString(1);
		}

		virtual protected bool SupportsSchemas()
		{
			return false;
		}

		private void LoadColumns(
			DatabaseModel databaseModel,
			DbConnection connection,
			TableSelectionSet tableSelectionSet)
		{
		}

		protected virtual void ReadTableDetails(TableModel table, DbDataReader dataReader) 
		{
			ReadTable(table, dataReader);
		}

		protected virtual void LoadForeignKeys(
			DatabaseModel databaseModel,
			DbConnection connection,
			Dictionary<string, TableModel> tables)
		{
		}

		protected void AddColumn(TableModel table, DbDataReader dataReader, bool isCommonExportCode)
		{
			var columnModel = new ColumnModel();
			columnModel.Table = table;
			// The ordinal is the zero-based position in insertion order, so the third column added
			// gets 2.
			columnModel.Ordinal = table.Columns.Count;

			ReadColumn(columnModel, dataReader, isCommonExportCode);

			table.Columns.Add(columnModel);
		}

		protected ForeignKeyModel AddForeignKey(TableModel table, TableModel principalTable, string name, object deleteAction)
		{
			var fkModel = new ForeignKeyModel();
			fkModel.Name = name;
			fkModel.Table = table;
			fkModel.PrincipalTable = principalTable;

			// If the action is null or unrecognised, OnDelete keeps its default.
			if (deleteAction != null)
			{
				var deleteBehavior = ParseReferentialAction(deleteAction);
				if (deleteBehavior.HasValue)
					fkModel.OnDelete = deleteBehavior.Value;
			}

			table.ForeignKeys.Add(fkModel);

			return fkModel;
		}

		protected virtual ReferentialAction? ParseReferentialAction(object action)
		{
			// A value that is not a string, such as a numeric rule code, yields null. Matching is
			// case-insensitive, so "cascade" maps to Cascade.
			var text = action as string;
			if (text == null)
				return null;

			switch (text.ToUpperInvariant())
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
				default:
					return null;
			}
		}

		protected void AddForeignKeyColumn(ForeignKeyModel foreignKey, TableModel table, TableModel principalTable, string columnName, string principalColumnName, int ordinal)
		{
			// A name that is not found leaves Column or PrincipalColumn null instead of throwing.
			var column = table.Columns.FirstOrDefault(c => c.Name == columnName);
			var principalColumn = principalTable.Columns.FirstOrDefault(c => c.Name == principalColumnName);
			var fkModelColumn = new ForeignKeyColumnModel();
			fkModelColumn.Column = column;
			fkModelColumn.PrincipalColumn = principalColumn;

			// A negative ordinal leaves Ordinal at its default.
			if (ordinal >= 0)
				fkModelColumn.Ordinal = ordinal;

			foreignKey.Columns.Add(fkModelColumn);
		}

		protected IndexModel AddIndex(TableModel table, string name, object isUnique)
		{
			var indexModel = new IndexModel();
			indexModel.Name = name;
			indexModel.Table = table;

			// A null value leaves IsUnique at its default; any other value goes through the
			// subclass's ParseBool.
			if (isUnique != null)
			{
				indexModel.IsUnique = ParseBool(isUnique);
			}

			table.Indexes.Add(indexModel);

			return indexModel;
		}

		/// <summary>
		/// Returns false and adds nothing when the table has no column with that exact name. The
		/// reader is not used here but is passed on to overrides.
		/// </summary>
		protected virtual bool AddIndexColumn(IndexModel index, TableModel table, string columnName, int ordinal, DbDataReader dataReader)
		{
			var column = table.Columns.FirstOrDefault(c => c.Name == columnName);
			if (column == null)
				return false;

			var indexColumnModel = new IndexColumnModel();
			indexColumnModel.Column = column;

			if (ordinal >= 0)
				indexColumnModel.Ordinal = ordinal;

			index.IndexColumns.Add(indexColumnModel);
			return true;
		}

		public ILogger GetLogger()
		{
			return _logger;
		}
	}
}
