/*
 * Holds a table's columns in the order they were added, plus a name index that ignores case, and
 * two lists of key pairs. Subclasses add columns through Add. AddForeignKey and AddChildRelation
 * each create an empty KeyPair, store it and return it, and the caller then fills it in.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Devart.Connectivity
{
	// A table of the schema model as the schema readers see it: its name, columns and keys.
	internal class EntitySchema
	{
		private string name;
		private readonly List<ColumnMetadata> columns = new List<ColumnMetadata>();
		/// <summary>
		/// Lookups ignore case, so "Id" and "ID" find the same column.
		/// </summary>
		private readonly Dictionary<string, ColumnMetadata> columnsByName = new Dictionary<string, ColumnMetadata>(StringComparer.OrdinalIgnoreCase);
		private readonly List<KeyPair> foreignKeys = new List<KeyPair>();
		private readonly List<KeyPair> childRelations = new List<KeyPair>();

		public string Name
		{
			get
			{
				return name;
			}
		}

		internal void SetName(string value)
		{
			name = value;
		}

		public string GetName()
		{
			return name;
		}

		public IList<ColumnMetadata> GetColumns()
		{
			// A read-only wrapper over the live list, not a copy, so columns added later show
			// through it.
			return new ReadOnlyCollection<ColumnMetadata>(columns);
		}

		public ColumnMetadata GetColumn(string columnName)
		{
			ColumnMetadata column;
			// A missing name leaves column null, so callers get null rather than an exception.
			columnsByName.TryGetValue(columnName, out column);
			return column;
		}

		public IList<KeyPair> GetForeignKeys()
		{
			return new ReadOnlyCollection<KeyPair>(foreignKeys);
		}

		protected void Add(ColumnMetadata column)
		{
			columns.Add(column);
			// If a second column has the same name, both stay in the list, but the index now
			// points only to the second.
			columnsByName[column.GetName()] = column;
			// Ordinal 0 means unset, and it becomes the column's 1-based position: a third column
			// added with 0 gets 3.
			if (column.GetOrdinal() == 0)
				column.SetOrdinal(columns.Count);
		}

		protected KeyPair AddKey(List<KeyPair> keys, string keyName)
		{
			KeyPair key = new KeyPair(keyName);
			keys.Add(key);
			return key;
		}

		public KeyPair AddForeignKey(string keyName)
		{
			return AddKey(foreignKeys, keyName);
		}

		public KeyPair AddChildRelation(string keyName)
		{
			return AddKey(childRelations, keyName);
		}
	}

	internal sealed class KeyPair
	{
		private readonly string name;
		private ColumnMetadata keyField;
		private string referencedTable;
		private string referencedField;

		public KeyPair(string name)
		{
			this.name = name;
		}

		public string GetName()
		{
			return name;
		}

		public void SetKeyField(ColumnMetadata value)
		{
			keyField = value;
		}

		public ColumnMetadata GetKeyField()
		{
			return keyField;
		}

		public void SetReferencedTable(string value)
		{
			referencedTable = value;
		}

		public string GetReferencedTable()
		{
			return referencedTable;
		}

		public void SetReferencedField(string value)
		{
			referencedField = value;
		}
	}
}
