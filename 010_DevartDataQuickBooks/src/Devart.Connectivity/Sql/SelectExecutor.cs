using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Devart.Connectivity.Sql.Expressions;

namespace Devart.Connectivity.Sql
{
	// Builds and sends the service's query for a one-table select, and reads its answer.
	internal abstract class TableSelectCommand
	{
		public abstract DbDataReader Execute(CompiledStatement statement);
	}

	internal abstract class SelectExecutorBase
	{
		protected readonly object connection;

		protected SelectExecutorBase(object connection)
		{
			this.connection = connection;
		}

		// The schema model.
		protected ConnectivityContext GetSchema()
		{
			return ((DataConnection)connection).QueryShema;
		}
	}

	// Runs a SELECT or UNION: what the service can answer goes to it, the rest is evaluated on the rows it returns.
	internal abstract class SelectExecutor<TGateway, TCommand> : SelectExecutorBase, IDisposable where TGateway : class
	{
		private readonly TGateway gateway;
		private readonly SqlInput query;
		private readonly bool whole;

		// whole: a select that the service can answer as a whole is sent as it is.
		protected SelectExecutor(TGateway gateway, SqlSelect select, bool whole, ConnectionBase connection)
			: base(gateway)
		{
			this.gateway = gateway;
			query = select;
			this.whole = whole;
		}

		protected SelectExecutor(TGateway gateway, SqlUnion union, bool whole, ConnectionBase connection)
			: base(gateway)
		{
			this.gateway = gateway;
			query = union;
			this.whole = whole;
		}

		protected TGateway GetGateway()
		{
			return gateway;
		}

		protected virtual SqlSelect RewriteSelect(SqlSelect select)
		{
			return SelectRewriter.RewriteSelect(GetSchema(), select, false);
		}

		protected virtual SqlSelect RewriteSelectWithActive(SqlSelect select)
		{
			return SelectRewriter.RewriteSelect(GetSchema(), select, true);
		}

		protected abstract TableSelectCommand CreateCommandBuilder(SqlSelect select);

		public DbDataReader Execute(CompiledStatement statement, CommandBehavior behavior)
		{
			return GetDataReader(statement ?? new CompiledStatement(), behavior);
		}

		public void Dispose()
		{
		}

		public DbDataReader GetDataReader(CompiledStatement statement, CommandBehavior behavior)
		{
			statement = statement ?? new CompiledStatement();
			SqlSelect select = query as SqlSelect;
			if (whole && select != null && !(select.From is SqlTable && MetadataTables.Contains(((SqlTable)select.From).Name)))
			{
				SqlSelect remote = RewriteSelect(select);
				if (remote != null)
					return CreateCommandBuilder(remote).Execute(statement);
			}
			Dictionary<SqlTable, SqlSelect> owners = new Dictionary<SqlTable, SqlSelect>();
			FindTables(query, owners);
			LocalQuery local = new LocalQuery(table => ReadTable(table, owners[table], statement), parameter => statement.GetParameter(parameter.Name).Value);
			return new RowSetReader(local.Execute(query));
		}

		// Reads a table with the conditions of its select that name only its columns.
		private RowSet ReadTable(SqlTable table, SqlSelect owner, CompiledStatement statement)
		{
			RowSet metadata = MetadataTables.Read(GetSchema(), table.Name);
			if (metadata != null)
				return metadata;
			SqlSelect tableSelect = new SqlSelect { From = new SqlTable(table.Name) { Alias = table.Alias } };
			tableSelect.AddColumn(new SqlColumn("*"));
			if (owner != null)
			{
				List<SqlNode> conditions = new List<SqlNode>();
				SelectRewriter.AddConditions(owner.Where, conditions);
				tableSelect.Where = SelectRewriter.And(conditions.FindAll(c => ReferencesOnly(c, table, owner.From == table)));
			}
			SqlSelect remote = RewriteSelect(tableSelect) ?? RewriteSelectWithActive(tableSelect);
			RowSet rows = new RowSet();
			using (DbDataReader reader = CreateCommandBuilder(remote).Execute(statement))
			{
				for (int i = 0; i < reader.FieldCount; i++)
					rows.AddColumn(reader.GetName(i), reader.GetFieldType(i));
				while (reader.Read())
				{
					object[] values = new object[reader.FieldCount];
					reader.GetValues(values);
					for (int i = 0; i < values.Length; i++)
						if (values[i] is DBNull)
							values[i] = null;
					rows.Rows.Add(values);
				}
			}
			return rows;
		}

		// The tables of each select's FROM, with that select; a table on the outer side of an outer join gets none,
		// since conditions on it must see its missing rows.
		private static void FindTables(SqlNode node, Dictionary<SqlTable, SqlSelect> owners)
		{
			SqlSelect select = node as SqlSelect;
			SqlUnion union = node as SqlUnion;
			if (select != null)
			{
				AddTables(select.From, select, owners);
				FindSubqueries(select.Where, owners);
				foreach (SqlColumn column in select.Columns)
					FindSubqueries(column, owners);
				FindSubqueries(select.Having, owners);
				foreach (OrderItem item in select.OrderBy)
					FindSubqueries(item.Argument, owners);
			}
			else if (union != null)
			{
				FindTables(union.Left, owners);
				FindTables(union.Right, owners);
			}
		}

		private static void AddTables(SqlInput input, SqlSelect owner, Dictionary<SqlTable, SqlSelect> owners)
		{
			SqlJoin join = input as SqlJoin;
			if (input is SqlTable)
				owners[(SqlTable)input] = owner;
			else if (join != null)
			{
				AddTables(join.Left, join.JoinType == SqlJoinType.Right || join.JoinType == SqlJoinType.FullOuter ? null : owner, owners);
				AddTables(join.Right, join.JoinType == SqlJoinType.Left || join.JoinType == SqlJoinType.FullOuter ? null : owner, owners);
				FindSubqueries(join.Condition, owners);
			}
			else if (input != null)
				FindTables(input, owners);
		}

		private static void FindSubqueries(SqlNode node, Dictionary<SqlTable, SqlSelect> owners)
		{
			if (node == null)
				return;
			if (node is SqlInput)
			{
				FindTables(node, owners);
				return;
			}
			foreach (System.Reflection.PropertyInfo property in node.GetType().GetProperties())
			{
				object value = property.GetIndexParameters().Length == 0 ? property.GetValue(node, null) : null;
				if (value is SqlNode)
					FindSubqueries((SqlNode)value, owners);
				else if (value is IEnumerable<SqlNode>)
					foreach (SqlNode item in (IEnumerable<SqlNode>)value)
						FindSubqueries(item, owners);
			}
		}

		// The condition names columns of this table only (qualified by it, or unqualified when it is the only table), and no subquery.
		private static bool ReferencesOnly(SqlNode node, SqlTable table, bool onlyTable)
		{
			if (node == null)
				return true;
			if (node is SqlInput || node is SqlExists)
				return false;
			SqlColumn column = node as SqlColumn;
			if (column != null && !column.IsExpression)
				return column.Qualifier == null ? onlyTable : string.Equals(column.Qualifier, table.Alias ?? table.Name, StringComparison.OrdinalIgnoreCase);
			foreach (System.Reflection.PropertyInfo property in node.GetType().GetProperties())
			{
				object value = property.GetIndexParameters().Length == 0 ? property.GetValue(node, null) : null;
				if (value is SqlNode && !ReferencesOnly((SqlNode)value, table, onlyTable))
					return false;
				if (value is IEnumerable<SqlNode>)
					foreach (SqlNode item in (IEnumerable<SqlNode>)value)
						if (!ReferencesOnly(item, table, onlyTable))
							return false;
			}
			return true;
		}
	}
}
