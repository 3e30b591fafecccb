using System.Data;

namespace Devart.Connectivity
{
	/// <summary>
	/// The name, owner, default value and nullability of a column. Columns are nullable unless
	/// SetNullable(false) is called.
	/// </summary>
	internal class ColumnNameInfo
	{
		private string name;
		private EntityBase table;
		private object defaultValue;
		private bool nullable = true;
		protected int nativeType;

		internal void SetName(string value)
		{
			name = value;
		}

		public string GetName()
		{
			return name;
		}

		/// <summary>
		/// Reads the same field as GetName.
		/// </summary>
		public string GetColumnName()
		{
			return name;
		}

		internal void SetOwner(EntityBase value)
		{
			table = value;
		}

		public EntityBase GetTable()
		{
			return table;
		}

		/// <summary>
		/// Needs SetOwner to have been called; otherwise table is null and this throws
		/// NullReferenceException.
		/// </summary>
		public string GetTableName()
		{
			return table.Name;
		}

		public ConnectivityContext Metadata
		{
			// Also needs the owner to be set.
			get { return table.GetContext(); }
		}

		public void SetDefaultValue(object value)
		{
			defaultValue = value;
		}

		public object GetDefaultValue()
		{
			return defaultValue;
		}

		public int GetNativeType()
		{
			return nativeType;
		}

		public void SetNullable(bool value)
		{
			nullable = value;
		}

		public bool IsNullable()
		{
			return nullable;
		}
	}

	internal class ColumnTypeInfo : ColumnNameInfo
	{
		private DbType dbType;
		private int size;
		private int scale;
		private int precision;

		/// <summary>
		/// Writes the field that ColumnNameInfo.GetNativeType and DataType read.
		/// </summary>
		public void SetNativeType(int value)
		{
			nativeType = value;
		}

		public int DataType
		{
			get { return nativeType; }
		}

		public void SetDbType(DbType value)
		{
			dbType = value;
		}

		public DbType GetDbType()
		{
			return dbType;
		}

		public Sql.Expressions.SqlDataType GetSqlType()
		{
			return Sql.SqlTypeMapper.ToSqlType(dbType);
		}

		/// <summary>
		/// Gives the same result as GetSqlType.
		/// </summary>
		public Sql.Expressions.SqlDataType GetDataType()
		{
			return Sql.SqlTypeMapper.ToSqlType(dbType);
		}

		public void SetSize(int value)
		{
			size = value;
		}

		/// <summary>
		/// SetSize and SetLength write one field, so the last call wins.
		/// </summary>
		public void SetLength(int value)
		{
			size = value;
		}

		public int GetSize()
		{
			return size;
		}

		public void SetScale(int value)
		{
			scale = value;
		}

		public void SetPrecision(int value)
		{
			precision = value;
		}
	}

	/// <summary>
	/// A column of the schema model. It is insertable, updatable, filterable, sortable and reloaded
	/// on update unless told otherwise.
	/// </summary>
	internal class ColumnMetadata : ColumnTypeInfo
	{
		private int ordinal;
		private bool key;
		private bool pseudoKey;
		private bool required;
		private bool insertable = true;
		private bool updatable = true;
		private bool filterable = true;
		private bool sortable = true;
		private bool array;
		private bool hidden;
		private bool restricted;
		private bool reloadOnUpdate = true;
		private bool discriminator;
		private string elementTable;

		public void SetOrdinal(int value)
		{
			ordinal = value;
		}

		public int GetOrdinal()
		{
			return ordinal;
		}

		public void SetKey(bool value)
		{
			key = value;
		}

		/// <summary>
		/// SetKey and SetPrimaryKey set one flag, which IsKey and IsPrimaryKey both read.
		/// </summary>
		public void SetPrimaryKey(bool value)
		{
			key = value;
		}

		public bool IsKey()
		{
			return key;
		}

		public bool IsPrimaryKey()
		{
			return key;
		}

		// Id and SyncToken: an empty value is sent as "0".
		public void SetPseudoKey(bool value)
		{
			pseudoKey = value;
		}

		public bool IsPseudoKey()
		{
			return pseudoKey;
		}

		public void SetRequired(bool value)
		{
			required = value;
		}

		public bool IsRequired()
		{
			return required;
		}

		public void SetInsertable(bool value)
		{
			insertable = value;
		}

		public bool IsInsertable()
		{
			return insertable;
		}

		public void SetUpdatable(bool value)
		{
			updatable = value;
		}

		public bool IsUpdatable()
		{
			return updatable;
		}

		/// <summary>
		/// SetReadOnly(false) makes the column both insertable and updatable again.
		/// </summary>
		public void SetReadOnly(bool value)
		{
			insertable = !value;
			updatable = !value;
		}

		public bool IsReadOnly()
		{
			// True only when both flags are off. A column that is only insert-only or only
			// update-only is not read-only.
			return !insertable && !updatable;
		}

		public void SetFilterable(bool value)
		{
			filterable = value;
		}

		public bool IsFilterable()
		{
			return filterable;
		}

		public void SetSortable(bool value)
		{
			sortable = value;
		}

		public bool IsSortable()
		{
			return sortable;
		}

		public void SetArray(bool value)
		{
			array = value;
		}

		public bool IsArray()
		{
			return array;
		}

		public void SetHidden(bool value)
		{
			hidden = value;
		}

		public bool IsHidden()
		{
			return hidden;
		}

		public void SetRestricted(bool value)
		{
			restricted = value;
		}

		public void SetReloadOnUpdate(bool value)
		{
			reloadOnUpdate = value;
		}

		// The line's DetailType column: its value names the line detail that the other columns belong to.
		public void SetDiscriminator(bool value)
		{
			discriminator = value;
		}

		// The entity that describes the elements of an array column.
		public void SetTable(string value)
		{
			elementTable = value;
		}

		/// <summary>
		/// SetTable, SetElementType and RegisterArrayObject all write elementTable, so the last
		/// call wins.
		/// </summary>
		public void SetElementType(string value)
		{
			elementTable = value;
		}

		public void RegisterArrayObject(string value)
		{
			elementTable = value;
		}
	}

	internal class IEnumValueSource : ColumnMetadata
	{
		private bool isEnum;
		private MetaDataEnumValue[] enumValues;

		public void SetIsEnum(bool value)
		{
			isEnum = value;
		}

		public void SetEnumValues(MetaDataEnumValue[] values)
		{
			enumValues = values;
		}
	}

	internal sealed class MetaDataEnumValue
	{
		private string value;
		private string displayValue;

		public void SetValue(string value)
		{
			this.value = value;
		}

		public void SetDisplayValue(string value)
		{
			displayValue = value;
		}
	}
}
