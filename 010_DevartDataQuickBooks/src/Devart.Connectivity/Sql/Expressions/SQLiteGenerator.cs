/*
 * Turns a SQL node tree into one line of SQL text by recursive descent, with every writer
 * appending to one shared StringBuilder in clause order. Perform hands the root to Write, which
 * picks the statement form. Queries, joins and subqueries go through WriteQuery, WriteInput and
 * WriteSubquery, and every scalar part ends in WriteExpression, which recurses on child nodes.
 * Names pass through Quote and constants through WriteConstant. A node type with no writer raises
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Devart.Connectivity.Sql.Expressions
{
	// Writes a SQL tree as SQL text (SQLite dialect: "quoted" names, LIMIT/OFFSET) that DefiningQueryParser reads back.
	public static class SQLiteGenerator
	{
		/// <summary>
		/// The only entry point, and it accepts statements and bare expressions alike.
		/// </summary>
		public static string Perform(SqlNode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");
			StringBuilder text = new StringBuilder();
			Write(text, node);
			return text.ToString();
		}

		private static void Write(StringBuilder text, SqlNode node)
		{
			// Statements are handled here, and any other type falls through to WriteExpression, so
			// a lone condition can also be rendered.
			switch (node.Type)
			{
				case SqlNodeType.Select:
				case SqlNodeType.Union:
					WriteQuery(text, (SqlInput)node);
					break;
				case SqlNodeType.Insert:
					WriteInsert(text, (SqlInsert)node);
					break;
				case SqlNodeType.Update:
					WriteUpdate(text, (SqlUpdate)node);
					break;
				case SqlNodeType.Delete:
					SqlDelete delete = (SqlDelete)node;
					text.Append("DELETE FROM ");
					WriteTable(text, delete.Table);
					WriteClause(text, " WHERE ", delete.Where);
					break;
				case SqlNodeType.StoredProcedure:
					SqlStoredProcedure procedure = (SqlStoredProcedure)node;
					// The arguments go through WriteList, so a procedure p called with a parameter
					// a and the constant 1 is written as CALL "p"(:a, 1).
					text.Append("CALL ").Append(Quote(procedure.Name)).Append('(');
					WriteList(text, procedure.Arguments);
					text.Append(')');
					break;
				default:
					WriteExpression(text, node);
					break;
			}
		}

		private static void WriteQuery(StringBuilder text, SqlInput query)
		{
			// Each side of a set operation gets its own parentheses, as in (SELECT ...) UNION ALL
			// (SELECT ...), so nested unions keep the grouping they have in the tree.
			SqlUnion union = query as SqlUnion;
			if (union != null)
			{
				WriteSubquery(text, union.Left);
				switch (union.UnionType)
				{
					case SqlUnionType.Union:
						text.Append(" UNION ");
						break;
					case SqlUnionType.All:
						text.Append(" UNION ALL ");
						break;
					// Minus and its alias Except are the same value, and both are written as
					// EXCEPT.
					case SqlUnionType.Minus:
						text.Append(" EXCEPT ");
						break;
					case SqlUnionType.Intersect:
						text.Append(" INTERSECT ");
						break;
				}
				WriteSubquery(text, union.Right);
				return;
			}

			SqlSelect select = (SqlSelect)query;
			text.Append(select.IsDistinct ? "SELECT DISTINCT " : "SELECT ");
			// An empty column list is written as *, so a select with no columns reads every
			// column.
			if (select.HasColumns)
				for (int i = 0; i < select.Columns.Count; i++)
				{
					if (i > 0)
						text.Append(", ");
					WriteSelectItem(text, select.Columns[i]);
				}
			else
				text.Append('*');
			if (select.From != null)
			{
				text.Append(" FROM ");
				WriteInput(text, select.From);
			}
			WriteClause(text, " WHERE ", select.Where);
			if (select.HasGroupBy)
			{
				text.Append(" GROUP BY ");
				WriteList(text, select.GroupBy);
			}
			WriteClause(text, " HAVING ", select.Having);
			// The first item opens the clause and later items are joined by commas. Ascending
			// items get no keyword and descending ones get DESC.
			for (int i = 0; i < select.OrderBy.Count; i++)
			{
				text.Append(i == 0 ? " ORDER BY " : ", ");
				WriteExpression(text, select.OrderBy[i].Argument);
				if (!select.OrderBy[i].Ascending)
					text.Append(" DESC");
			}
			// LIMIT comes before OFFSET. Either part may be absent, so an offset without a count
			// writes only OFFSET.
			if (select.Limit != null)
			{
				if (select.Limit.Count != null)
				{
					text.Append(" LIMIT ");
					WriteExpression(text, select.Limit.Count);
				}
				if (select.Limit.Offset != null)
				{
					text.Append(" OFFSET ");
					WriteExpression(text, select.Limit.Offset);
				}
			}
		}

		private static void WriteSubquery(StringBuilder text, SqlInput query)
		{
			text.Append('(');
			WriteQuery(text, query);
			text.Append(')');
		}

		private static void WriteSelectItem(StringBuilder text, SqlColumn column)
		{
			// A computed item writes its expression, and a plain column writes its own reference.
			WriteExpression(text, column.IsExpression ? column.Expression : column);
			// A star never gets an alias, because an alias on * is not valid SQL.
			if (column.Alias != null && !column.IsStar)
				text.Append(" AS ").Append(Quote(column.Alias));
		}

		private static void WriteInput(StringBuilder text, SqlInput input)
		{
			switch (input.Type)
			{
				case SqlNodeType.Table:
					WriteTable(text, (SqlTable)input);
					return;
				case SqlNodeType.Join:
					SqlJoin join = (SqlJoin)input;
					WriteInput(text, join.Left);
					switch (join.JoinType)
					{
						case SqlJoinType.Cross:
							text.Append(" CROSS JOIN ");
							break;
						case SqlJoinType.Left:
							text.Append(" LEFT OUTER JOIN ");
							break;
						case SqlJoinType.Right:
							text.Append(" RIGHT OUTER JOIN ");
							break;
						case SqlJoinType.FullOuter:
							text.Append(" FULL OUTER JOIN ");
							break;
						// Inner and its alias Join end up here, along with any join kind not
						// listed above.
						default:
							text.Append(" INNER JOIN ");
							break;
					}
					// A join on the right side is put in parentheses, so A JOIN (B JOIN C ON x) ON
					// y keeps its grouping. Without them, the text would read as a left-to-right
					// chain of joins.
					if (join.Right.Type == SqlNodeType.Join)
					{
						text.Append('(');
						WriteInput(text, join.Right);
						text.Append(')');
					}
					else
						WriteInput(text, join.Right);
					WriteClause(text, " ON ", join.Condition);
					return;
				// Anything else, such as a select or union used as a source, becomes a subquery in
				// parentheses followed by its alias.
				default:
					WriteSubquery(text, input);
					if (input.Alias != null)
						text.Append(" AS ").Append(Quote(input.Alias));
					return;
			}
		}

		private static void WriteTable(StringBuilder text, SqlTable table)
		{
			text.Append(Quote(table.Name));
			if (table.Alias != null)
				text.Append(" AS ").Append(Quote(table.Alias));
		}

		private static void WriteInsert(StringBuilder text, SqlInsert insert)
		{
			// The insert target is written by name only, not through WriteTable, so no table alias
			// is emitted.
			text.Append("INSERT INTO ").Append(Quote(insert.Table.Name));
			// With no columns, the column list is left out and the values match the table's
			// columns by position.
			if (insert.Columns.Count > 0)
			{
				text.Append(" (");
				for (int i = 0; i < insert.Columns.Count; i++)
					text.Append(i == 0 ? "" : ", ").Append(Quote(insert.Columns[i].Name));
				text.Append(')');
			}
			text.Append(" VALUES (");
			WriteList(text, insert.Values);
			text.Append(')');
			WriteReturning(text, insert.Returning);
		}

		private static void WriteUpdate(StringBuilder text, SqlUpdate update)
		{
			text.Append("UPDATE ");
			WriteTable(text, update.Table);
			// Columns[i] is paired with Values[i], so Values must hold at least as many items as
			// Columns.
			for (int i = 0; i < update.Columns.Count; i++)
			{
				text.Append(i == 0 ? " SET " : ", ").Append(Quote(update.Columns[i].Name)).Append(" = ");
				WriteExpression(text, update.Values[i]);
			}
			WriteClause(text, " WHERE ", update.Where);
			WriteReturning(text, update.Returning);
		}

		private static void WriteReturning(StringBuilder text, SqlSelect returning)
		{
			// Only the returning select's column list is used, and its other clauses are ignored.
			if (returning == null || !returning.HasColumns)
				return;
			text.Append(" RETURNING ");
			for (int i = 0; i < returning.Columns.Count; i++)
			{
				if (i > 0)
					text.Append(", ");
				WriteSelectItem(text, returning.Columns[i]);
			}
		}

		private static void WriteClause(StringBuilder text, string keyword, SqlNode node)
		{
			// A null clause writes nothing, not even its keyword.
			if (node == null)
				return;
			text.Append(keyword);
			WriteExpression(text, node);
		}

		private static void WriteList(StringBuilder text, IList<SqlNode> nodes)
		{
			for (int i = 0; i < nodes.Count; i++)
			{
				if (i > 0)
					text.Append(", ");
				WriteExpression(text, nodes[i]);
			}
		}

		// Every compound expression is written in parentheses, so the text keeps the tree's shape.
		private static void WriteExpression(StringBuilder text, SqlNode node)
		{
			switch (node.Type)
			{
				case SqlNodeType.Column:
					SqlColumn column = (SqlColumn)node;
					if (column.IsExpression)
					{
						WriteExpression(text, column.Expression);
						return;
					}
					// Qualifier prefers OwnerAlias over TableName. With neither, the column is
					// written unqualified.
					string qualifier = column.Qualifier;
					if (qualifier != null)
						text.Append(Quote(qualifier)).Append('.');
					text.Append(column.IsStar ? "*" : Quote(column.Name));
					return;
				case SqlNodeType.Parameter:
					string name = ((SqlParameter)node).Name;
					// A name that already starts with :, @ or ? is kept as it is; any other name
					// gets a colon, so "id" becomes :id.
					text.Append(name.StartsWith(":") || name.StartsWith("@") || name.StartsWith("?") ? name : ":" + name);
					return;
				case SqlNodeType.Constant:
					WriteConstant(text, ((SqlConstant)node).Value);
					return;
				case SqlNodeType.Null:
					text.Append("NULL");
					return;
				case SqlNodeType.Binary:
					SqlBinary binary = (SqlBinary)node;
					text.Append('(');
					WriteExpression(text, binary.Left);
					text.Append(' ').Append(GetOperator(binary.Operation)).Append(' ');
					WriteExpression(text, binary.Right);
					text.Append(')');
					return;
				case SqlNodeType.Unary:
					WriteUnary(text, (SqlUnary)node);
					return;
				case SqlNodeType.Like:
					SqlLike like = (SqlLike)node;
					text.Append('(');
					WriteExpression(text, like.Argument);
					text.Append(" LIKE ");
					WriteExpression(text, like.Pattern);
					WriteClause(text, " ESCAPE ", like.Escape);
					text.Append(')');
					return;
				case SqlNodeType.In:
					// A subquery takes precedence over the list. It is written without parentheses
					// of its own, because "IN (" already opens them.
					SqlIn @in = (SqlIn)node;
					text.Append('(');
					WriteExpression(text, @in.Argument);
					text.Append(" IN (");
					if (@in.Select != null)
						WriteQuery(text, @in.Select);
					else
						WriteList(text, @in.Expressions);
					text.Append("))");
					return;
				case SqlNodeType.Between:
					SqlBetween between = (SqlBetween)node;
					text.Append('(');
					WriteExpression(text, between.Argument);
					text.Append(" BETWEEN ");
					WriteExpression(text, between.Lower);
					text.Append(" AND ");
					WriteExpression(text, between.Upper);
					text.Append(')');
					return;
				case SqlNodeType.Case:
					SqlCase @case = (SqlCase)node;
					// CASE ... END closes itself, so no outer parentheses are added. When[i] pairs
					// with Then[i], so Then needs at least as many items as When.
					text.Append("CASE");
					for (int i = 0; i < @case.When.Count; i++)
					{
						text.Append(" WHEN ");
						WriteExpression(text, @case.When[i]);
						text.Append(" THEN ");
						WriteExpression(text, @case.Then[i]);
					}
					WriteClause(text, " ELSE ", @case.Else);
					text.Append(" END");
					return;
				case SqlNodeType.Exists:
					text.Append("EXISTS (");
					WriteQuery(text, ((SqlExists)node).Argument);
					text.Append(')');
					return;
				case SqlNodeType.Aggregate:
					SqlAggregateFunction aggregate = (SqlAggregateFunction)node;
					// The enum name is upper-cased, so Sum becomes SUM.
					text.Append(aggregate.AggregationType.ToString().ToUpperInvariant()).Append('(');
					if (aggregate.IsDistinct)
						text.Append("DISTINCT ");
					if (aggregate.Argument == null)
						text.Append('*');
					else
						WriteExpression(text, aggregate.Argument);
					text.Append(')');
					return;
				case SqlNodeType.Function:
					SqlCoreFunction function = (SqlCoreFunction)node;
					text.Append(function.Name.ToUpperInvariant()).Append('(');
					// A null argument list is written as empty parentheses, such as NOW().
					if (function.Arguments != null)
						WriteList(text, function.Arguments);
					text.Append(')');
					return;
				// A query inside an expression becomes a scalar subquery in parentheses.
				case SqlNodeType.Select:
				case SqlNodeType.Union:
					WriteSubquery(text, (SqlInput)node);
					return;
			}
			// Table, Join, Insert, Update, Delete and StoredProcedure nodes reach this line, since
			// none of them has an expression form.
			throw new NotSupportedException(string.Format("Unsupported expression '{0}'.", node.Type));
		}

		private static void WriteUnary(StringBuilder text, SqlUnary unary)
		{
			// Every unary form is wrapped, giving (x IS NULL), (NOT x) or (-x).
			text.Append('(');
			switch (unary.Operation)
			{
				case UnaryOperation.IsNull:
					WriteExpression(text, unary.Argument);
					text.Append(" IS NULL");
					break;
				case UnaryOperation.IsNotNull:
					WriteExpression(text, unary.Argument);
					text.Append(" IS NOT NULL");
					break;
				case UnaryOperation.Not:
					text.Append("NOT ");
					WriteExpression(text, unary.Argument);
					break;
				case UnaryOperation.Negate:
					text.Append('-');
					WriteExpression(text, unary.Argument);
					break;
			}
			text.Append(')');
		}

		private static string GetOperator(BinaryOperation operation)
		{
			// Alias names such as LessEqual share their values with the main names, so they map to
			// the same symbols.
			switch (operation)
			{
				case BinaryOperation.Equal: return "=";
				case BinaryOperation.NotEqual: return "<>";
				case BinaryOperation.Less: return "<";
				case BinaryOperation.LessOrEqual: return "<=";
				case BinaryOperation.Greater: return ">";
				case BinaryOperation.GreaterOrEqual: return ">=";
				case BinaryOperation.And: return "AND";
				case BinaryOperation.Or: return "OR";
				case BinaryOperation.Add: return "+";
				case BinaryOperation.Subtract: return "-";
				case BinaryOperation.Multiply: return "*";
				case BinaryOperation.Divide: return "/";
				case BinaryOperation.Modulo: return "%";
				// Concat, and any value not listed above, is written as the || concatenation
				// operator.
				default: return "||";
			}
		}

		private static void WriteConstant(StringBuilder text, object value)
		{
			// NULL and DBNull become NULL, and booleans become TRUE or FALSE. Text is quoted with
			// inner quotes doubled, so it's becomes 'it''s'. Dates use a fixed invariant pattern
			// whose F digits drop trailing zeros, TimeSpan uses the "c" format, floats use
			// round-trip R, and other numbers use the invariant culture, so 1.5 always has a
			// point. These checks must come before the IFormattable check, because DateTime, Guid
			// and TimeSpan also implement it and would otherwise lose their quotes and fixed
			// formats.
			if (value == null || value is DBNull)
				text.Append("NULL");
			else if (value is bool)
				text.Append((bool)value ? "TRUE" : "FALSE");
			else if (value is string || value is char || value is Guid)
				text.Append('\'').Append(value.ToString().Replace("'", "''")).Append('\'');
			else if (value is DateTime)
				text.Append('\'').Append(((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture)).Append('\'');
			else if (value is DateTimeOffset)
				text.Append('\'').Append(((DateTimeOffset)value).ToString("yyyy-MM-dd HH:mm:ss.FFFFFFFzzz", CultureInfo.InvariantCulture)).Append('\'');
			else if (value is TimeSpan)
				text.Append('\'').Append(((TimeSpan)value).ToString("c", CultureInfo.InvariantCulture)).Append('\'');
			else if (value is double || value is float)
				text.Append(Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString("R", CultureInfo.InvariantCulture));
			else if (value is IFormattable)
				text.Append(((IFormattable)value).ToString(null, CultureInfo.InvariantCulture));
			else
				throw new NotSupportedException(string.Format("Unsupported constant of type '{0}'.", value.GetType()));
		}

		private static string Quote(string name)
		{
			// Embedded double quotes are doubled, so a"b becomes "a""b".
			return "\"" + name.Replace("\"", "\"\"") + "\"";
		}
	}
}
