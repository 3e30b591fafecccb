using System.Collections.Generic;

namespace Devart.Connectivity
{
	// A table of the schema model as the schema builder fills it.
	internal abstract class EntityBase : EntitySchema
	{
		private readonly ConnectivityContext context;
		private bool hasActiveFlag;
		private bool selectable = true;
		private bool insertable = true;
		private bool updatable = true;
		private bool deletable = true;
		private bool queryable = true;
		private bool selectProc;
		private bool complexType;
		private bool embedded;
		private bool childTable;
		private string parentTableName;
		private string parentPath;

		protected EntityBase(ConnectivityContext context)
		{
			this.context = context;
		}

		// Creates the column objects of this table.
		protected abstract IEnumValueSource CreateSchemaReader();

		public ConnectivityContext GetContext()
		{
			return context;
		}

		public ConnectivityContext Metadata
		{
			get { return context; }
		}

		public string TableName
		{
			get { return Name; }
		}

		public IList<ColumnMetadata> Columns
		{
			get { return GetColumns(); }
		}

		public IList<ColumnMetadata> GetAllColumns()
		{
			return GetColumns();
		}

		public string GetTableName()
		{
			return Name;
		}

		public string GetRecordName()
		{
			return Name;
		}

		/// <summary>
		/// The name and owner are set before the column is added, so it is complete when it is
		/// added.
		/// </summary>
		public ColumnMetadata AddColumn(string columnName)
		{
			IEnumValueSource column = CreateSchemaReader();
			column.SetName(columnName);
			column.SetOwner(this);
			Add(column);
			return column;
		}

		public ColumnMetadata GetOrCreateColumn(string columnName)
		{
			// A new column is added only when GetColumn gives null, so repeated calls reuse the
			// first column.
			return GetColumn(columnName) ?? AddColumn(columnName);
		}

		public ColumnMetadata FindColumn(string columnName)
		{
			return GetColumn(columnName);
		}

		// The entity has the Active flag: QuickBooks deletes it by making it inactive.
		public void SetHasActiveFlag(bool value)
		{
			hasActiveFlag = value;
		}

		public bool HasActiveFlag()
		{
			return hasActiveFlag;
		}

		public void SetSelectable(bool value)
		{
			selectable = value;
		}

		public bool IsSelectable()
		{
			return selectable;
		}

		public void SetInsertable(bool value)
		{
			insertable = value;
		}

		/// <summary>
		/// Each SetXxx and SetXxxSupported pair writes the same flag, so the last call wins.
		/// </summary>
		public void SetInsertSupported(bool value)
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

		public void SetUpdateSupported(bool value)
		{
			updatable = value;
		}

		public bool IsUpdatable()
		{
			return updatable;
		}

		public void SetDeletable(bool value)
		{
			deletable = value;
		}

		public void SetDeleteSupported(bool value)
		{
			deletable = value;
		}

		public bool IsDeletable()
		{
			return deletable;
		}

		public void SetQueryable(bool value)
		{
			queryable = value;
		}

		// The entity is read through a stored procedure as well (Item: getentitynames).
		public void SetSelectProc(bool value)
		{
			selectProc = value;
		}

		public void SetIsComplexType(bool value)
		{
			complexType = value;
		}

		public bool IsComplexType()
		{
			return complexType;
		}

		public void SetEmbedded(bool value)
		{
			embedded = value;
		}

		public bool IsEmbedded()
		{
			return embedded;
		}

		public void SetIsChildTable(bool value)
		{
			childTable = value;
		}

		public bool IsChildTable()
		{
			return childTable;
		}

		public void SetParentTableName(string value)
		{
			parentTableName = value;
		}

		/// <summary>
		/// Returns the name set by SetParentTableName.
		/// </summary>
		public string Prefix
		{
			get { return parentTableName; }
		}

		public void SetParentPath(string value)
		{
			parentPath = value;
		}

		/// <summary>
		/// Returns the path set by SetParentPath.
		/// </summary>
		public string LineType
		{
			get { return parentPath; }
		}
	}
}
