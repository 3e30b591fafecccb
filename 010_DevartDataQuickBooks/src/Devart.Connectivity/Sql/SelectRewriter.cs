using System;
using System.Collections.Generic;
using System.Data;
using Devart.Connectivity.Sql.Expressions;

namespace Devart.Connectivity.Sql
{
	// Decides what of a one-table SELECT the service's query language can answer.
	internal static class SelectRewriter
	{
		// partial = false: the select itself when the service can answer all of it, else null.
		// partial = true: SELECT * FROM the table WHERE the conditions that the service can answer.
		public static SqlSelect RewriteSelect(ConnectivityContext schema, SqlSelect select, bool partial)
		{
			SqlTable from = select.From as SqlTable;
			if (from == null)
				return null;
			EntityBase table = schema.GetTable(from.Name);
			if (table == null)
				throw new EvaluateException(string.Format("Table '{0}' does not exist.", from.Name));
			List<SqlNode> conditions = new List<SqlNode>();
			AddConditions(select.Where, conditions);
			List<SqlNode> pushed = conditions.FindAll(c => IsPushable(c, table, from));
			if (partial)
			{
				SqlSelect result = new SqlSelect { From = new SqlTable(from.Name) { Alias = from.Alias }, Where = And(pushed) };
				result.AddColumn(new SqlColumn("*"));
				return ExpandStar(result, table);
			}
			if (pushed.Count != conditions.Count || select.IsDistinct || select.HasGroupBy || select.Having != null)
				return null;
			if (IsCount(select))
				return select.HasOrderBy || select.Limit != null || table.IsChildTable() ? null : (SqlSelect)select.Clone();
			foreach (SqlColumn column in select.Columns)
				if (column.IsExpression || !References(column, from) || !column.IsStar && table.GetColumn(column.Name) == null)
					return null;
			if (select.HasOrderBy && table.IsChildTable())
				return null;
			foreach (OrderItem item in select.OrderBy)
			{
				SqlColumn column = item.Argument as SqlColumn;
				if (column == null || column.IsExpression || !References(column, from) || table.GetColumn(column.Name) == null || !table.GetColumn(column.Name).IsSortable())
					return null;
			}
			if (select.Limit != null && (table.IsChildTable() || !IsNumber(select.Limit.Count) || select.Limit.Offset != null && !IsNumber(select.Limit.Offset)))
				return null;
			return ExpandStar((SqlSelect)select.Clone(), table);
		}

		// The service's query names the columns it returns: * becomes the table's columns.
		private static SqlSelect ExpandStar(SqlSelect select, EntityBase table)
		{
			List<SqlColumn> columns = new List<SqlColumn>();
			foreach (SqlColumn column in select.Columns)
				if (column.IsStar)
					foreach (ColumnMetadata metadata in table.GetColumns())
						columns.Add(new SqlColumn(metadata.GetName()));
				else
					columns.Add(column);
			select.Columns = columns;
			return select;
		}

		internal static void AddConditions(SqlNode node, List<SqlNode> conditions)
		{
			SqlBinary binary = node as SqlBinary;
			if (binary != null && binary.Operation == BinaryOperation.And)
			{
				AddConditions(binary.Left, conditions);
				AddConditions(binary.Right, conditions);
			}
			else if (node != null)
				conditions.Add(node);
		}

		internal static SqlNode And(List<SqlNode> conditions)
		{
			SqlNode result = null;
			foreach (SqlNode condition in conditions)
				result = result == null ? (SqlNode)condition.Clone() : new SqlBinary(BinaryOperation.And, result, (SqlNode)condition.Clone());
			return result;
		}

		private static bool IsCount(SqlSelect select)
		{
			if (select.Columns.Count != 1 || !select.Columns[0].IsExpression)
				return false;
			SqlAggregateFunction count = select.Columns[0].Expression as SqlAggregateFunction;
			return count != null && count.AggregationType == SqlAggregationType.Count && count.Argument == null;
		}

		private static bool IsNumber(SqlNode node)
		{
			SqlConstant constant = node as SqlConstant;
			return constant != null && (constant.Value is int || constant.Value is long);
		}

		// The column is qualified by the table's alias or name, or not at all.
		private static bool References(SqlColumn column, SqlTable from)
		{
			return column.Qualifier == null || string.Equals(column.Qualifier, from.Alias ?? from.Name, StringComparison.OrdinalIgnoreCase);
		}

		// column op value, column LIKE value, column IN (values), where the column can be filtered on and each value is a constant or a parameter.
		private static bool IsPushable(SqlNode node, EntityBase table, SqlTable from)
		{
			switch (node.Type)
			{
				case SqlNodeType.Binary:
					SqlBinary binary = (SqlBinary)node;
					return binary.Operation <= BinaryOperation.GreaterOrEqual && IsFilterColumn(binary.Left, table, from) && IsValue(binary.Right, (SqlColumn)binary.Left, table);
				case SqlNodeType.Like:
					SqlLike like = (SqlLike)node;
					return like.Escape == null && IsFilterColumn(like.Argument, table, from) && IsValue(like.Pattern, (SqlColumn)like.Argument, table);
				case SqlNodeType.In:
					SqlIn @in = (SqlIn)node;
					return @in.Select == null && @in.Expressions.Count > 0 && IsFilterColumn(@in.Argument, table, from)
						&& @in.Expressions.TrueForAll(value => IsValue(value, (SqlColumn)@in.Argument, table));
				default:
					return false;
			}
		}

		// A line item's Id is made by the provider from the parent's and the line's, so the service can't filter on it.
		private static bool IsFilterColumn(SqlNode node, EntityBase table, SqlTable from)
		{
			SqlColumn column = node as SqlColumn;
			if (column == null || column.IsExpression || column.IsStar || !References(column, from))
				return false;
			ColumnMetadata metadata = table.GetColumn(column.Name);
			return metadata != null && metadata.IsFilterable() && !(table.IsChildTable() && metadata.IsPseudoKey());
		}

		private static bool IsValue(SqlNode node, SqlColumn column, EntityBase table)
		{
			if (node.Type == SqlNodeType.Parameter)
				return true;
			SqlConstant constant = node as SqlConstant;
			if (constant == null || constant.Value == null)
				return false;
			switch (table.GetColumn(column.Name).GetDbType())
			{
				case DbType.Boolean:
					return constant.Value is bool;
				case DbType.Decimal:
				case DbType.Int32:
					return !(constant.Value is string || constant.Value is bool);
				default:
					return constant.Value is string;
			}
		}
	}
}
