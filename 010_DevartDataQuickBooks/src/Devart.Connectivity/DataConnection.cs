using System;
using System.Data;

namespace Devart.Connectivity
{
	// An open connection to a web service, with the schema model that it serves.
	internal abstract class DataConnection : Devart.Data.IInnerConnection
	{
		private ConnectivityContext queryShema;

		internal ConnectivityContext QueryShema
		{
			get
			{
				return queryShema;
			}
			set
			{
				queryShema = value;
			}
		}

		public abstract void Open();

		public DataConnection GetContext()
		{
			return this;
		}

		public ConnectivityContext GetSchema()
		{
			return queryShema;
		}

		public virtual void Close()
		{
		}

		/// <summary>
		/// Clears the schema model, so GetSchema and GetTables need a new model before they can be
		/// used again.
		/// </summary>
		public void Dispose()
		{
			queryShema = null;
		}

		public DataTable GetSchema(string collectionName, string[] restrictionValues)
		{
			// A null restriction array means no restrictions.
			string[] restrictions = restrictionValues ?? new string[0];
			DataTable result = new DataTable(collectionName);
			// Collection names are matched ignoring case. "MetaDataCollections" lists what this
			// method serves and how many restrictions each one takes.
			switch (collectionName.ToLowerInvariant())
			{
				case "metadatacollections":
					result.Columns.Add("CollectionName", typeof(string));
					result.Columns.Add("NumberOfRestrictions", typeof(int));
					result.Columns.Add("NumberOfIdentifierParts", typeof(int));
					result.Rows.Add("MetaDataCollections", 0, 0);
					result.Rows.Add("Tables", 1, 1);
					result.Rows.Add("Columns", 2, 2);
					break;
				case "tables":
					result.Columns.Add("Name", typeof(string));
					foreach (EntityBase table in GetTables(restrictions))
						result.Rows.Add(table.Name);
					break;
				case "columns":
					result.Columns.Add("Table", typeof(string));
					result.Columns.Add("Name", typeof(string));
					result.Columns.Add("DataType", typeof(string));
					result.Columns.Add("Length", typeof(int));
					result.Columns.Add("Nullable", typeof(bool));
					result.Columns.Add("Key", typeof(bool));
					// The second restriction is a column name. Null or empty keeps every column,
					// and matching ignores case.
					string columnName = restrictions.Length > 1 ? restrictions[1] : null;
					foreach (EntityBase table in GetTables(restrictions))
						foreach (ColumnMetadata column in table.GetColumns())
							if (string.IsNullOrEmpty(columnName) || string.Equals(column.GetName(), columnName, StringComparison.OrdinalIgnoreCase))
								result.Rows.Add(table.Name, column.GetName(), column.GetDbType().ToString(), column.GetSize(), column.IsNullable(), column.IsKey());
					break;
				default:
					throw new ArgumentException(string.Format("The requested collection '{0}' is not defined.", collectionName));
			}
			return result;
		}

		// The tables that can be named in SQL: complex and embedded types are only parts of other entities.
		private EntityBase[] GetTables(string[] restrictions)
		{
			// The first restriction is a table name. Null or empty keeps all tables, and matching
			// ignores case.
			string tableName = restrictions.Length > 0 ? restrictions[0] : null;
			System.Collections.Generic.List<EntityBase> tables = new System.Collections.Generic.List<EntityBase>();
			foreach (EntityBase table in queryShema.GetSchemas())
				if (!table.IsComplexType() && !table.IsEmbedded() && (string.IsNullOrEmpty(tableName) || string.Equals(table.Name, tableName, StringComparison.OrdinalIgnoreCase)))
					tables.Add(table);
			return tables.ToArray();
		}
	}
}
