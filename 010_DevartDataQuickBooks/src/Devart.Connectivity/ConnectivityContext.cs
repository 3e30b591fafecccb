using System;
using System.Collections.Generic;

namespace Devart.Connectivity
{
	// The schema model of a connection: its tables, built once when the connection opens.
	internal abstract class ConnectivityContext
	{
		private readonly List<EntityBase> tables = new List<EntityBase>();
		private readonly Dictionary<string, EntityBase> tablesByName = new Dictionary<string, EntityBase>(StringComparer.OrdinalIgnoreCase);

		protected ConnectivityContext(object owner)
		{
		}

		protected abstract int GetSchemaVersion();

		protected abstract EntityBase CreateTable();

		protected abstract void BuildSchema();

		protected virtual void AddEntity(EntityBase entity)
		{
		}

		internal void Load()
		{
			BuildSchema();
			// The list is copied first because AddEntity may create tables through GetCollection,
			// and adding to the list during enumeration would throw.
			foreach (EntityBase entity in tables.ToArray())
				AddEntity(entity);
		}

		/// <summary>
		/// Returns the table of that name, matched ignoring case, and creates and registers it the
		/// first time.
		/// </summary>
		protected EntityBase GetCollection(string name)
		{
			EntityBase table;
			if (!tablesByName.TryGetValue(name, out table))
			{
				table = CreateTable();
				table.SetName(name);
				tables.Add(table);
				tablesByName.Add(name, table);
			}
			return table;
		}

		public EntitySchema GetSchema(string name)
		{
			return GetTable(name);
		}

		public EntityBase GetTable(string name)
		{
			EntityBase table;
			// Returns null for an unknown name. GetEntity throws instead.
			tablesByName.TryGetValue(name, out table);
			return table;
		}

		public EntityBase GetEntity(string name)
		{
			EntityBase table = GetTable(name);
			if (table == null)
				throw new System.Data.EvaluateException(string.Format("Table '{0}' does not exist.", name));
			return table;
		}

		public EntityBase FindTableSchema(string name)
		{
			return GetTable(name);
		}

		public ConnectivityContext Tables
		{
			get { return this; }
		}

		public bool Contains(string name)
		{
			return tablesByName.ContainsKey(name);
		}

		public EntityBase this[string name]
		{
			get { return GetTable(name); }
		}

		public IEnumerable<EntitySchema> GetSchemas()
		{
			// Returns a copy, so callers cannot change the list of tables.
			return tables.ToArray();
		}
	}
}
