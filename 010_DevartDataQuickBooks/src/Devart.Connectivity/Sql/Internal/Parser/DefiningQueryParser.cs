/*
 * Parses the text of one SQL statement into a tree of Sql* nodes. The statement may be a SELECT
 * with UNION, ORDER BY and LIMIT/OFFSET, an INSERT ... VALUES, an UPDATE, a DELETE, or a CALL/EXEC
 * procedure call. Parse first runs the nested Tokenizer over the whole text, producing a token
 * list that ends in an End token. Recursive methods then walk that list through one shared index:
 * statement methods call the query and FROM methods, which call the expression chain ParseOr,
 * ParseAnd, ParseNot, ParsePredicate, ParseAdditive, ParseMultiplicative, ParseUnary and
 * ParsePrimary, one level per precedence. Accept* methods consume a token only when it matches,
 * Expect* methods throw with a 1-based position, and Fail records that position so the
 * backtracking in ParseTableSource can report whichever attempt got further.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using Devart.Connectivity.Sql.Expressions;

namespace Devart.Connectivity.Sql.Internal.Parser
{
	// Turns the text of one SQL statement into the SQL tree (see SqlNode.cs).
	// A small tokenizer plus a recursive descent parser; syntax errors throw SyntaxErrorException.
	public sealed class DefiningQueryParser
	{
		/// <summary>
		/// IsName rejects these words, so an alias without AS is only taken from a non-reserved
		/// word, which lets FROM, WHERE, JOIN and the like end a select item or table name. Among
		/// them, only LEFT and RIGHT may also act as function names. The set ignores case.
		/// </summary>
		private static readonly HashSet<string> reservedWords = new HashSet<string>(new string[] {
			"ALL", "AND", "AS", "ASC", "BETWEEN", "BY", "CASE", "CROSS", "DELETE", "DESC", "DISTINCT", "ELSE", "END", "ESCAPE",
			"EXISTS", "FALSE", "FROM", "FULL", "GROUP", "HAVING", "IN", "INNER", "INSERT", "INTO", "IS", "JOIN", "LEFT", "LIKE",
			"LIMIT", "NOT", "NULL", "OFFSET", "ON", "OR", "ORDER", "OUTER", "RETURNING", "RIGHT", "SELECT", "SET", "THEN", "TRUE",
			"UNION", "UPDATE", "VALUES", "WHEN", "WHERE"
		}, StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Parse resets these three fields, so calls on one instance share them and one Parse must
		/// finish before the next begins.
		/// </summary>
		private List<Token> tokens;
		private int index;
		private int errorPosition;

		public DefiningQueryParser()
		{
		}

		public SqlNode Parse(string sql)
		{
			if (sql == null)
				throw new ArgumentNullException("sql");

			// A new Tokenizer is built for each statement, so '?' markers are numbered from ?1
			// again every time.
			tokens = new Tokenizer(sql).Run();
			index = 0;
			errorPosition = 0;

			SqlNode statement = ParseStatement();
			// One trailing semicolon is optional; anything else left over, a second statement
			// included, fails the End check below.
			AcceptSymbol(";");
			if (Current.Kind != TokenKind.End)
				throw Error("end of statement");
			return statement;
		}

		#region Statements

		/// <summary>
		/// The statement kind is chosen by the first token alone; a leading "(" means a
		/// parenthesized query.
		/// </summary>
		private SqlNode ParseStatement()
		{
			Token token = Current;
			if (IsKeyword(token, "SELECT") || IsSymbol(token, "("))
				return ParseQuery();
			if (IsKeyword(token, "INSERT"))
				return ParseInsert();
			if (IsKeyword(token, "UPDATE"))
				return ParseUpdate();
			if (IsKeyword(token, "DELETE"))
				return ParseDelete();
			if (IsKeyword(token, "CALL") || IsKeyword(token, "EXEC") || IsKeyword(token, "EXECUTE"))
				return ParseProcedureCall();
			throw Error("SELECT, INSERT, UPDATE, DELETE, CALL or EXEC");
		}

		private SqlInsert ParseInsert()
		{
			ExpectKeyword("INSERT");
			ExpectKeyword("INTO");
			SqlInsert insert = new SqlInsert();
			// Only the last part of a dotted table name is kept, and the column list may hold
			// qualified column references.
			insert.Table = new SqlTable(ParseTableName("table name"));

			if (AcceptSymbol("("))
			{
				do
					insert.AddColumn(ParseColumnReference());
				while (AcceptSymbol(","));
				ExpectSymbol(")");
			}

			Token valuesToken = Current;
			ExpectKeyword("VALUES");
			ExpectSymbol("(");
			ParseExpressionList(insert.Values);
			ExpectSymbol(")");
			// The count check runs only when a column list was given. Example: "INSERT INTO t (a,
			// b) VALUES (1)" has 2 columns and 1 value and fails with the position of the VALUES
			// keyword. Only one row of values is read.
			if (insert.Columns.Count > 0 && insert.Columns.Count != insert.Values.Count)
				throw Fail(string.Format("The INSERT statement lists {0} column(s) but {1} value(s) near '{2}' at position {3}.",
					insert.Columns.Count, insert.Values.Count, valuesToken.Text, valuesToken.Position + 1), valuesToken.Position);

			insert.Returning = ParseReturning();
			return insert;
		}

		private SqlUpdate ParseUpdate()
		{
			ExpectKeyword("UPDATE");
			SqlUpdate update = new SqlUpdate();
			update.Table = new SqlTable(ParseTableName("table name"));
			// An alias without AS is allowed, as in "UPDATE t x SET ...": SET is reserved, so it
			// is never taken as the alias.
			update.Table.Alias = ParseAlias(false);

			ExpectKeyword("SET");
			// Each pass adds a column and then its value, so the two lists grow together.
			do
			{
				update.AddColumn(ParseColumnReference());
				ExpectSymbol("=");
				update.AddValue(ParseExpression());
			}
			while (AcceptSymbol(","));

			if (AcceptKeyword("WHERE"))
				update.Where = ParseExpression();
			update.Returning = ParseReturning();
			return update;
		}

		private SqlDelete ParseDelete()
		{
			ExpectKeyword("DELETE");
			// FROM is required, and no RETURNING is read, so a RETURNING after DELETE fails the
			// End check in Parse.
			ExpectKeyword("FROM");
			SqlDelete delete = new SqlDelete();
			delete.Table = new SqlTable(ParseTableName("table name"));
			delete.Table.Alias = ParseAlias(false);

			if (AcceptKeyword("WHERE"))
				delete.Where = ParseExpression();
			return delete;
		}

		/// <summary>
		/// Returns null when there is no RETURNING; items are read like select-list items, so *,
		/// t.* and aliases work.
		/// </summary>
		private SqlSelect ParseReturning()
		{
			if (!AcceptKeyword("RETURNING"))
				return null;

			SqlSelect returning = new SqlSelect();
			do
				returning.AddColumn(ParseSelectItem());
			while (AcceptSymbol(","));
			return returning;
		}

		// CALL name(arguments), CALL name, EXEC name argument, ... (EXEC name(arguments) is accepted too).
		private SqlStoredProcedure ParseProcedureCall()
		{
			// The keyword was already matched by ParseStatement, so it is skipped here; CALL is
			// remembered because only EXEC and EXECUTE read arguments without parentheses,
			// stopping at the end of the text or a ";". "name()" gives an empty argument list.
			bool isCall = IsKeyword(Current, "CALL");
			index++;
			SqlStoredProcedure procedure = new SqlStoredProcedure();
			procedure.Name = ParseTableName("procedure name");

			if (AcceptSymbol("("))
			{
				if (!AcceptSymbol(")"))
				{
					ParseExpressionList(procedure.Arguments);
					ExpectSymbol(")");
				}
			}
			else if (!isCall && Current.Kind != TokenKind.End && !IsSymbol(Current, ";"))
				ParseExpressionList(procedure.Arguments);
			return procedure;
		}

		#endregion

		#region Queries

		// select [UNION [ALL] select ...] [ORDER BY ...] [LIMIT ...]
		private SqlInput ParseQuery()
		{
			// The chain is built left-deep: "A UNION B UNION ALL C" becomes Union(All) of Union(A,
			// B) and C. A DISTINCT after UNION is skipped and gives a plain Union.
			SqlInput result = ParseQueryTerm();
			while (AcceptKeyword("UNION"))
			{
				SqlUnionType unionType = SqlUnionType.Union;
				if (AcceptKeyword("ALL"))
					unionType = SqlUnionType.All;
				else
					AcceptKeyword("DISTINCT");

				SqlUnion union = new SqlUnion();
				union.UnionType = unionType;
				union.Left = result;
				union.Right = ParseQueryTerm();
				result = union;
			}

			// ORDER BY and LIMIT are read after the whole UNION chain, so they apply to its
			// combined result.
			List<OrderItem> orderBy = ParseOrderBy();
			SqlLimit limit = ParseLimit();
			if (orderBy.Count == 0 && limit == null)
				return result;

			// The clauses go onto the select itself when it has none yet; otherwise the input is
			// wrapped. Example: "SELECT a FROM t UNION SELECT b FROM u ORDER BY 1" becomes SELECT
			// * FROM (union) ORDER BY 1. In "(SELECT a FROM t LIMIT 5) LIMIT 2" the inner select
			// keeps LIMIT 5 and the wrapper gets LIMIT 2.
			SqlSelect select = result as SqlSelect;
			if (select == null || select.HasOrderBy || select.Limit != null)
				select = WrapInSelect(result);
			select.OrderBy = orderBy;
			select.Limit = limit;
			return select;
		}

		private SqlInput ParseQueryTerm()
		{
			// A parenthesized term goes back through ParseQuery, so it may carry its own UNION,
			// ORDER BY and LIMIT.
			if (AcceptSymbol("("))
			{
				SqlInput query = ParseQuery();
				ExpectSymbol(")");
				return query;
			}
			return ParseSelectCore();
		}

		// SELECT ... [FROM ...] [WHERE ...] [GROUP BY ...] [HAVING ...]
		private SqlSelect ParseSelectCore()
		{
			// Clauses are accepted only in this order. FROM is optional, so "SELECT 1" parses. ALL
			// after SELECT is skipped.
			ExpectKeyword("SELECT");
			SqlSelect select = new SqlSelect();
			if (AcceptKeyword("DISTINCT"))
				select.IsDistinct = true;
			else
				AcceptKeyword("ALL");

			do
				select.AddColumn(ParseSelectItem());
			while (AcceptSymbol(","));

			if (AcceptKeyword("FROM"))
				select.From = ParseFrom();
			if (AcceptKeyword("WHERE"))
				select.Where = ParseExpression();
			if (AcceptKeyword("GROUP"))
			{
				ExpectKeyword("BY");
				ParseExpressionList(select.GroupBy);
			}
			if (AcceptKeyword("HAVING"))
				select.Having = ParseExpression();
			return select;
		}

		private SqlColumn ParseSelectItem()
		{
			if (AcceptSymbol("*"))
				return new SqlColumn("*");

			string qualifier = TryParseQualifiedStar();
			if (qualifier != null)
			{
				SqlColumn star = new SqlColumn("*");
				star.TableName = qualifier;
				return star;
			}

			// With allowString true, a string literal may follow AS, as in "SELECT a AS 'x'".
			SqlNode expression = ParseExpression();
			string alias = ParseAlias(true);
			SqlColumn column = expression as SqlColumn;
			// A plain column reference carries the alias itself. Anything else, such as a
			// function, arithmetic, a constant or a column marked as an expression, is wrapped in
			// a new SqlColumn that holds the expression.
			if (column != null && !column.IsExpression)
			{
				column.Alias = alias;
				return column;
			}

			column = new SqlColumn();
			column.Expression = expression;
			column.Alias = alias;
			return column;
		}

		// qualifier.* (or schema.qualifier.*); returns the qualifier, or null with nothing consumed.
		private string TryParseQualifiedStar()
		{
			// Looks ahead without consuming. For "s.t.*" the loop passes s, finds t followed by
			// ".*", moves index past the "*" and returns "t", dropping the schema part. For "t.a"
			// the loop ends and returns null with index unchanged, so ParseExpression reads it
			// instead.
			int i = index;
			while (IsName(TokenAt(i)) && IsSymbol(TokenAt(i + 1), "."))
			{
				if (IsSymbol(TokenAt(i + 2), "*"))
				{
					index = i + 3;
					return TokenAt(i).Value;
				}
				i += 2;
			}
			return null;
		}

		private List<OrderItem> ParseOrderBy()
		{
			List<OrderItem> items = new List<OrderItem>();
			if (!AcceptKeyword("ORDER"))
				return items;

			ExpectKeyword("BY");
			do
			{
				// Each item defaults to ascending unless DESC follows it.
				SqlNode argument = ParseExpression();
				bool ascending = true;
				if (AcceptKeyword("DESC"))
					ascending = false;
				else
					AcceptKeyword("ASC");
				items.Add(new OrderItem(argument, ascending));
			}
			while (AcceptSymbol(","));
			return items;
		}

		// LIMIT n [OFFSET m], LIMIT m, n, OFFSET m [LIMIT n]
		private SqlLimit ParseLimit()
		{
			// Example: "LIMIT 10, 20" first reads 10 as the count; the comma moves it to Offset,
			// and 20 becomes Count. "OFFSET 5" alone leaves Count null.
			SqlLimit limit = null;
			if (AcceptKeyword("LIMIT"))
			{
				limit = new SqlLimit();
				limit.Count = ParseLimitCount();
				if (AcceptSymbol(","))
				{
					limit.Offset = limit.Count;
					limit.Count = ParseLimitValue();
				}
				else if (AcceptKeyword("OFFSET"))
					limit.Offset = ParseLimitValue();
			}
			else if (AcceptKeyword("OFFSET"))
			{
				limit = new SqlLimit();
				limit.Offset = ParseLimitValue();
				if (AcceptKeyword("LIMIT"))
					limit.Count = ParseLimitCount();
			}
			return limit;
		}

		// LIMIT -1 (what EF Core's generator writes for an offset alone) means no limit.
		private SqlNode ParseLimitCount()
		{
			// A minus must be followed by exactly 1, and then the count is null. "LIMIT -2" or
			// "LIMIT -@p" fail with the same message as a non-integer.
			if (!AcceptSymbol("-"))
				return ParseLimitValue();
			SqlConstant count = ParseLimitValue() as SqlConstant;
			if (count == null || Convert.ToInt64(count.Value) != 1)
				throw Error("an integer or a parameter");
			return null;
		}

		private SqlNode ParseLimitValue()
		{
			// Only parameters and integer literals are accepted. "LIMIT 1.5" yields a Decimal
			// constant, which is rejected; index has not moved, so the error points at the number.
			// Integers past Int64 parse as Decimal and are rejected the same way.
			Token token = Current;
			if (token.Kind == TokenKind.Parameter)
			{
				index++;
				return CreateParameter(token);
			}
			if (token.Kind == TokenKind.Number)
			{
				SqlConstant constant = CreateNumber(token, false);
				if (constant.ValueType == SqlDataType.Int32 || constant.ValueType == SqlDataType.Int64)
				{
					index++;
					return constant;
				}
			}
			throw Error("an integer or a parameter");
		}

		private static SqlSelect WrapInSelect(SqlInput input)
		{
			// Gives SELECT * FROM input, so ORDER BY, LIMIT, IN and EXISTS always get a SqlSelect.
			SqlSelect select = new SqlSelect();
			select.AddColumn(new SqlColumn("*"));
			select.From = input;
			return select;
		}

		private static SqlSelect AsSelect(SqlInput query)
		{
			// IN and EXISTS store a SqlSelect, so a UNION result is wrapped first.
			return query as SqlSelect ?? WrapInSelect(query);
		}

		private bool IsQueryStart()
		{
			// Skips any run of "(" without consuming, so "((SELECT" counts as the start of a
			// query.
			int i = index;
			while (IsSymbol(TokenAt(i), "("))
				i++;
			return IsKeyword(TokenAt(i), "SELECT");
		}

		#endregion

		#region FROM

		// Table sources joined left-deep; a comma is a cross join.
		private SqlInput ParseFrom()
		{
			// Joins are built left-deep: "a, b JOIN c ON x" becomes Join(Inner, Join(Cross, a, b),
			// c) with condition x.
			SqlInput left = ParseTableSource();
			while (true)
			{
				SqlJoinType joinType;
				if (AcceptSymbol(","))
					joinType = SqlJoinType.Cross;
				else if (!TryParseJoinType(out joinType))
					return left;

				SqlJoin join = new SqlJoin();
				join.JoinType = joinType;
				join.Left = left;
				join.Right = ParseTableSource();
				// Only non-cross joins read ON; a comma or CROSS JOIN takes no condition.
				if (joinType != SqlJoinType.Cross)
				{
					ExpectKeyword("ON");
					join.Condition = ParseExpression();
				}
				left = join;
			}
		}

		private bool TryParseJoinType(out SqlJoinType joinType)
		{
			// A bare JOIN is inner. OUTER is optional and allowed only after LEFT, RIGHT or FULL,
			// so "INNER OUTER JOIN" fails when JOIN is expected.
			joinType = SqlJoinType.Inner;
			if (AcceptKeyword("JOIN"))
				return true;

			if (AcceptKeyword("INNER"))
				joinType = SqlJoinType.Inner;
			else if (AcceptKeyword("CROSS"))
				joinType = SqlJoinType.Cross;
			else if (AcceptKeyword("LEFT"))
				joinType = SqlJoinType.Left;
			else if (AcceptKeyword("RIGHT"))
				joinType = SqlJoinType.Right;
			else if (AcceptKeyword("FULL"))
				joinType = SqlJoinType.FullOuter;
			else
				return false;

			if (joinType == SqlJoinType.Left || joinType == SqlJoinType.Right || joinType == SqlJoinType.FullOuter)
				AcceptKeyword("OUTER");
			ExpectKeyword("JOIN");
			return true;
		}

		// table [[AS] alias], (query) [[AS] alias], or a parenthesized join tree.
		private SqlInput ParseTableSource()
		{
			// "(SELECT" is a derived table, and "(" followed by anything other than "(" is a
			// parenthesized join tree.
			if (IsSymbol(Current, "("))
			{
				if (IsKeyword(Peek(1), "SELECT"))
					return ParseDerivedTable();
				if (!IsSymbol(Peek(1), "("))
					return ParseJoinGroup();

				// "((" starts either a query or a join tree: try the query first.
				int start = index;
				// Both attempts start from the same index, and each failure records its position
				// through Fail. If both fail, the query error is rethrown only when it got
				// strictly further; on a tie the join error wins. Example: "((a JOIN b ON a.x =
				// b.x))" fails as a query at "a" and then parses as a join group.
				try
				{
					return ParseDerivedTable();
				}
				catch (SyntaxErrorException queryError)
				{
					int queryErrorPosition = errorPosition;
					index = start;
					try
					{
						return ParseJoinGroup();
					}
					catch (SyntaxErrorException)
					{
						if (queryErrorPosition <= errorPosition)
							throw;
						errorPosition = queryErrorPosition;
						throw queryError;
					}
				}
			}

			// Plain table: ParseTableName keeps only the last part of the name.
			SqlTable table = new SqlTable(ParseTableName("table name"));
			table.Alias = ParseAlias(false);
			return table;
		}

		private SqlInput ParseDerivedTable()
		{
			ExpectSymbol("(");
			SqlInput query = ParseQuery();
			ExpectSymbol(")");
			// The alias is optional and is stored on the query node itself.
			query.Alias = ParseAlias(false);
			return query;
		}

		/// <summary>
		/// No alias is read after a parenthesized join tree.
		/// </summary>
		private SqlInput ParseJoinGroup()
		{
			ExpectSymbol("(");
			SqlInput input = ParseFrom();
			ExpectSymbol(")");
			return input;
		}

		#endregion

		#region Expressions

		private SqlNode ParseExpression()
		{
			// OR has the lowest precedence, so a full expression starts there.
			return ParseOr();
		}

		private void ParseExpressionList(List<SqlNode> list)
		{
			do
				list.Add(ParseExpression());
			while (AcceptSymbol(","));
		}

		private SqlNode ParseOr()
		{
			// AND binds tighter: "a OR b AND c" becomes Or(a, And(b, c)).
			SqlNode left = ParseAnd();
			while (AcceptKeyword("OR"))
				left = new SqlBinary(BinaryOperation.Or, left, ParseAnd());
			return left;
		}

		private SqlNode ParseAnd()
		{
			SqlNode left = ParseNot();
			while (AcceptKeyword("AND"))
				left = new SqlBinary(BinaryOperation.And, left, ParseNot());
			return left;
		}

		private SqlNode ParseNot()
		{
			// NOT recurses, so "NOT NOT x" nests. It binds looser than comparisons: "NOT a = b"
			// becomes Not(a = b).
			if (AcceptKeyword("NOT"))
				return new SqlUnary(UnaryOperation.Not, ParseNot());
			return ParsePredicate();
		}

		// Comparisons, [NOT] LIKE, [NOT] IN, [NOT] BETWEEN, IS [NOT] NULL.
		private SqlNode ParsePredicate()
		{
			// The loop lets predicates stack left to right: "x = 1 IS NULL" becomes
			// IsNull(Equal(x, 1)).
			SqlNode left = ParseAdditive();
			while (true)
			{
				BinaryOperation operation;
				if (TryParseComparison(out operation))
				{
					left = new SqlBinary(operation, left, ParseAdditive());
					continue;
				}

				if (AcceptKeyword("IS"))
				{
					bool isNot = AcceptKeyword("NOT");
					ExpectKeyword("NULL");
					left = new SqlUnary(isNot ? UnaryOperation.IsNotNull : UnaryOperation.IsNull, left);
					continue;
				}

				// NOT is consumed here only when LIKE, IN or BETWEEN follows; any other NOT is
				// left in place when the loop returns.
				bool negated = IsKeyword(Current, "NOT")
					&& (IsKeyword(Peek(1), "LIKE") || IsKeyword(Peek(1), "IN") || IsKeyword(Peek(1), "BETWEEN"));
				if (negated)
					index++;

				SqlNode predicate;
				if (AcceptKeyword("LIKE"))
					predicate = ParseLike(left);
				else if (AcceptKeyword("IN"))
					predicate = ParseIn(left);
				else if (AcceptKeyword("BETWEEN"))
					predicate = ParseBetween(left);
				else
					return left;

				// A negated form is a Not node around the predicate, for example Not(SqlLike).
				left = negated ? new SqlUnary(UnaryOperation.Not, predicate) : predicate;
			}
		}

		private bool TryParseComparison(out BinaryOperation operation)
		{
			operation = BinaryOperation.Equal;
			Token token = Current;
			if (token.Kind != TokenKind.Symbol)
				return false;

			switch (token.Value)
			{
				case "=":
					operation = BinaryOperation.Equal;
					break;
				case "<>":
				case "!=":
					operation = BinaryOperation.NotEqual;
					break;
				case "<":
					operation = BinaryOperation.Less;
					break;
				case "<=":
					operation = BinaryOperation.LessOrEqual;
					break;
				case ">":
					operation = BinaryOperation.Greater;
					break;
				case ">=":
					operation = BinaryOperation.GreaterOrEqual;
					break;
				default:
					return false;
			}
			// The token is consumed only after it matched a comparison operator.
			index++;
			return true;
		}

		private SqlLike ParseLike(SqlNode argument)
		{
			SqlLike like = new SqlLike();
			like.Argument = argument;
			// Pattern and escape are read at the additive level, so a following AND or OR belongs
			// to the enclosing expression.
			like.Pattern = ParseAdditive();
			if (AcceptKeyword("ESCAPE"))
				like.Escape = ParseAdditive();
			return like;
		}

		private SqlIn ParseIn(SqlNode argument)
		{
			SqlIn result = new SqlIn();
			result.Argument = argument;
			ExpectSymbol("(");
			// A subquery is detected even behind extra parentheses; otherwise the contents are
			// read as a list of values.
			if (IsQueryStart())
				result.Select = AsSelect(ParseQuery());
			else
			{
				result.Expressions = new List<SqlNode>();
				ParseExpressionList(result.Expressions);
			}
			ExpectSymbol(")");
			return result;
		}

		private SqlBetween ParseBetween(SqlNode argument)
		{
			SqlBetween between = new SqlBetween();
			between.Argument = argument;
			// Bounds are read at the additive level, so ParseAnd does not take the AND between
			// them: "x BETWEEN 1 AND 2 AND y" becomes And(Between(x, 1, 2), y).
			between.Lower = ParseAdditive();
			ExpectKeyword("AND");
			between.Upper = ParseAdditive();
			return between;
		}

		// + - ||
		private SqlNode ParseAdditive()
		{
			// Left-associative: "a - b + c" becomes Add(Subtract(a, b), c). "||" shares this level
			// with + and -.
			SqlNode left = ParseMultiplicative();
			while (true)
			{
				BinaryOperation operation;
				if (AcceptSymbol("+"))
					operation = BinaryOperation.Add;
				else if (AcceptSymbol("-"))
					operation = BinaryOperation.Subtract;
				else if (AcceptSymbol("||"))
					operation = BinaryOperation.Concat;
				else
					return left;
				left = new SqlBinary(operation, left, ParseMultiplicative());
			}
		}

		// * / %
		private SqlNode ParseMultiplicative()
		{
			// Binds tighter than the additive level: "a + b * c" becomes Add(a, Multiply(b, c)).
			SqlNode left = ParseUnary();
			while (true)
			{
				BinaryOperation operation;
				if (AcceptSymbol("*"))
					operation = BinaryOperation.Multiply;
				else if (AcceptSymbol("/"))
					operation = BinaryOperation.Divide;
				else if (AcceptSymbol("%"))
					operation = BinaryOperation.Modulo;
				else
					return left;
				left = new SqlBinary(operation, left, ParseUnary());
			}
		}

		private SqlNode ParseUnary()
		{
			// A minus directly before a number is folded into the constant, so "-2147483648" is an
			// Int32 and not the negation of an Int64. This only happens at the start of an
			// operand, because in "a-5" ParseAdditive takes the minus as subtraction. A unary plus
			// leaves no node.
			if (AcceptSymbol("-"))
			{
				if (Current.Kind == TokenKind.Number)
					return CreateNumber(Next(), true);
				return new SqlUnary(UnaryOperation.Negate, ParseUnary());
			}
			if (AcceptSymbol("+"))
				return ParseUnary();
			return ParsePrimary();
		}

		private SqlNode ParsePrimary()
		{
			Token token = Current;
			switch (token.Kind)
			{
				case TokenKind.Number:
					index++;
					return CreateNumber(token, false);
				case TokenKind.String:
					index++;
					return new SqlConstant(token.Value, SqlDataType.String);
				case TokenKind.Parameter:
					index++;
					return CreateParameter(token);
				case TokenKind.QuotedName:
					return ParseColumnReference();
				case TokenKind.Word:
					return ParseWord();
				case TokenKind.Symbol:
					// A "(" that starts a query is read as a scalar subquery by ParseQueryTerm,
					// which consumes the parentheses itself. Otherwise the parentheses only group
					// and leave no node.
					if (token.Value == "(")
					{
						if (IsQueryStart())
							return ParseQueryTerm(); // (SELECT ...) as a value
						index++;
						SqlNode expression = ParseExpression();
						ExpectSymbol(")");
						return expression;
					}
					break;
			}
			throw Error("expression");
		}

		// A keyword literal, CASE, EXISTS, a function call or a column reference.
		private SqlNode ParseWord()
		{
			// The word is upper-cased for the switch and the reserved-word check; the token is not
			// consumed yet.
			string word = Current.Value.ToUpperInvariant();
			switch (word)
			{
				case "NULL":
					index++;
					return new SqlNull();
				case "TRUE":
					index++;
					return new SqlConstant(true, SqlDataType.Boolean);
				case "FALSE":
					index++;
					return new SqlConstant(false, SqlDataType.Boolean);
				case "CASE":
					return ParseCase();
				case "EXISTS":
					return ParseExists();
			}

			bool isReserved = reservedWords.Contains(word);
			// A name followed by "(" is a function unless it is reserved, except for LEFT( and
			// RIGHT(. Any other reserved word here fails, as in "SELECT FROM t".
			if (IsSymbol(Peek(1), "(") && (!isReserved || word == "LEFT" || word == "RIGHT"))
				return ParseFunction();
			if (isReserved)
				throw Error("expression");

			// CURRENT_DATE, CURRENT_TIME and CURRENT_TIMESTAMP without parentheses become
			// zero-argument functions, unless a "." follows, in which case they are read as column
			// qualifiers.
			if ((word == "CURRENT_DATE" || word == "CURRENT_TIME" || word == "CURRENT_TIMESTAMP") && !IsSymbol(Peek(1), "."))
			{
				index++;
				SqlCoreFunction function = new SqlCoreFunction(word);
				function.Arguments = new List<SqlNode>();
				return function;
			}
			return ParseColumnReference();
		}

		// name or qualifier.name (a longer chain keeps its last two parts).
		private SqlColumn ParseColumnReference()
		{
			// The first part must be a non-reserved name, but parts after a dot may be reserved
			// words, so "t.order" is accepted.
			string qualifier = null;
			string name = ParseName("column name");
			while (AcceptSymbol("."))
			{
				qualifier = name;
				name = ParseNamePart("column name");
			}

			SqlColumn column = new SqlColumn(name);
			column.TableName = qualifier;
			return column;
		}

		private SqlNode ParseFunction()
		{
			// Function names are stored upper-cased: "count(x)" gives COUNT.
			string name = Next().Value.ToUpperInvariant();
			ExpectSymbol("(");
			// CAST is read separately because of its "AS type" syntax.
			if (name == "CAST")
				return ParseCast();

			SqlAggregationType aggregationType;
			if (TryGetAggregationType(name, out aggregationType))
			{
				SqlAggregateFunction aggregate = new SqlAggregateFunction();
				aggregate.AggregationType = aggregationType;
				if (AcceptKeyword("DISTINCT"))
					aggregate.IsDistinct = true;
				else
					AcceptKeyword("ALL");

				// COUNT(*) leaves Argument unset; COUNT(DISTINCT *) goes to ParseExpression and
				// fails at the "*".
				if (aggregationType == SqlAggregationType.Count && !aggregate.IsDistinct && IsSymbol(Current, "*"))
					index++;
				else
					aggregate.Argument = ParseExpression();
				ExpectSymbol(")");
				return aggregate;
			}

			// Any other name becomes a SqlCoreFunction, with an empty argument list for "name()".
			SqlCoreFunction function = new SqlCoreFunction(name);
			function.Arguments = new List<SqlNode>();
			if (!AcceptSymbol(")"))
			{
				ParseExpressionList(function.Arguments);
				ExpectSymbol(")");
			}
			return function;
		}

		/// <summary>
		/// Expects upper-case names, as ParseFunction supplies; the out value on false is only a
		/// filler.
		/// </summary>
		private static bool TryGetAggregationType(string name, out SqlAggregationType aggregationType)
		{
			switch (name)
			{
				case "COUNT":
					aggregationType = SqlAggregationType.Count;
					return true;
				case "SUM":
					aggregationType = SqlAggregationType.Sum;
					return true;
				case "AVG":
					aggregationType = SqlAggregationType.Avg;
					return true;
				case "MIN":
					aggregationType = SqlAggregationType.Min;
					return true;
				case "MAX":
					aggregationType = SqlAggregationType.Max;
					return true;
				default:
					aggregationType = SqlAggregationType.Count;
					return false;
			}
		}

		// CAST(expression AS type-name[(n[, m])]), the opening parenthesis already read.
		private SqlNode ParseCast()
		{
			SqlNode argument = ParseExpression();
			ExpectKeyword("AS");
			if (Current.Kind != TokenKind.Word)
				throw Error("type name");

			// Consecutive words are joined with single spaces: "double precision" gives "DOUBLE
			// PRECISION".
			StringBuilder typeName = new StringBuilder(Next().Value.ToUpperInvariant());
			while (Current.Kind == TokenKind.Word)
				typeName.Append(' ').Append(Next().Value.ToUpperInvariant());

			// Sizes are checked but not kept: "CAST(x AS varchar(20))" gives the arguments [x,
			// 'VARCHAR']; "varchar(max)" is accepted as well.
			if (AcceptSymbol("("))
			{
				ParseTypeSize();
				if (AcceptSymbol(","))
					ParseTypeSize();
				ExpectSymbol(")");
			}
			ExpectSymbol(")");

			SqlCoreFunction cast = new SqlCoreFunction("CAST");
			cast.Arguments = new List<SqlNode>();
			cast.Arguments.Add(argument);
			cast.Arguments.Add(new SqlConstant(typeName.ToString(), SqlDataType.String));
			return cast;
		}

		private void ParseTypeSize()
		{
			if (Current.Kind != TokenKind.Number && !IsKeyword(Current, "MAX"))
				throw Error("type size");
			index++;
		}

		// CASE [operand] WHEN ... THEN ... [ELSE ...] END
		private SqlCase ParseCase()
		{
			ExpectKeyword("CASE");
			SqlCase result = new SqlCase();
			// There is an operand only if CASE is not directly followed by WHEN or END.
			SqlNode operand = IsKeyword(Current, "WHEN") || IsKeyword(Current, "END") ? null : ParseExpression();
			ExpectKeyword("WHEN");
			do
			{
				SqlNode condition = ParseExpression();
				if (operand != null)
					condition = new SqlBinary(BinaryOperation.Equal, result.When.Count == 0 ? operand : (SqlNode)operand.Clone(), condition);
				ExpectKeyword("THEN");
				// When and Then are appended in the same pass, so entries at the same index belong
				// together.
				result.When.Add(condition);
				result.Then.Add(ParseExpression());
			}
			while (AcceptKeyword("WHEN"));

			if (AcceptKeyword("ELSE"))
				result.Else = ParseExpression();
			ExpectKeyword("END");
			return result;
		}

		private SqlExists ParseExists()
		{
			ExpectKeyword("EXISTS");
			ExpectSymbol("(");
			// EXISTS requires a query after "("; IsQueryStart also allows extra parentheses.
			if (!IsQueryStart())
				throw Error("SELECT");
			SqlExists exists = new SqlExists();
			exists.Argument = AsSelect(ParseQuery());
			ExpectSymbol(")");
			return exists;
		}

		private static SqlParameter CreateParameter(Token token)
		{
			SqlParameter parameter = new SqlParameter();
			// The name is kept as tokenized: "@id", ":id", or "?1" for the first "?".
			parameter.Name = token.Value;
			return parameter;
		}

		// Int32 if it fits, then Int64, then Decimal; a number with an exponent is a Double.
		private SqlConstant CreateNumber(Token token, bool negative)
		{
			// The sign is added before parsing so the smallest negative values fit. Examples:
			// "2147483648" gives Int64, "9223372036854775808" gives Decimal, "1.5" gives Decimal
			// and "1e3" gives Double 1000. "1e400" is infinite and falls through to the error.
			string text = negative ? "-" + token.Value : token.Value;
			if (text.IndexOf('e') >= 0 || text.IndexOf('E') >= 0)
			{
				double real;
				if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out real) && !double.IsInfinity(real))
					return new SqlConstant(real, SqlDataType.Double);
			}
			else
			{
				if (text.IndexOf('.') < 0)
				{
					int int32;
					if (int.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out int32))
						return new SqlConstant(int32, SqlDataType.Int32);
					long int64;
					if (long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out int64))
						return new SqlConstant(int64, SqlDataType.Int64);
				}
				decimal number;
				if (decimal.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number))
					return new SqlConstant(number, SqlDataType.Decimal);
			}
			throw Fail(string.Format("Number '{0}' is out of range at position {1}.", text, token.Position + 1), token.Position);
		}

		#endregion

		#region Names

		private string ParseTableName(string what)
		{
			// Schema prefixes are dropped: "dbo.Orders" gives "Orders". The first part must be
			// non-reserved; later parts may be any word.
			string name = ParseName(what);
			while (AcceptSymbol("."))
				name = ParseNamePart(what);
			return name;
		}

		// A quoted name or a plain name that is not a reserved word.
		private string ParseName(string what)
		{
			// The "what" text names the expectation in the message, for example "Expected table
			// name near ...".
			if (!IsName(Current))
				throw Error(what);
			return Next().Value;
		}

		// A part after a dot: any plain or quoted name, reserved words included.
		private string ParseNamePart(string what)
		{
			if (Current.Kind != TokenKind.Word && Current.Kind != TokenKind.QuotedName)
				throw Error(what);
			return Next().Value;
		}

		// [AS] alias; a select-list alias may also be a string after AS.
		private string ParseAlias(bool allowString)
		{
			// After AS an alias is required; without AS it is optional, and a reserved word ends
			// the item instead.
			if (AcceptKeyword("AS"))
			{
				if (allowString && Current.Kind == TokenKind.String)
					return Next().Value;
				return ParseName("alias");
			}
			if (IsName(Current))
				return Next().Value;
			return null;
		}

		private static bool IsName(Token token)
		{
			// && binds tighter than ||, so a quoted name always counts as a name, even when its
			// text is a reserved word.
			return token.Kind == TokenKind.QuotedName || token.Kind == TokenKind.Word && !reservedWords.Contains(token.Value);
		}

		#endregion

		#region Token access

		private Token Current
		{
			// Index never moves past the End token, so this read stays inside the list.
			get { return tokens[index]; }
		}

		private Token TokenAt(int position)
		{
			// Positions past the end are clamped to the End token, so lookahead never goes out of
			// range.
			return tokens[Math.Min(position, tokens.Count - 1)];
		}

		private Token Peek(int offset)
		{
			return TokenAt(index + offset);
		}

		private Token Next()
		{
			Token token = tokens[index];
			// Next stays on the End token instead of moving past it.
			if (token.Kind != TokenKind.End)
				index++;
			return token;
		}

		private static bool IsKeyword(Token token, string keyword)
		{
			// Keywords match without regard to case; quoted names are never keywords.
			return token.Kind == TokenKind.Word && string.Equals(token.Value, keyword, StringComparison.OrdinalIgnoreCase);
		}

		private static bool IsSymbol(Token token, string symbol)
		{
			return token.Kind == TokenKind.Symbol && token.Value == symbol;
		}

		private bool AcceptKeyword(string keyword)
		{
			if (!IsKeyword(Current, keyword))
				return false;
			index++;
			return true;
		}

		private bool AcceptSymbol(string symbol)
		{
			if (!IsSymbol(Current, symbol))
				return false;
			index++;
			return true;
		}

		private void ExpectKeyword(string keyword)
		{
			if (!AcceptKeyword(keyword))
				throw Error(keyword);
		}

		private void ExpectSymbol(string symbol)
		{
			if (!AcceptSymbol(symbol))
				throw Error("'" + symbol + "'");
		}

		private SyntaxErrorException Error(string expected)
		{
			// When the text has run out, the message reports the position after the last
			// character.
			Token token = Current;
			if (token.Kind == TokenKind.End)
				return Fail(string.Format("Expected {0} at the end of the statement (position {1}).", expected, token.Position + 1), token.Position);

			// Long tokens are shortened: a 50-character literal shows its first 37 characters plus
			// "...", 40 in all.
			string text = token.Text.Length > 40 ? token.Text.Substring(0, 37) + "..." : token.Text;
			return Fail(string.Format("Expected {0} near '{1}' at position {2}.", expected, text, token.Position + 1), token.Position);
		}

		private SyntaxErrorException Fail(string message, int position)
		{
			// Records the position for the backtracking in ParseTableSource and returns the
			// exception rather than throwing it, so callers write "throw Fail(...)".
			errorPosition = position;
			return new SyntaxErrorException(message);
		}

		#endregion

		#region Tokenizer

		private enum TokenKind
		{
			Word, QuotedName, String, Number, Parameter, Symbol, End
		}

		// Text is the token as written; Value is the name, string content, parameter name or symbol.
		private sealed class Token
		{
			public readonly TokenKind Kind;
			public readonly string Text;
			public readonly string Value;
			/// <summary>
			/// A 0-based offset of the token's first character; messages add 1.
			/// </summary>
			public readonly int Position;

			public Token(TokenKind kind, string text, string value, int position)
			{
				Kind = kind;
				Text = text;
				Value = value;
				Position = position;
			}
		}

		private sealed class Tokenizer
		{
			/// <summary>
			/// Two-character symbols are tried first, so "&lt;=" is not split into "&lt;" and "=".
			/// </summary>
			private static readonly string[] twoCharSymbols = { "<>", "!=", "<=", ">=", "||" };
			private const string oneCharSymbols = "=<>+-*/%(),.;";

			private readonly string sql;
			private int pos;
			/// <summary>
			/// Counts "?" markers in text order to give each one a distinct name.
			/// </summary>
			private int parameterCount;

			public Tokenizer(string sql)
			{
				this.sql = sql;
			}

			public List<Token> Run()
			{
				List<Token> result = new List<Token>();
				while (true)
				{
					SkipSpaceAndComments();
					if (pos >= sql.Length)
					{
						// The End token sits at the text length, so an error at the end reports
						// length + 1.
						result.Add(new Token(TokenKind.End, string.Empty, string.Empty, sql.Length));
						return result;
					}
					result.Add(ReadToken());
				}
			}

			private char At(int position)
			{
				// Returns '\0' past the end so lookahead needs no bounds check.
				return position < sql.Length ? sql[position] : '\0';
			}

			private static bool IsNameStart(char c)
			{
				return char.IsLetter(c) || c == '_' || c == '#' || c == '$';
			}

			private static bool IsNamePart(char c)
			{
				return char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$';
			}

			private static SyntaxErrorException Error(string message, int position)
			{
				// The message's {0} receives the 1-based position.
				return new SyntaxErrorException(string.Format(message, position + 1));
			}

			private void SkipSpaceAndComments()
			{
				while (pos < sql.Length)
				{
					char c = sql[pos];
					if (char.IsWhiteSpace(c))
						pos++;
					else if (c == '-' && At(pos + 1) == '-')
					{
						// A "--" comment runs to the line break, and the line break itself is then
						// skipped as whitespace.
						while (pos < sql.Length && sql[pos] != '\n' && sql[pos] != '\r')
							pos++;
					}
					else if (c == '/' && At(pos + 1) == '*')
					{
						int end = sql.IndexOf("*/", pos + 2, StringComparison.Ordinal);
						if (end < 0)
							throw Error("Expected */ to close the comment started at position {0}.", pos);
						pos = end + 2;
					}
					else
						return;
				}
			}

			private Token ReadToken()
			{
				int start = pos;
				char c = sql[pos];

				// Strings are checked before names because N'...' starts with a letter; the
				// token's Text includes the N.
				if (c == '\'')
					return ReadString(start);
				if ((c == 'N' || c == 'n') && At(pos + 1) == '\'')
				{
					pos++;
					return ReadString(start);
				}
				if (IsNameStart(c))
				{
					while (pos < sql.Length && IsNamePart(sql[pos]))
						pos++;
					string word = sql.Substring(start, pos - start);
					return new Token(TokenKind.Word, word, word, start);
				}
				// A "." followed by a digit starts a number such as ".5"; a lone "." is a symbol.
				if (char.IsDigit(c) || c == '.' && char.IsDigit(At(pos + 1)))
					return ReadNumber(start);

				switch (c)
				{
					case '"':
						return ReadQuotedName(start, '"');
					case '`':
						return ReadQuotedName(start, '`');
					case '[':
						return ReadQuotedName(start, ']');
					case ':':
					case '@':
						return ReadParameter(start);
					case '?':
						pos++;
						parameterCount++;
						// Text stays "?", while Value becomes "?1", "?2" and so on in order of
						// appearance.
						return new Token(TokenKind.Parameter, "?", "?" + parameterCount.ToString(CultureInfo.InvariantCulture), start);
				}

				string symbol = null;
				// The length guard keeps Substring in range when only one character is left.
				if (pos + 1 < sql.Length && Array.IndexOf(twoCharSymbols, sql.Substring(pos, 2)) >= 0)
					symbol = sql.Substring(pos, 2);
				else if (oneCharSymbols.IndexOf(c) >= 0)
					symbol = c.ToString();
				// A character that starts no token, such as a lone "!" or "|", fails here.
				if (symbol == null)
					throw new SyntaxErrorException(string.Format("Unexpected character '{0}' at position {1}.", c, start + 1));

				pos += symbol.Length;
				return new Token(TokenKind.Symbol, symbol, symbol, start);
			}

			// 'text' with '' for a quote; pos is at the opening quote.
			private Token ReadString(int start)
			{
				int quote = pos;
				StringBuilder value = new StringBuilder();
				pos++;
				while (true)
				{
					if (pos >= sql.Length)
						throw Error("Expected ' to close the string literal started at position {0}.", quote);
					char c = sql[pos++];
					// A doubled quote stands for one quote: 'it''s' gives it's.
					if (c == '\'')
					{
						if (At(pos) != '\'')
							break;
						pos++;
					}
					value.Append(c);
				}
				// Text keeps the quotes and any N prefix; Value is only the content.
				return new Token(TokenKind.String, sql.Substring(start, pos - start), value.ToString(), start);
			}

			// "name", [name] or `name`; a doubled closing character stands for itself.
			private Token ReadQuotedName(int start, char close)
			{
				StringBuilder value = new StringBuilder();
				pos++;
				while (true)
				{
					if (pos >= sql.Length)
						throw Error("Expected " + close + " to close the name started at position {0}.", start);
					char c = sql[pos++];
					// For "[" the closing character is "]", so [a]]b] gives a]b.
					if (c == close)
					{
						if (At(pos) != close)
							break;
						pos++;
					}
					value.Append(c);
				}
				// An empty quoted name such as "" is rejected.
				if (value.Length == 0)
					throw Error("Expected a name inside the quotes at position {0}.", start);
				return new Token(TokenKind.QuotedName, sql.Substring(start, pos - start), value.ToString(), start);
			}

			// :name or @name; the name keeps its prefix.
			private Token ReadParameter(int start)
			{
				pos++;
				while (pos < sql.Length && IsNamePart(sql[pos]))
					pos++;
				// At least one name character must follow the ':' or '@'.
				if (pos == start + 1)
					throw Error("Expected a parameter name after '" + sql[start] + "' at position {0}.", start);
				string name = sql.Substring(start, pos - start);
				return new Token(TokenKind.Parameter, name, name, start);
			}

			// 12, 1.5, .5, 1e3, 2.5E-4
			private Token ReadNumber(int start)
			{
				// Integer digits, then an optional fraction.
				while (char.IsDigit(At(pos)))
					pos++;
				if (At(pos) == '.')
				{
					pos++;
					while (char.IsDigit(At(pos)))
						pos++;
				}
				// An exponent is taken only when a digit follows the e, possibly after a sign, so
				// "1e" reads as the number "1" and then the word "e". The step of 2 skips the e
				// and the first digit or sign.
				if ((At(pos) == 'e' || At(pos) == 'E')
					&& (char.IsDigit(At(pos + 1)) || (At(pos + 1) == '+' || At(pos + 1) == '-') && char.IsDigit(At(pos + 2))))
				{
					pos += 2;
					while (char.IsDigit(At(pos)))
						pos++;
				}
				string text = sql.Substring(start, pos - start);
				return new Token(TokenKind.Number, text, text, start);
			}
		}

		#endregion
	}
}
