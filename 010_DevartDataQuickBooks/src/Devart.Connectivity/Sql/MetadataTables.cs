/*
 * Builds in-memory RowSets for five virtual SYS_ tables from the schema model, so SQL can query
 * tables, columns, key constraints and foreign-key constraints like ordinary data. Read first
 * gathers the schema's entities and leaves out complex and embedded types. It then switches on the
 * upper-cased table name, defines the columns through AddColumns, and adds one row per table,
 * column or key. Constraint names are built the same way in every table: PK_ plus the table name,
 * or FK_, table, underscore and key name. Rows of the constraint, key-usage and referential tables
 * therefore join on these names.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Devart.Connectivity.Sql
{
	// The SYS_ tables: the schema model's tables, columns, keys and foreign keys, for SQL to read.
	internal static class MetadataTables
	{
		/// <summary>
		/// Stored in upper case; Contains and Read both upper-case the requested name, so lookups
		/// ignore case.
		/// </summary>
		private static readonly string[] names = { "SYS_TABLES", "SYS_COLUMNS", "SYS_TABLE_CONSTRAINTS", "SYS_KEY_COLUMN_USAGE", "SYS_REFERENTIAL_CONSTRAINTS" };

		public static bool Contains(string name)
		{
			// A null name throws rather than returning false.
			return Array.IndexOf(names, name.ToUpperInvariant()) >= 0;
		}

		// The rows of a SYS_ table; null for another name.
		public static RowSet Read(ConnectivityContext schema, string name)
		{
			RowSet rows = new RowSet();
			// Complex and embedded types are left out here, so they appear in none of the five
			// tables.
			List<EntityBase> tables = new List<EntityBase>();
			foreach (EntityBase table in schema.GetSchemas())
				if (!table.IsComplexType() && !table.IsEmbedded())
					tables.Add(table);
			switch (name.ToUpperInvariant())
			{
				case "SYS_TABLES":
					// The first three columns are strings and the last two are booleans; CUSTOM is
					// always false and API_NAME repeats the table name.
					AddColumns(rows, "TABLE_NAME", "TABLE_TYPE", "API_NAME", typeof(string), "CUSTOM", "CAN_QUERY", typeof(bool));
					foreach (EntityBase table in tables)
						rows.Rows.Add(new object[] { table.Name, "TABLE", table.Name, false, table.IsSelectable() });
					break;
				case "SYS_COLUMNS":
					AddColumns(rows, "TABLE_NAME", "COLUMN_NAME", typeof(string), "ORDINAL_POSITION", typeof(int), "IS_NULLABLE", "DATA_TYPE", typeof(string),
						"CHARACTER_MAXIMUM_LENGTH", "NUMERIC_PRECISION", "NUMERIC_SCALE", typeof(int), "COLUMN_DEFAULT", typeof(string), "ALLOWED_OPERATIONS", typeof(int), "IS_COMPUTED", typeof(bool));
					foreach (EntityBase table in tables)
						foreach (ColumnMetadata column in table.GetColumns())
						{
							// Only five DbTypes get their own name; any other reads as string and
							// therefore also gets a length below.
							string type = GetDataType(column.GetDbType());
							// A column is nullable when the model says so, or when it is an array
							// that isn't required. Decimals always report precision 22 and scale
							// 4. ALLOWED_OPERATIONS is a bit mask with 1 for insertable and 2 for
							// updatable, so a column that is both gives 3.
							rows.Rows.Add(new object[] { table.Name, column.GetName(), column.GetOrdinal(), column.IsNullable() || column.IsArray() && !column.IsRequired() ? "YES" : "NO", type,
								type == "string" ? (object)column.GetSize() : null, type == "decimal" ? (object)22 : null, type == "decimal" ? (object)4 : null,
								column.GetDefaultValue() == null ? null : Convert.ToString(column.GetDefaultValue()),
								(column.IsInsertable() ? 1 : 0) | (column.IsUpdatable() ? 2 : 0), false });
						}
					break;
				case "SYS_TABLE_CONSTRAINTS":
					AddColumns(rows, "TABLE_NAME", "CONSTRAINT_NAME", "CONSTRAINT_TYPE", typeof(string));
					foreach (EntityBase table in tables)
					{
						// GetKey returns only the first key column, so a table gets at most one
						// primary-key row and any further key columns are not listed.
						if (GetKey(table) != null)
							rows.Rows.Add(new object[] { table.Name, "PK_" + table.Name, "PRIMARY KEY" });
						foreach (KeyPair key in table.GetForeignKeys())
							rows.Rows.Add(new object[] { table.Name, GetName(table, key), "FOREIGN KEY" });
					}
					break;
				case "SYS_KEY_COLUMN_USAGE":
					AddColumns(rows, "CONSTRAINT_NAME", "TABLE_SCHEMA", "TABLE_NAME", "COLUMN_NAME", typeof(string), "ORDINAL_POSITION", typeof(int));
					foreach (EntityBase table in tables)
					{
						if (GetKey(table) != null)
							rows.Rows.Add(new object[] { "PK_" + table.Name, null, table.Name, GetKey(table).GetName(), 1 });
						foreach (KeyPair key in table.GetForeignKeys())
							rows.Rows.Add(new object[] { GetName(table, key), null, table.Name, key.GetKeyField().GetName(), 1 });
					}
					break;
				case "SYS_REFERENTIAL_CONSTRAINTS":
					AddColumns(rows, "CONSTRAINT_NAME", "UNIQUE_CONSTRAINT_NAME", "DELETE_RULE", typeof(string));
					foreach (EntityBase table in tables)
						foreach (KeyPair key in table.GetForeignKeys())
							rows.Rows.Add(new object[] { GetName(table, key), "PK_" + key.GetReferencedTable(), table.IsChildTable() && key.GetReferencedTable() == table.Prefix ? "CASCADE" : "RESTRICT" });
					break;
				default:
					// null rather than an empty set marks a name that is not a SYS_ table.
					return null;
			}
			return rows;
		}

		// Names, each followed by the type of the names before it that have none yet.
		private static void AddColumns(RowSet rows, params object[] columns)
		{
			// Names are held until a Type arrives, and then each takes that type. For example,
			// ("A", "B", typeof(string), "C", typeof(int)) makes A and B strings and C an int.
			// Names after the last Type are dropped.
			List<string> pending = new List<string>();
			foreach (object item in columns)
				if (item is string)
					pending.Add((string)item);
				else
				{
					foreach (string column in pending)
						rows.AddColumn(column, (Type)item);
					pending.Clear();
				}
		}

		/// <summary>
		/// The first column marked as a key, or null when there is none.
		/// </summary>
		private static ColumnMetadata GetKey(EntityBase table)
		{
			foreach (ColumnMetadata column in table.GetColumns())
				if (column.IsKey())
					return column;
			return null;
		}

		/// <summary>
		/// For table Invoice and key CustomerRef this gives FK_Invoice_CustomerRef.
		/// </summary>
		private static string GetName(EntityBase table, KeyPair key)
		{
			return "FK_" + table.Name + "_" + key.GetName();
		}

		/// <summary>
		/// Int64, Double and every other unlisted DbType read as string.
		/// </summary>
		private static string GetDataType(DbType type)
		{
			switch (type)
			{
				case DbType.Boolean:
					return "boolean";
				case DbType.Int32:
					return "int";
				case DbType.Decimal:
					return "decimal";
				case DbType.Date:
					return "date";
				case DbType.DateTime:
					return "datetime";
				default:
					return "string";
			}
		}
	}
}
