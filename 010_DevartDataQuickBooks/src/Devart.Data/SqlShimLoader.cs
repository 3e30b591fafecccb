/*
 * Supports loading rows into one table. The mode picks insert, update or delete, LoaderResult
 * records each row's outcome, and SqlShimLoaderException gathers the failed rows. SqlShimLoader
 * holds the settings and the column list and leaves Open, SetValue, NextRow and Close to a
 * subclass. Columns come either from the user or from CreateColumns, which reads the table's
 * schema through the open connection and keeps it in _table until TableName changes. Mode and the
 * column list can't change while the loader is open, and disposing an open loader closes it with
 * sendData false.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using Devart.Connectivity;

namespace Devart.Data
{
	public enum LoaderMode
	{
		Insert,
		Update,
		Delete
	}

	// The outcome of one row: the Id it got or had, or why it failed.
	public sealed class LoaderResult
	{
		public string Id { get; set; }

		public bool Success { get; set; }

		public string ErrorText { get; set; }
	}

	[TypeConverter(typeof(LoaderColumnConverter))]
	public sealed class LoaderColumn
	{
		public LoaderColumn(string name)
		{
			Name = name;
		}

		public string Name { get; set; }
	}

	// Lets the designer's code create a column by its name.
	internal sealed class LoaderColumnConverter : TypeConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return destinationType == typeof(InstanceDescriptor) || base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// Only InstanceDescriptor is handled here, built on the single-string constructor with the
		/// column's Name; every other target type goes to the base converter.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(InstanceDescriptor))
				return new InstanceDescriptor(typeof(LoaderColumn).GetConstructor(new[] { typeof(string) }), new object[] { ((LoaderColumn)value).Name });
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	public sealed class LoaderColumnCollection : Collection<LoaderColumn>
	{
		public LoaderColumn Add(string name)
		{
			LoaderColumn column = new LoaderColumn(name);
			Add(column);
			return column;
		}

		/// <summary>
		/// Case-insensitive; returns the first match, or -1 when no column has the name.
		/// </summary>
		public int IndexOf(string name)
		{
			for (int i = 0; i < Count; i++)
				if (string.Equals(this[i].Name, name, StringComparison.OrdinalIgnoreCase))
					return i;
			return -1;
		}
	}

	[Serializable]
	public sealed class SqlShimLoaderException : DbException
	{
		/// <summary>
		/// The message counts the failures and lists their texts. For example, two failures and
		/// eight successes give "2 row(s) failed, 8 succeeded: " followed by both error texts
		/// joined with "; ".
		/// </summary>
		public SqlShimLoaderException(int succeeded, LoaderResult[] errors)
			: base(string.Format("{0} row(s) failed, {1} succeeded: {2}", errors.Length, succeeded, string.Join("; ", errors.Select(e => e.ErrorText))))
		{
			Errors = errors;
		}

		public LoaderResult[] Errors { get; private set; }
	}

	// Loads rows into a table in batches: SetValue for each column of a row, NextRow, and Close to send the rest.
	public abstract class SqlShimLoader : Component
	{
		private readonly LoaderColumnCollection columns = new LoaderColumnCollection();
		private string tableName;
		private DbConnection connection;
		private LoaderMode mode;
		private int batchSize;
		internal EntityBase _table;
		protected bool isOpened;
		protected bool columnMappingAltered;

		protected SqlShimLoader(string tableName, DbConnection connection)
		{
			this.tableName = tableName;
			this.connection = connection;
		}

		public DbConnection Connection
		{
			get { return connection; }
			set { connection = value; }
		}

		public string TableName
		{
			get { return tableName; }
			// Clearing _table makes the next CreateColumns read the schema of the new table.
			set { tableName = value; _table = null; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public LoaderColumnCollection Columns
		{
			get { return columns; }
		}

		[DefaultValue(LoaderMode.Insert)]
		public LoaderMode Mode
		{
			get { return mode; }
			set
			{
				CheckNotOpen("Mode");
				mode = value;
			}
		}

		public int BatchSize
		{
			get { return batchSize; }
			set { batchSize = value; }
		}

		public List<LoaderResult> Results { get; protected set; }

		public abstract void Open();

		public abstract void SetValue(int i, object value);

		/// <summary>
		/// Throws ArgumentException when the name is not in Columns, before the subclass sees the
		/// value.
		/// </summary>
		public void SetValue(string name, object value)
		{
			int index = columns.IndexOf(name);
			if (index < 0)
				throw new ArgumentException(string.Format("Column '{0}' is not in the loader's columns.", name));
			SetValue(index, value);
		}

		public abstract void NextRow();

		public abstract void Close(bool sendData = true);

		// The columns that the mode can write: all insertable ones for Insert, the key and the updatable ones for Update, the key for Delete.
		public void CreateColumns()
		{
			CheckNotOpen("Columns");
			// The schema is fetched only once. Fetching it needs a table name and an open
			// connection that is a SqlShimConnection over a DataConnection; otherwise the casts
			// throw.
			if (_table == null)
			{
				CheckTableName();
				CheckConnection();
				_table = ((DataConnection)((Devart.Data.SqlShim.SqlShimConnection)connection).GetInnerConnection()).QueryShema.GetTable(tableName);
			}
			// Replaces any columns set before. In Update and Delete a key column is kept even when
			// hidden, because IsKey is tested before the hidden check.
			columns.Clear();
			foreach (ColumnMetadata column in _table.GetColumns())
				if (mode == LoaderMode.Insert ? column.IsInsertable() && !column.IsHidden() : column.IsKey() || mode == LoaderMode.Update && column.IsUpdatable() && !column.IsHidden())
					columns.Add(column.GetName());
		}

		/// <summary>
		/// A null table throws. Insert needs no key columns and gets an empty list, while Update
		/// and Delete get every key column of the table.
		/// </summary>
		internal List<ColumnMetadata> GetKeyColumns(EntityBase table, LoaderMode mode)
		{
			if (table == null)
				throw new InvalidOperationException(string.Format("Table '{0}' does not exist.", tableName));
			return mode == LoaderMode.Insert ? new List<ColumnMetadata>() : table.GetColumns().Where(c => c.IsKey()).ToList();
		}

		/// <summary>
		/// Needs _table to be loaded already; throws on the first listed column that the table
		/// doesn't have.
		/// </summary>
		protected void FixupColumns()
		{
			foreach (LoaderColumn column in columns)
				if (_table.GetColumn(column.Name) == null)
					throw new InvalidOperationException(string.Format("Column '{0}' does not exist in table '{1}'.", column.Name, tableName));
		}

		protected void CheckNotOpen(string property)
		{
			if (isOpened)
				throw new InvalidOperationException(string.Format("{0} can't be changed while the loader is open.", property));
		}

		protected void CheckOpen()
		{
			if (!isOpened)
				throw new InvalidOperationException("The loader is not open.");
		}

		protected void CheckTableName()
		{
			if (string.IsNullOrEmpty(tableName))
				throw new InvalidOperationException("TableName is not set.");
		}

		protected void CheckConnection()
		{
			if (connection == null || connection.State != ConnectionState.Open)
				throw new InvalidOperationException("The loader's connection must be open.");
		}

		/// <summary>
		/// Close(false) ends an open loader without asking it to send the rows that are still
		/// pending.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && isOpened)
				Close(false);
			base.Dispose(disposing);
		}
	}
}
