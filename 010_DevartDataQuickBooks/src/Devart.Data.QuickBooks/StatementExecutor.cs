/*
 * Executes INSERT, UPDATE and DELETE statements against QuickBooks. Run resolves and checks the
 * table and clones the statement. It then turns literal SET values into parameters and, for UPDATE
 * and DELETE, replaces the WHERE with an Id and SyncToken match for each row that FindRows
 * produces. Execute renders one JSON body per row from the built template, sends the bodies in
 * batches, and collects per-row results and returned entities. Run reads the Entities list only
 * after Execute has filled it, to build the RETURNING rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Devart.Connectivity;
using Devart.Connectivity.Sql;
using Devart.Connectivity.Sql.Expressions;
using Newtonsoft.Json.Linq;

namespace Devart.Data.QuickBooks
{
	// Sends the body of a create, update or delete for each row of values in QuickBooks batches.
	internal sealed class StatementExecutor
	{
		/// <summary>
		/// For example, 65 rows go out as batches of 30, 30 and 5: at start 60, Min(30, 65 - 60) is
		/// 5.
		/// </summary>
		private const int MaxBatchItems = 30;
		private readonly ConnectionContext connection;
		private readonly RecurringTransactionTable table;
		private readonly bool throwOnError;
		/// <summary>
		/// The list grows with every Execute call on this instance and is never cleared.
		/// </summary>
		private readonly List<JObject> entities = new List<JObject>();

		public StatementExecutor(ConnectionContext connection, EntityBase table, bool throwOnError)
		{
			this.connection = connection;
			this.table = (RecurringTransactionTable)table;
			this.throwOnError = throwOnError;
		}

		// The entities QuickBooks returned for the rows that succeeded.
		internal List<JObject> Entities
		{
			get { return entities; }
		}

		// For each row: its Id and true, or the error and false; with throwOnError the first error is thrown.
		public IEnumerable<NameFlagPair> Execute(DmlCommand body, ParameterBinding rows, string operation)
		{
			List<JObject> bodies = new List<JObject>();
			foreach (CompiledStatement row in rows.GetRows())
				bodies.Add(JObject.Parse((string)body.BuildText(row)));
			List<NameFlagPair> results = new List<NameFlagPair>();
			// Recurring tables are sent under the "RecurringTransaction" entity, and their answers
			// are unwrapped below by the table's base name.
			string entity = table.IsRecurring() ? "RecurringTransaction" : table.Name;
			for (int start = 0; start < bodies.Count; start += MaxBatchItems)
				foreach (JToken answer in connection.Batch(entity, operation, bodies.GetRange(start, System.Math.Min(MaxBatchItems, bodies.Count - start))))
				{
					// A fault is reported for each item. When it throws, answers already processed
					// stay applied and later batches are not sent.
					JToken fault = answer["Fault"];
					if (fault != null)
					{
						QuickBooksException error = ConnectionContext.CreateException(fault);
						if (throwOnError)
							throw error;
						results.Add(new NameFlagPair(error.Message, false));
						continue;
					}
					JObject value = (JObject)answer[entity];
					if (table.IsRecurring())
						value = (JObject)value[table.GetBaseName()];
					entities.Add(value);
					// Each successful row reports its Id paired with true.
					results.Add(new NameFlagPair((string)value["Id"], true));
				}
			return results;
		}
	
		// Runs an INSERT, UPDATE or DELETE. UPDATE and DELETE first read the Id and SyncToken of the rows their WHERE
		// selects, unless the WHERE gives both; RETURNING columns are read from the entities QuickBooks returns.
		internal static RowSetReader Run(ConnectionContext connection, SqlNode statement, CompiledStatement values)
		{
			// Anything other than DELETE is read through SqlUpdateStatementBase, which is how
			// INSERT statements reach their Table here too.
			SqlTable target = statement.Type == SqlNodeType.Delete ? ((SqlDelete)statement).Table : ((SqlUpdateStatementBase)statement).Table;
			RecurringTransactionTable table = (RecurringTransactionTable)connection.QueryShema.GetTable(target.Name);
			if (table == null)
				throw new QuickBooksException(string.Format("Table '{0}' does not exist.", target.Name));
			// INSERT checks IsInsertable, UPDATE checks IsUpdatable and any other type checks
			// IsDeletable; the message names the type in upper case, as in "does not support
			// DELETE".
			if (statement.Type == SqlNodeType.Insert ? !table.IsInsertable() : statement.Type == SqlNodeType.Update ? !table.IsUpdatable() : !table.IsDeletable())
				throw new QuickBooksException(string.Format("Table '{0}' does not support {1}.", table.Name, statement.Type.ToString().ToUpperInvariant()));
			// The clone takes the rewritten values and WHERE below, leaving the caller's statement
			// tree unchanged.
			statement = (SqlNode)statement.Clone();
			SqlUpdateStatementBase change = statement as SqlUpdateStatementBase;
			if (change != null)
				for (int i = 0; i < change.Columns.Count; i++)
				{
					ColumnMetadata column = table.GetColumn(change.Columns[i].Name);
					if (column == null)
						throw new QuickBooksException(string.Format("Column '{0}' does not exist in table '{1}'.", change.Columns[i].Name, table.Name));
					// A non-parameter value is evaluated once and bound by position: SET Name =
					// 'A' as the third column (i = 2) becomes parameter "__value2" with the
					// column's type, and a null result binds DBNull.
					if (change.Values[i].Type != SqlNodeType.Parameter)
					{
						string name = "__value" + i;
						values.SetParameter(name, column.GetDbType(), SqlCompiler.Evaluate(change.Values[i], values) ?? DBNull.Value);
						change.Values[i] = new SqlParameter(name, column.GetDbType());
					}
				}
			StatementExecutor executor = new StatementExecutor(connection, table, true);
			int affected;
			if (statement.Type == SqlNodeType.Insert)
			{
				// INSERT maps no key columns and has one portion entry with no values, so Execute
				// renders exactly one body.
				ParameterBinding binding = new ParameterBinding(values, new Dictionary<int, string>());
				binding.SetPortion(new Dictionary<object, object[]> { { 0, new object[0] } });
				affected = executor.Execute(StatementBuilder.BuildInsert(table, (SqlInsert)statement, values), binding, "create").Count();
			}
			else
			{
				SqlNode where = statement.Type == SqlNodeType.Delete ? ((SqlDelete)statement).Where : ((SqlUpdate)statement).Where;
				// The user's WHERE is used only to find rows; the body sent for each row matches
				// on that row's Id and SyncToken.
				SqlNode keys = new SqlBinary(BinaryOperation.And, new SqlBinary(BinaryOperation.Equal, new SqlColumn("Id"), new SqlParameter("p_Id", DbType.String)),
					new SqlBinary(BinaryOperation.Equal, new SqlColumn("SyncToken"), new SqlParameter("p_SyncToken", DbType.String)));
				// Both key parameters start null; the binding fills ordinal 0 (p_Id) and ordinal 1
				// (p_SyncToken) from each pair FindRows returns.
				values.SetParameter("p_Id", DbType.String, null);
				values.SetParameter("p_SyncToken", DbType.String, null);
				ParameterBinding binding = new ParameterBinding(values, new Dictionary<int, string> { { 0, "p_Id" }, { 1, "p_SyncToken" } });
				// One body is built per found row; if no rows are found, no batch is sent and the
				// affected count is 0.
				binding.SetPortion(FindRows(connection, table, where, values));
				DmlCommand body;
				string operation = "update";
				if (statement.Type == SqlNodeType.Update)
				{
					((SqlUpdate)statement).Where = keys;
					body = StatementBuilder.BuildUpdate(table, (SqlUpdate)statement, values);
				}
				else
				{
					body = StatementBuilder.BuildDelete(table, new SqlDelete { Table = target, Where = keys }, values);
					// A table with an active flag keeps the "update" operation even for DELETE,
					// sending the body built by BuildDelete.
					if (!table.HasActiveFlag())
						operation = "delete";
				}
				// Because throwOnError is true, every result counted here is a success.
				affected = executor.Execute(body, binding, operation).Count();
			}
			RowSet returned = new RowSet();
			// RETURNING is read only from a statement that is a SqlUpdateStatementBase.
			SqlSelect returning = change == null ? null : change.Returning;
			if (returning != null)
			{
				foreach (SqlColumn column in returning.Columns)
					returned.AddColumn(column.Alias ?? column.Name, typeof(object));
				foreach (JObject entity in executor.Entities)
				{
					PagedQueryReader.SingleRowReader reader = new PagedQueryReader.SingleRowReader(table, entity);
					reader.Read();
					// Values are looked up by the column's name, not its alias, and DBNull becomes
					// null.
					returned.Rows.Add(returning.Columns.Select(c => reader.IsDBNull(reader.GetOrdinal(c.Name)) ? null : reader.GetValue(reader.GetOrdinal(c.Name))).ToArray());
					for (int i = 0; i < returning.Columns.Count; i++)
						returned.Types[i] = reader.GetFieldType(reader.GetOrdinal(returning.Columns[i].Name));
				}
			}
			return new RowSetReader(returned, affected);
		}

		// The Id and SyncToken of each row to change: from the WHERE when it names both, else read from QuickBooks.
		private static Dictionary<object, object[]> FindRows(ConnectionContext connection, RecurringTransactionTable table, SqlNode where, CompiledStatement values)
		{
			Dictionary<object, object[]> rows = new Dictionary<object, object[]>();
			List<SqlNode> conditions = new List<SqlNode>();
			// Collects the WHERE's conditions into a flat list, so each one can be checked on its
			// own.
			SelectRewriter.AddConditions(where, conditions);
			Dictionary<string, object> keys = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
			foreach (SqlBinary condition in conditions.OfType<SqlBinary>())
				if (condition.Operation == BinaryOperation.Equal && condition.Left is SqlColumn && (condition.Right is SqlConstant || condition.Right is SqlParameter))
					keys[((SqlColumn)condition.Left).Name] = SqlCompiler.Evaluate(condition.Right, values);
			// For example, WHERE Id = '5' AND SyncToken = '2' yields {"5": ["5", "2"]} with no
			// query. Any third condition forces the read below.
			if (conditions.Count == 2 && keys.ContainsKey("Id") && keys.ContainsKey("SyncToken"))
			{
				rows.Add(keys["Id"], new object[] { Convert.ToString(keys["Id"]), Convert.ToString(keys["SyncToken"]) });
				return rows;
			}
			SqlSelect select = new SqlSelect { From = new SqlTable(table.Name), Where = where };
			select.AddColumn(new SqlColumn("Id"));
			select.AddColumn(new SqlColumn("SyncToken"));
			if (table.HasActiveFlag())
			{
				// Widens the read to rows whose Active is true or false, appended to the user's
				// WHERE with AND.
				SqlIn active = new SqlIn(new SqlColumn("Active"), new List<SqlNode> { new SqlConstant(true), new SqlConstant(false) }, null);
				select.Where = where == null ? (SqlNode)active : new SqlBinary(BinaryOperation.And, where, active);
			}
			using (System.Data.Common.DbDataReader reader = new ActiveFilterSelectRewriter(connection, select, true).GetDataReader(values, CommandBehavior.Default))
				while (reader.Read())
					rows[reader.GetString(0)] = new object[] { reader.GetString(0), reader.GetString(1) };
			return rows;
		}
	}
}
