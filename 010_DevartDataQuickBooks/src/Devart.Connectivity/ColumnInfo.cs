using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Devart.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Devart.Connectivity
{
	// A column of a result that a procedure makes.
	internal sealed class ColumnInfo
	{
		public ColumnInfo()
		{
		}

		public ColumnInfo(ColumnMetadata column)
		{
			Name = column.GetName();
			TableName = column.GetTable().Name;
			DbType = column.GetDbType();
			AllowNull = column.IsNullable();
			IsReadOnly = column.IsReadOnly();
			Length = column.GetSize();
			IsKey = column.IsKey();
		}

		public string Name { get; set; }

		public string TableName { get; set; }

		public DbType DbType { get; set; }

		public bool AllowNull { get; set; }

		public bool IsReadOnly { get; set; }

		public int Length { get; set; }

		public bool IsKey { get; set; }

		public Type GetFieldType()
		{
			return Sql.SqlTypeMapper.ToClrType(DbType);
		}
	}

	internal sealed class ColumnInfoCollection : List<ColumnInfo>
	{
		private readonly Dictionary<string, int> ordinals = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

		// Makes the columns findable by name.
		public void Compile()
		{
			ordinals.Clear();
			for (int i = 0; i < Count; i++)
				ordinals[this[i].Name] = i;
		}

		public int IndexOf(string name)
		{
			int ordinal;
			return ordinals.TryGetValue(name, out ordinal) ? ordinal : -1;
		}
	}

	// A reader of rows made by the provider, over the columns of a ColumnInfoCollection.
	internal abstract class ColumnInfoReader : SqlShimDataReader
	{
		private ColumnInfoCollection columns;
		private readonly int recordsAffected;
		private bool closed;

		protected ColumnInfoReader(ColumnInfoCollection columns, int recordsAffected)
		{
			this.columns = columns ?? new ColumnInfoCollection();
			this.recordsAffected = recordsAffected;
		}

		protected void Compile(ColumnInfoCollection value)
		{
			value.Compile();
			columns = value;
		}

		protected abstract object GetRawValue(int ordinal);

		public override object GetValue(int ordinal)
		{
			object value = GetRawValue(ordinal);
			if (value == null || value is DBNull)
				return DBNull.Value;
			JToken token = value as JToken;
			if (token != null)
			{
				if (token.Type == JTokenType.Null)
					return DBNull.Value;
				value = token is JValue ? ((JValue)token).Value : token.ToString(Formatting.None);
			}
			Type type = GetFieldType(ordinal);
			return type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		public override int FieldCount
		{
			get { return columns.Count; }
		}

		public override string GetName(int ordinal)
		{
			return columns[ordinal].Name;
		}

		public override Type GetFieldType(int ordinal)
		{
			return columns[ordinal].GetFieldType();
		}

		public override bool IsClosed
		{
			get { return closed; }
		}

		public override int RecordsAffected
		{
			get { return recordsAffected; }
		}

		public override void Close()
		{
			closed = true;
		}
	}

	internal sealed class EmptyResultReader : ColumnInfoReader
	{
		public EmptyResultReader(int recordsAffected, ColumnInfoCollection columns = null)
			: base(columns, recordsAffected)
		{
		}

		public override bool Read()
		{
			return false;
		}

		public override bool HasRows
		{
			get { return false; }
		}

		protected override object GetRawValue(int ordinal)
		{
			throw new InvalidOperationException("No current row.");
		}
	}

	// One column whose rows are the items of an array.
	internal sealed class ArrayResultReader<T> : ColumnInfoReader
	{
		private readonly T[] items;
		private int position = -1;

		public ArrayResultReader(ColumnInfoCollection columns, int recordsAffected, T[] items)
			: base(columns, recordsAffected)
		{
			this.items = items;
		}

		public override bool Read()
		{
			return ++position < items.Length;
		}

		public override bool HasRows
		{
			get { return items.Length > 0; }
		}

		protected override object GetRawValue(int ordinal)
		{
			return items[position];
		}
	}

	// Rows of named values: Add starts a row, Set gives it a value.
	internal sealed class StructureCollection : List<Dictionary<string, object>>
	{
		public void Add()
		{
			Add(new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase));
		}

		public void Set(string name, object value)
		{
			this[Count - 1][name] = value;
		}
	}

	internal sealed class StructureResultReader : ColumnInfoReader
	{
		private readonly StructureCollection rows;
		private int position = -1;

		public StructureResultReader(StructureCollection rows, ColumnInfoCollection columns, object owner)
			: base(columns, -1)
		{
			this.rows = rows;
		}

		public override bool Read()
		{
			return ++position < rows.Count;
		}

		public override bool HasRows
		{
			get { return rows.Count > 0; }
		}

		protected override object GetRawValue(int ordinal)
		{
			object value;
			rows[position].TryGetValue(GetName(ordinal), out value);
			return value;
		}
	}

	// Rows that a function loads from the service as JSON; each row is made from the loaded data by CreateRow.
	internal abstract class FunctionReader : ColumnInfoReader
	{
		protected int RowIndex;
		protected int RecordCount;
		protected bool Eof;
		protected JArray temporaryRows;
		protected JObject RawRow;

		protected FunctionReader(ColumnInfoCollection columns, int recordsAffected, object owner)
			: base(columns, recordsAffected)
		{
		}

		protected abstract bool LoadRows();

		protected abstract JObject CreateRow();

		protected abstract JToken GetCellValue(int ordinal);

		public override bool Read()
		{
			if (Eof || ++RowIndex >= RecordCount)
			{
				Eof = true;
				return false;
			}
			RawRow = CreateRow();
			return true;
		}

		public override bool HasRows
		{
			get { return RecordCount > 0; }
		}

		protected override object GetRawValue(int ordinal)
		{
			return GetCellValue(ordinal);
		}
	}
}
