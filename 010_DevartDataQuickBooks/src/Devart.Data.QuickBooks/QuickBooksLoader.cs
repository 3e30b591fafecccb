using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Drawing;
using System.Drawing.Design;

using Devart.Common;
using Devart.Connectivity;
using Devart.Connectivity.Sql;
using Devart.Connectivity.Sql.Expressions;

namespace Devart.Data.QuickBooks
{
	[ToolboxBitmap(typeof(QuickBooksLoader), "Images.QuickBooksLoader.bmp")]
	[Designer("Devart.Data.QuickBooks.Design.QuickBooksLoaderDesigner, Devart.Data.QuickBooks.Design")]
	[DesignerSerializer("Devart.Data.QuickBooks.Design.QuickBooksLoaderSerializer, Devart.Data.QuickBooks.Design", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design")]
	[ToolboxItem(true)]
	[LocalizedDescription("DbLoader_Description")]
	public sealed partial class QuickBooksLoader : SqlShimLoader
	{
		private ConnectionContext _connection;
		/// <summary>
		/// Current row: the caller's columns first, then dependent columns, then, outside insert
		/// mode, the fixed columns (Id, SyncToken, then columns required for update).
		/// </summary>
		private object[] _values;
		private int _currBatchSize;
		private bool _hasActiveFlag;

		private List<FieldDescriptor> _columns;
		private List<ColumnMetadata> _fixedColumns;
		/// <summary>
		/// Rows waiting to be sent. They are keyed by Id in update and delete modes, and by their
		/// position in the batch for inserts.
		/// </summary>
		private Dictionary<object, object[]> _batch;
		/// <summary>
		/// Index in _columns of the primary-key column; -1 means none was found.
		/// </summary>
		private int _keyIndex = -1;
		private List<SqlNode> _keys;
		private ParameterBinding _command;
		private DmlCommand _parameters;
		private StatementExecutor _dispatcher;
		private Dictionary<int, string> parameterMapping;
		private string stmtType;
		private int allColumnsCount;

		#region Constructors

		public QuickBooksLoader() : this(string.Empty)
		{
		}

		public QuickBooksLoader(string tableName) : this(tableName, null)
		{
		}

		public QuickBooksLoader(string tableName, QuickBooksConnection connection) : base(tableName, connection)
		{
			// Rows are sent in groups of 25 unless BatchSize is changed.
			BatchSize = 25;
		}

		#endregion

		#region Properties

		[TypeConverter("Devart.Common.Design.ParentTypeConverter, Devart.Data.Design")]
		[MergableProperty(false)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Category("Behavior")]
		[Editor("Devart.Data.QuickBooks.Design.QuickBooksConnectionEditor, Devart.Data.QuickBooks.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[LocalizedDescription("DbLoader_Connection")]
		public QuickBooksConnection Connection
		{
			get
			{
				return (QuickBooksConnection)base.Connection;
			}
			set
			{
				CheckNotOpen("Connection");
				base.Connection = value;
			}
		}

		[Category("Data")]
		[Editor("Devart.Data.QuickBooks.Design.QuickBooksLoaderTableNameEditor, Devart.Data.QuickBooks.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[LocalizedDescription("DbLoader_TableName")]
		public new string TableName
		{
			get
			{
				return base.TableName;
			}
			set
			{
				CheckNotOpen("TableName");
				base.TableName = value;
			}
		}

		#endregion

		#region Open, NextRow and Close methods

		public override void Open()
		{
			// A second Open on an open loader does nothing.
			if (this.isOpened)
				return;

			CheckTableName();
			CheckConnection();
			global::Licensing.LicenseValidator.Check(2);
			OpenLoader();
		}

		// The rest of Open, after its checks.
		internal void OpenLoader()
		{
			_connection = (ConnectionContext)Connection.GetInnerConnection().GetContext();
			_table = _connection.GetSchema().FindTableSchema(TableName);
			// Decides later whether Delete mode sends a "delete" or an "update" statement type.
			_hasActiveFlag = ((RecurringTransactionTable)_table).HasActiveFlag();
			_currBatchSize = 0;

			GetKeyColumns(_table, Mode);
			if (Columns.Count == 0)
				CreateColumns();
			else
				FixupColumns();

			_columns = new List<FieldDescriptor>(Columns.Count);
			_batch = new Dictionary<object, object[]>();
			parameterMapping = new Dictionary<int, string>();
			_keys = new List<SqlNode>();

			List<ColumnMetadata> nonExistingColumns = null;
			if (Mode != LoaderMode.Insert)
			{
				// Id must stay first. NextRow copies the key into the first fixed slot, and
				// SendBatch matches fetched rows to the batch by the first fixed value.
				_fixedColumns = new List<ColumnMetadata>();
				_fixedColumns.Add(_table.FindColumn("Id"));
				_fixedColumns.Add(_table.FindColumn("SyncToken"));
				nonExistingColumns = _table.GetAllColumns().Where(delegate(ColumnMetadata c)
				{
					return ((FieldDescriptor)c).RequiredForUpdate;
				}).ToList<ColumnMetadata>();
			}

			for (int i = 0; i < Columns.Count; i++)
			{
				_columns.Add((FieldDescriptor)_table.FindColumn(Columns[i].Name));
				if (Mode != LoaderMode.Insert)
				{
					// A required-for-update column the caller already supplies is dropped from the
					// fixed list, so it is not fetched and stored twice.
					if (nonExistingColumns.Contains((ColumnMetadata)_columns[i]))
						nonExistingColumns.Remove((ColumnMetadata)_columns[i]);
					// If several columns are primary keys, the last one wins.
					if (_columns[i].IsPrimaryKey())
						_keyIndex = i;
				}
			}

			// Runs after the caller's columns are placed, so SetValue indices still match Columns.
			// The added columns are never set by the caller and stay null in each row.
			AddDependentColumns();

			if (Mode != LoaderMode.Insert)
			{
				_fixedColumns.AddRange(nonExistingColumns);
				// Example: 3 caller columns plus 1 dependent column, with Id, SyncToken and one
				// required column fixed, gives 4 + 3 = 7 slots per row.
				allColumnsCount = _columns.Count + _fixedColumns.Count;

				if (_keyIndex == -1)
					throw new InvalidOperationException("Id field is required for update and delete operations.");
			}
			else
				allColumnsCount = _columns.Count;

			if (Mode == LoaderMode.Update)
			{
				// An update where every column is a key would have nothing to set.
				if (_columns.All(delegate(FieldDescriptor c)
				{
					return c.IsPrimaryKey();
				}))
					throw new InvalidOperationException(string.Format("There are no columns to update for the '{0}' table - all the specified columns are non-updatable columns.", _table.GetName()));
			}

			// Must follow the allColumnsCount assignment, which sizes the row array.
			InitValues();

			if (Mode == LoaderMode.Update)
			{
				stmtType = "update";
				SqlUpdate updStmt = new SqlUpdate();
				updStmt.Table = new SqlTable(TableName);
				for (int i = 0; i < _columns.Count; i++)
				{
					// Fixed columns go to the WHERE clause, not the SET list.
					if (!_fixedColumns.Contains((ColumnMetadata)_columns[i]))
					{
						updStmt.AddColumn(new SqlColumn() { Name = _columns[i].GetColumnName(), TableName = _columns[i].GetTable().GetName() });

						var param = new SqlParameter(string.Format("p{0}", i), SqlTypeMapper.ToDbType(_columns[i].GetDataType()));
						updStmt.AddValue(param);

						// ParameterBinding uses this index-to-name map to read each parameter from
						// its slot in a row array.
						parameterMapping.Add(i, param.Name);
					}
				}

				// Maps slots from _columns.Count upward to the p_<name> parameters, in the same
				// order as _fixedColumns.
				updStmt.Where = GetWhereClause(_fixedColumns);
				var sqlText = SqlCompiler.Compile(updStmt);

				_parameters = StatementBuilder.BuildUpdate((RecurringTransactionTable)_table, updStmt, sqlText);
				_dispatcher = new StatementExecutor(_connection, _table, false);
				_command = new ParameterBinding(sqlText, parameterMapping);
			}
			else if (Mode == LoaderMode.Insert)
			{
				stmtType = "create";
				SqlInsert insStmt = new SqlInsert();
				insStmt.Table = new SqlTable(TableName);
				for (int i = 0; i < _columns.Count; i++)
				{
					insStmt.AddColumn(new SqlColumn() { Name = _columns[i].GetColumnName(), TableName = _columns[i].GetTable().GetName() });

					var param = new SqlParameter(string.Format("p{0}", i), SqlTypeMapper.ToDbType(_columns[i].GetDataType()));
					insStmt.AddValue(param);

					parameterMapping.Add(i, param.Name);
				}

				var sqlText = SqlCompiler.Compile(insStmt);

				_parameters = StatementBuilder.BuildInsert((RecurringTransactionTable)_table, insStmt, sqlText);
				_dispatcher = new StatementExecutor(_connection, _table, false);
				_command = new ParameterBinding(sqlText, parameterMapping);
			}
			else if (Mode == LoaderMode.Delete)
			{
				// For tables with an active flag, a delete is sent as an "update" statement type.
				stmtType = _hasActiveFlag ? "update" : "delete";
				SqlDelete delStmt = new SqlDelete();
				delStmt.Table = new SqlTable(TableName);
				delStmt.Where = GetWhereClause(_fixedColumns);

				var sqlText = SqlCompiler.Compile(delStmt);

				_parameters = StatementBuilder.BuildDelete((RecurringTransactionTable)_table, delStmt, sqlText);
				_dispatcher = new StatementExecutor(_connection, _table, false);
				_command = new ParameterBinding(sqlText, parameterMapping);
			}
			else
				throw new InvalidOperationException(string.Format("Unsupported Loader Mode '{0}'", Mode));

			Results = new List<LoaderResult>();
			this.isOpened = true;
			this.columnMappingAltered = true;
		}

		public override void SetValue(int i, object value)
		{
			CheckOpen();

			if (i < 0 || i >= Columns.Count)
				throw new IndexOutOfRangeException(string.Format(SR.GetString("DbLoader_ColunmWithIndexDoesNotExist"), i.ToString()));
			// The Id becomes the batch dictionary key and a value in the lookup IN list, so it
			// cannot be null.
			if (i == _keyIndex && value == null)
				throw new InvalidOperationException("Id field cannot be null.");

			_values[i] = value;
		}

		public override void NextRow()
		{
			CheckOpen();

			if (Mode != LoaderMode.Insert)
			{
				// The first fixed slot is Id. It gets the key now, so the WHERE parameter has a
				// value even if the lookup in SendBatch finds no row.
				_values[_columns.Count] = _values[_keyIndex];

				// Dictionary keys must be unique, so a second row for the same Id first flushes
				// the waiting rows. Both changes are then sent in order, in separate batches.
				if (_batch.ContainsKey(_values[_keyIndex]))
					SendBatch();

				_batch.Add(_values[_keyIndex], _values);
				// The Id must be a string here; any other type fails this cast.
				_keys.Add(new SqlConstant((string)_values[_keyIndex], SqlDataType.NVarChar));
			}
			else
				_batch.Add(_currBatchSize, _values);

			_currBatchSize++;
			if (_currBatchSize >= BatchSize)
				SendBatch();

			// A fresh array for the next row, because the batch keeps a reference to the one just
			// added.
			InitValues();
		}

		public override void Close(bool sendData = true)
		{
			if (!this.isOpened)
				return;

			// Cleared first, so the loader counts as closed even if sending or the error check
			// below throws.
			this.isOpened = false;
			if (sendData)
			{
				if (_batch.Count > 0)
				{
					SendBatch();
				}

				LoaderResult[] errorResults = Results.Where(delegate(LoaderResult q)
				{
					return !q.Success;
				}).ToArray<LoaderResult>();
				// Throws only after all rows were sent, with the count of rows that succeeded and
				// each failed result.
				if (errorResults.Length != 0)
					throw new SqlShimLoaderException(Results.Count - errorResults.Length, errorResults);
			}
			else
				_batch.Clear();
		}

		#endregion

		#region Open helper methods

		/// <summary>
		/// Builds "col1 = p_col1 AND col2 = p_col2 ..." over keyCols and maps slot _columns.Count +
		/// i to each parameter. Returns null for an empty list. Must run after _columns is final,
		/// or the slot numbers will not match the row arrays.
		/// </summary>
		private SqlBinary GetWhereClause(List<ColumnMetadata> keyCols)
		{
			SqlBinary result = null;

			for (int i = 0; i < keyCols.Count; i++)
			{
				SqlBinary tmp = new SqlBinary(BinaryOperation.Equal);
				tmp.Left = new SqlColumn() { Name = ((ColumnNameInfo)keyCols[i]).GetName(), TableName = keyCols[i].GetTable().GetName() };
				tmp.Right = new SqlParameter(string.Format("p_{0}", ((ColumnNameInfo)keyCols[i]).GetName()), SqlTypeMapper.ToDbType(((ColumnTypeInfo)keyCols[i]).GetSqlType()));

				parameterMapping.Add(_columns.Count + i, ((SqlParameter)tmp.Right).Name);
				if (result == null)
					result = tmp;
				else
					result = new SqlBinary(BinaryOperation.And) { Left = result, Right = tmp };
			}

			return result;
		}

		/// <summary>
		/// On certain tables, when the caller supplies part of a group of columns, the rest of the
		/// group is added. Added columns go after the caller's columns and cannot be set through
		/// SetValue.
		/// </summary>
		private void AddDependentColumns()
		{
			if (Mode == LoaderMode.Insert)
			{
				if (_table.GetName() == "Employee")
				{
					if (_columns.Find(delegate(FieldDescriptor q)
					{
						return q.GetColumnName() == "PrimaryAddr_CountrySubDivisionCode";
					}) != null)
					{
						if (_columns.Find(delegate(FieldDescriptor q)
						{
							return q.GetColumnName() == "PrimaryAddr_City";
						}) == null)
							_columns.Add((FieldDescriptor)_table.FindColumn("PrimaryAddr_City"));
						if (_columns.Find(delegate(FieldDescriptor q)
						{
							return q.GetColumnName() == "PrimaryAddr_PostalCode";
						}) == null)
							_columns.Add((FieldDescriptor)_table.FindColumn("PrimaryAddr_PostalCode"));
					}
				}
				if (_table.GetName() == "Item")
				{
					if (_columns.Find(delegate(FieldDescriptor q)
					{
						return q.GetColumnName() == "SubItem" || q.GetColumnName() == "ParentRefId";
					}) != null)
					{
						if (_columns.Find(delegate(FieldDescriptor q)
						{
							return q.GetColumnName() == "SubItem";
						}) == null)
							_columns.Add((FieldDescriptor)_table.FindColumn("SubItem"));
						if (_columns.Find(delegate(FieldDescriptor q)
						{
							return q.GetColumnName() == "ParentRefId";
						}) == null)
							_columns.Add((FieldDescriptor)_table.FindColumn("ParentRefId"));
					}
				}
				if (_table.GetName() == "TimeActivity")
				{
					if (_columns.Find(delegate(FieldDescriptor q)
					{
						return q.GetColumnName() == "NameOf";
					}) != null)
					{
						if (_columns.Find(delegate(FieldDescriptor q)
						{
							return q.GetColumnName() == "EmployeeRefId";
						}) == null)
							_columns.Add((FieldDescriptor)_table.FindColumn("EmployeeRefId"));
						if (_columns.Find(delegate(FieldDescriptor q)
						{
							return q.GetColumnName() == "VendorRefId";
						}) == null)
							_columns.Add((FieldDescriptor)_table.FindColumn("VendorRefId"));
					}
				}
			}
			else
			{
				if (_table.GetName() == "Employee")
				{
					if (_columns.Find(delegate(FieldDescriptor q)
					{
						return q.GetColumnName().StartsWith("PrimaryAddr", StringComparison.InvariantCultureIgnoreCase);
					}) != null)
					{
						// Any PrimaryAddr column on an Employee update pulls in every column whose
						// parent field is PrimaryAddr.
						foreach (ColumnMetadata item in _table.GetAllColumns().Where(delegate(ColumnMetadata c)
						{
							return ((FieldDescriptor)c).ParentFieldName == "PrimaryAddr";
						}))
						{
							var mitem = item;
							if (_columns.Find(delegate(FieldDescriptor q)
							{
								return q.GetColumnName() == mitem.GetName();
							}) == null)
								_columns.Add((FieldDescriptor)mitem);
						}
					}
				}
				// On Bill updates and deletes, VendorRefId is always included.
				if (_table.GetName() == "Bill")
				{
					if (_columns.Find(delegate(FieldDescriptor q)
					{
						return q.GetColumnName() == "VendorRefId";
					}) == null)
						_columns.Add((FieldDescriptor)_table.FindColumn("VendorRefId"));
				}
				if (_table.GetName() == "Item")
				{
					if (_columns.Find(delegate(FieldDescriptor q)
					{
						return q.GetColumnName() == "SubItem" || q.GetColumnName() == "ParentRefId";
					}) != null)
					{
						if (_columns.Find(delegate(FieldDescriptor q)
						{
							return q.GetColumnName() == "SubItem";
						}) == null)
							_columns.Add((FieldDescriptor)_table.FindColumn("SubItem"));
						if (_columns.Find(delegate(FieldDescriptor q)
						{
							return q.GetColumnName() == "ParentRefId";
						}) == null)
							_columns.Add((FieldDescriptor)_table.FindColumn("ParentRefId"));
					}
				}
				if (_table.GetName() == "TimeActivity")
				{
					if (_columns.Find(delegate(FieldDescriptor q)
					{
						return q.GetColumnName() == "NameOf" || q.GetColumnName() == "EmployeeRefId" || q.GetColumnName() == "VendorRefId";
					}) != null)
					{
						if (_columns.Find(delegate(FieldDescriptor q)
						{
							return q.GetColumnName() == "EmployeeRefId";
						}) == null)
							_columns.Add((FieldDescriptor)_table.FindColumn("EmployeeRefId"));
						if (_columns.Find(delegate(FieldDescriptor q)
						{
							return q.GetColumnName() == "VendorRefId";
						}) == null)
							_columns.Add((FieldDescriptor)_table.FindColumn("VendorRefId"));
					}
				}
			}
		}

		/// <summary>
		/// Called at open and after each row. Fixed slots start from the column default, which the
		/// schema builder sets to "0" for Id and SyncToken.
		/// </summary>
		private void InitValues()
		{
			//
			// key columns are added to the end if needed
			//
			_values = new object[allColumnsCount];
			if (Mode != LoaderMode.Insert)
			{
				for (int i = 0; i < _fixedColumns.Count; i++)
					_values[_columns.Count + i] = ((ColumnNameInfo)_fixedColumns[i]).GetDefaultValue();
			}
		}

		/// <summary>
		/// In update and delete modes, one SELECT with Id IN (batch keys) fetches the current fixed
		/// values into each row's fixed slots. Rows the lookup does not return keep their defaults.
		/// The whole batch is then sent, and one LoaderResult is recorded per returned item.
		/// </summary>
		private void SendBatch()
		{

			//
			// get Id and SyncTokens for objects
			//
			if (Mode != LoaderMode.Insert)
			{
				SqlSelect stmt = new SqlSelect();
				stmt.From = new SqlTable(TableName);

				for (int i = 0; i < _fixedColumns.Count; i++)
				{
					var sqlColumn = new SqlColumn() { Name = ((ColumnNameInfo)_fixedColumns[i]).GetName(), Alias = string.Format("p_{0}", ((ColumnNameInfo)_fixedColumns[i]).GetName()), TableName = _fixedColumns[i].GetTable().GetName() };
					stmt.AddColumn(sqlColumn);
				}
				SqlColumn keyCol = new SqlColumn() { Name = _columns[_keyIndex].GetColumnName(), TableName = _columns[_keyIndex].GetTable().GetName() };
				stmt.Where = new SqlIn(keyCol, _keys, null);

				object[] tmp = new object[_fixedColumns.Count];
				using (ActiveFilterSelectRewriter reader = new ActiveFilterSelectRewriter((IQuickBooksGateway)_connection, stmt, false))
				{
					using (var dr = reader.Execute(null, System.Data.CommandBehavior.Default))
					{
						while (dr.Read())
						{
							((System.Data.IDataRecord)dr).GetValues(tmp);
							if (_batch.ContainsKey(tmp[0])) //Id is used as index
							{
								object[] vals = _batch[tmp[0]];
								// Overwrites the fixed slots, SyncToken included, with the values
								// just read.
								Array.Copy(tmp, 0, vals, _columns.Count, tmp.Length);
							}
						}
					}
				}
			}
			//END get Id and SyncTokens for objects

			_command.SetPortion(_batch);
			foreach (var r in _dispatcher.Execute(_parameters, _command, stmtType))
			{
				LoaderResult res = new LoaderResult();
				if (r.Enabled)
				{
					// On success the label carries the record Id; on failure it carries the error
					// text.
					res.Id = r.Label;
					res.Success = true;
				}
				else
				{
					res.ErrorText = r.Label;
					res.Success = false;
				}
				Results.Add(res);
			}
			// Reset so the next row starts a new batch.
			_batch.Clear();
			_keys.Clear();
			_currBatchSize = 0;
		}

		#endregion
	}
}
