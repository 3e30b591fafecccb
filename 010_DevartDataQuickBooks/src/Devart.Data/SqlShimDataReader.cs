using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace Devart.Data
{
	// The base of the provider's data readers: the typed getters convert the value, and can take a column name.
	public abstract class SqlShimDataReader : DbDataReader
	{
		public override int Depth
		{
			get { return 0; }
		}

		public abstract override bool HasRows { get; }

		public override object this[int ordinal]
		{
			get { return GetValue(ordinal); }
		}

		public override object this[string name]
		{
			get { return GetValue(GetOrdinal(name)); }
		}

		public override bool NextResult()
		{
			return false;
		}

		public override int GetOrdinal(string name)
		{
			for (int i = 0; i < FieldCount; i++)
				if (string.Equals(GetName(i), name, StringComparison.OrdinalIgnoreCase))
					return i;
			throw new IndexOutOfRangeException(string.Format("Column '{0}' is not in the result.", name));
		}

		public override string GetDataTypeName(int ordinal)
		{
			return GetFieldType(ordinal).Name;
		}

		public override bool IsDBNull(int ordinal)
		{
			return GetValue(ordinal) is DBNull;
		}

		public override int GetValues(object[] values)
		{
			int count = Math.Min(values.Length, FieldCount);
			for (int i = 0; i < count; i++)
				values[i] = GetValue(i);
			return count;
		}

		private object Get(int ordinal, Type type)
		{
			object value = GetValue(ordinal);
			if (value is DBNull)
				throw new InvalidCastException(string.Format("Column '{0}' is null.", GetName(ordinal)));
			return type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		public override bool GetBoolean(int ordinal)
		{
			return (bool)Get(ordinal, typeof(bool));
		}

		public override byte GetByte(int ordinal)
		{
			return (byte)Get(ordinal, typeof(byte));
		}

		public override char GetChar(int ordinal)
		{
			return (char)Get(ordinal, typeof(char));
		}

		public override DateTime GetDateTime(int ordinal)
		{
			return (DateTime)Get(ordinal, typeof(DateTime));
		}

		public override decimal GetDecimal(int ordinal)
		{
			return (decimal)Get(ordinal, typeof(decimal));
		}

		public override double GetDouble(int ordinal)
		{
			return (double)Get(ordinal, typeof(double));
		}

		public override float GetFloat(int ordinal)
		{
			return (float)Get(ordinal, typeof(float));
		}

		public override Guid GetGuid(int ordinal)
		{
			object value = GetValue(ordinal);
			return value is Guid ? (Guid)value : new Guid(Convert.ToString(value, CultureInfo.InvariantCulture));
		}

		public override short GetInt16(int ordinal)
		{
			return (short)Get(ordinal, typeof(short));
		}

		public override int GetInt32(int ordinal)
		{
			return (int)Get(ordinal, typeof(int));
		}

		public override long GetInt64(int ordinal)
		{
			return (long)Get(ordinal, typeof(long));
		}

		public override string GetString(int ordinal)
		{
			return (string)Get(ordinal, typeof(string));
		}

		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
		{
			throw new NotSupportedException();
		}

		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
		{
			string value = GetString(ordinal);
			if (buffer == null)
				return value.Length;
			int count = Math.Max(0, Math.Min(length, value.Length - (int)dataOffset));
			value.CopyTo((int)dataOffset, buffer, bufferOffset, count);
			return count;
		}

		// The table column that a result column comes from, when it is known.
		internal virtual Devart.Connectivity.ColumnMetadata GetColumnMetadata(int ordinal)
		{
			return null;
		}

		public override DataTable GetSchemaTable()
		{
			DataTable table = new DataTable("SchemaTable");
			table.Columns.Add("ColumnName", typeof(string));
			table.Columns.Add("ColumnOrdinal", typeof(int));
			table.Columns.Add("ColumnSize", typeof(int));
			table.Columns.Add("NumericPrecision", typeof(short));
			table.Columns.Add("NumericScale", typeof(short));
			table.Columns.Add("DataType", typeof(Type));
			table.Columns.Add("ProviderType", typeof(int));
			table.Columns.Add("AllowDBNull", typeof(bool));
			table.Columns.Add("IsKey", typeof(bool));
			table.Columns.Add("IsUnique", typeof(bool));
			table.Columns.Add("IsAutoIncrement", typeof(bool));
			table.Columns.Add("IsReadOnly", typeof(bool));
			table.Columns.Add("IsRowVersion", typeof(bool));
			table.Columns.Add("IsLong", typeof(bool));
			table.Columns.Add("BaseTableName", typeof(string));
			table.Columns.Add("BaseColumnName", typeof(string));
			for (int i = 0; i < FieldCount; i++)
			{
				Devart.Connectivity.ColumnMetadata column = GetColumnMetadata(i);
				if (column == null)
					table.Rows.Add(GetName(i), i, -1, null, null, GetFieldType(i), null, true, false, false, false, true, false, false, null, null);
				else
					table.Rows.Add(GetName(i), i, column.GetSize(), null, null, GetFieldType(i), (int)column.GetDbType(), column.IsNullable() && !column.IsKey(), column.IsKey(), column.IsKey(),
						column.IsKey() && !column.IsInsertable(), !column.IsUpdatable() && !column.IsKey(), false, false, column.GetTable().Name, column.GetName());
			}
			return table;
		}

		public override IEnumerator GetEnumerator()
		{
			return new DbEnumerator(this);
		}

		public string GetString(string name)
		{
			return GetString(GetOrdinal(name));
		}

		public int GetInt32(string name)
		{
			return GetInt32(GetOrdinal(name));
		}

		public bool GetBoolean(string name)
		{
			return GetBoolean(GetOrdinal(name));
		}

		public bool IsDBNull(string name)
		{
			return IsDBNull(GetOrdinal(name));
		}
	}
}
