using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Devart.Connectivity.Sql.Expressions;

namespace Devart.Connectivity.Sql
{
	// Evaluates a parsed SELECT or UNION in memory over the rows of the tables it names: the part of the SQL
	// that QuickBooks cannot answer itself (OR, joins, grouping, functions, subqueries, ...).
	internal sealed class LocalQuery
	{
		/// <summary>
		/// Boxed once, so comparisons and logical operators return shared objects instead of boxing
		/// for every row.
		/// </summary>
		private static readonly object True = true;
		private static readonly object False = false;
		private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
		/// <summary>
		/// Indexed by (int)SqlAggregationType, so the order must follow that enum's values.
		/// </summary>
		private static readonly string[] AggregateNames = { "AVG", "COUNT", "MIN", "MAX", "SUM" };
		/// <summary>
		/// Each entry holds the least and greatest number of arguments; int.MaxValue means no upper
		/// bound.
		/// </summary>
		private static readonly Dictionary<string, int[]> Functions = new Dictionary<string, int[]>(StringComparer.OrdinalIgnoreCase)
		{
			{ "UPPER", new[] { 1, 1 } }, { "LOWER", new[] { 1, 1 } }, { "LENGTH", new[] { 1, 1 } }, { "LEN", new[] { 1, 1 } },
			{ "TOUPPER", new[] { 1, 1 } }, { "TOLOWER", new[] { 1, 1 } }, // Entity Framework's canonical names
			{ "SUBSTR", new[] { 2, 3 } }, { "SUBSTRING", new[] { 2, 3 } }, { "TRIM", new[] { 1, 1 } }, { "LTRIM", new[] { 1, 1 } },
			{ "RTRIM", new[] { 1, 1 } }, { "REPLACE", new[] { 3, 3 } }, { "COALESCE", new[] { 1, int.MaxValue } }, { "IFNULL", new[] { 2, 2 } },
			{ "ISNULL", new[] { 2, 2 } }, { "NVL", new[] { 2, 2 } }, { "NULLIF", new[] { 2, 2 } }, { "CONCAT", new[] { 1, int.MaxValue } },
			{ "ABS", new[] { 1, 1 } }, { "ROUND", new[] { 1, 2 } }, { "CAST", new[] { 2, 2 } }
		};
		private static readonly Dictionary<string, Type> CastTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

		private readonly Func<SqlTable, RowSet> tables;
		private readonly Func<SqlParameter, object> parameters;
		private Dictionary<SqlTable, RowSet> tableCache;
		/// <summary>
		/// The lowest scope level any column has resolved in while the current subquery compiles;
		/// int.MaxValue when none has.
		/// </summary>
		private int referencedLevel;

		static LocalQuery()
		{
			// The type names of CAST, and the names of SqlDataType for a parser that gives those.
			string[] names = { "INT INTEGER INT32", "BIGINT SMALLINT INT64 INT16 BYTE", "DECIMAL NUMERIC MONEY", "REAL FLOAT DOUBLE SINGLE",
				"TEXT VARCHAR NVARCHAR CHAR NCHAR STRING", "DATE DATETIME TIMESTAMP", "BOOLEAN BIT BOOL" };
			// types[i] goes with the names in names[i]; a name listed in two groups would make Add
			// throw.
			Type[] types = { typeof(int), typeof(long), typeof(decimal), typeof(double), typeof(string), typeof(DateTime), typeof(bool) };
			for (int i = 0; i < names.Length; i++)
				foreach (string name in names[i].Split(' '))
					CastTypes.Add(name, types[i]);
		}

		// tables: the rows of a base table named in a FROM clause; parameters: the value of a parameter node.
		public LocalQuery(Func<SqlTable, RowSet> tables, Func<SqlParameter, object> parameters)
		{
			if (tables == null)
				throw new ArgumentNullException("tables");
			this.tables = tables;
			this.parameters = parameters;
		}

		// query: a SqlSelect or SqlUnion. Returns the result columns (names, CLR types) and rows.
		public RowSet Execute(SqlInput query)
		{
			if (query == null)
				throw new ArgumentNullException("query");
			// Each base table is fetched once per run, however often its SqlTable node is read.
			tableCache = new Dictionary<SqlTable, RowSet>();
			referencedLevel = int.MaxValue;
			Query compiled;
			List<object[]> rows;
			try
			{
				compiled = CompileInput(query, null);
				rows = compiled.Run();
			}
			catch (Exception e) when (e is ArithmeticException || e is FormatException || e is InvalidCastException)
			{
				throw new EvaluateException(e.Message, e);
			}
			finally
			{
				tableCache = null;
			}
			RowSet result = new RowSet();
			// NormalizeColumn may replace values in rows so they match the type it returns.
			for (int i = 0; i < compiled.Names.Count; i++)
				result.AddColumn(compiled.Names[i], NormalizeColumn(rows, i, compiled.Types[i]));
			result.Rows.AddRange(rows);
			return result;
		}

		// A compiled expression: its value in the current rows of the scopes, and its static type (null when unknown).
		private sealed class Expr
		{
			/// <summary>
			/// Eval reads the scopes' current Row when called, so it must run after Row is set.
			/// </summary>
			public readonly Func<object> Eval;
			public readonly Type Type;

			public Expr(Func<object> eval, Type type)
			{
				Eval = eval;
				Type = type;
			}
		}

		private sealed class Query
		{
			public readonly List<string> Names = new List<string>();
			public readonly List<Type> Types = new List<Type>();
			public Func<List<object[]>> Run;
			public bool Correlated;
		}

		private sealed class Source
		{
			/// <summary>
			/// Offset is where this source's columns start in the joined row.
			/// </summary>
			public string Alias, Name;
			public int Offset;
			public List<string> Names;
			public List<Type> Types;

			public bool Matches(string qualifier)
			{
				// With an alias, only the alias matches. Without one, the last dotted parts are
				// compared: a source named dbo.Customer matches Customer or x.Customer.
				if (Alias != null || Name == null)
					return string.Equals(Alias, qualifier, StringComparison.OrdinalIgnoreCase);
				return string.Equals(Name.Substring(Name.LastIndexOf('.') + 1), qualifier.Substring(qualifier.LastIndexOf('.') + 1), StringComparison.OrdinalIgnoreCase);
			}
		}

		private sealed class Binding
		{
			public Scope Scope;
			public int Index;
			public Type Type;
		}

		// The sources of one SELECT. At run time Row holds the current (joined) row, Group and GroupKey the current group.
		private sealed class Scope
		{
			public readonly Scope Parent;
			public readonly int Level;
			public readonly List<Source> Sources = new List<Source>();
			public readonly HashSet<int> GroupColumns = new HashSet<int>();
			public readonly List<SqlNode> GroupNodes = new List<SqlNode>();
			public readonly List<Type> GroupTypes = new List<Type>();
			/// <summary>
			/// Width counts the columns of all sources, so a joined row has Width slots.
			/// </summary>
			public int Width;
			public bool Grouped, InAggregate;
			public string Clause;
			/// <summary>
			/// Set only while HAVING compiles, so HAVING can name select-list aliases.
			/// </summary>
			public Func<SqlColumn, Expr> Aliases;
			public object[] Row, GroupKey;
			public List<object[]> Group;

			public Scope(Scope parent)
			{
				Parent = parent;
				Level = parent == null ? 0 : parent.Level + 1;
			}
		}

		private sealed class Item
		{
			public string Name;
			public SqlNode Node;
			public int Index = -1;
			public Type Type;
			public Expr Expr;
		}

		private sealed class Entry
		{
			/// <summary>
			/// Keys holds the entry's ORDER BY values.
			/// </summary>
			public object[] Values, Keys;
		}

		private sealed class SelectPlan
		{
			public Scope Scope;
			public Func<List<object[]>> From;
			public Expr Where, Having, Count, Offset;
			public bool Grouped, Distinct;
			public List<Item> Items;
			public readonly List<Expr> Keys = new List<Expr>();
			public readonly List<int> OrderIndexes = new List<int>();
			public readonly List<Expr> OrderExprs = new List<Expr>();
			public readonly List<bool> Ascending = new List<bool>();

			public List<object[]> Run()
			{
				Scope scope = Scope;
				// Steps run in SQL order: WHERE, grouping and HAVING, DISTINCT, ORDER BY, then
				// OFFSET and LIMIT.
				List<object[]> input = From();
				List<Entry> entries = new List<Entry>();
				if (!Grouped)
				{
					foreach (object[] row in input)
					{
						scope.Row = row;
						if (Where == null || IsTrue(Where.Eval()))
							entries.Add(Produce());
					}
				}
				else
					RunGroups(input, entries);
				if (Distinct)
				{
					// Only the select values count, so the first of several equal rows is kept,
					// with its sort keys.
					HashSet<object[]> seen = new HashSet<object[]>(RowComparer.Instance);
					entries = entries.Where(e => seen.Add(e.Values)).ToList();
				}
				if (OrderExprs.Count > 0)
					entries = entries.OrderBy(e => e, new EntryComparer(Ascending.ToArray())).ToList();
				object offset = Offset == null ? null : Offset.Eval(), count = Count == null ? null : Count.Eval();
				// A missing or negative offset skips nothing, a missing or negative count takes
				// everything, and fractions truncate. With 5 entries, OFFSET 1 LIMIT 2 keeps
				// entries 1 and 2.
				decimal skip = offset == null ? 0 : Math.Max(0, decimal.Truncate(Number(offset)));
				decimal take = count == null || Number(count) < 0 ? decimal.MaxValue : decimal.Truncate(Number(count));
				List<object[]> result = new List<object[]>();
				for (int i = 0; i < entries.Count && i - skip < take; i++)
					if (i >= skip)
						result.Add(entries[i].Values);
				return result;
			}

			private void RunGroups(List<object[]> input, List<Entry> entries)
			{
				Scope scope = Scope;
				List<object[]> keys = new List<object[]>();
				List<List<object[]>> groups = new List<List<object[]>>();
				Dictionary<object[], List<object[]>> map = new Dictionary<object[], List<object[]>>(RowComparer.Instance);
				// Without GROUP BY keys, all rows form one group that exists even when no row
				// passes WHERE, so COUNT(*) then gives one row of 0.
				if (Keys.Count == 0)
				{
					keys.Add(new object[0]);
					groups.Add(new List<object[]>());
					map.Add(keys[0], groups[0]);
				}
				foreach (object[] row in input)
				{
					scope.Row = row;
					if (Where != null && !IsTrue(Where.Eval()))
						continue;
					object[] key = new object[Keys.Count];
					for (int i = 0; i < key.Length; i++)
						key[i] = Keys[i].Eval();
					List<object[]> group;
					// Groups keep the order in which their first row appears.
					if (!map.TryGetValue(key, out group))
					{
						group = new List<object[]>();
						map.Add(key, group);
						keys.Add(key);
						groups.Add(group);
					}
					group.Add(row);
				}
				for (int i = 0; i < groups.Count; i++)
				{
					scope.Group = groups[i];
					scope.GroupKey = keys[i];
					// An empty group gets an all-null row of full width, so column reads still
					// find a row.
					scope.Row = groups[i].Count > 0 ? groups[i][0] : new object[scope.Width];
					if (Having == null || IsTrue(Having.Eval()))
						entries.Add(Produce());
				}
				// Reset so later evaluation never reads a stale group.
				scope.Group = null;
				scope.GroupKey = null;
			}

			private Entry Produce()
			{
				Entry entry = new Entry { Values = new object[Items.Count], Keys = new object[OrderExprs.Count] };
				for (int i = 0; i < Items.Count; i++)
					entry.Values[i] = Items[i].Expr.Eval();
				for (int i = 0; i < OrderExprs.Count; i++)
					entry.Keys[i] = OrderIndexes[i] >= 0 ? entry.Values[OrderIndexes[i]] : OrderExprs[i].Eval();
				return entry;
			}
		}

		private sealed class RowComparer : IEqualityComparer<object[]>
		{
			public static readonly RowComparer Instance = new RowComparer();

			public bool Equals(object[] x, object[] y)
			{
				if (x.Length != y.Length)
					return false;
				for (int i = 0; i < x.Length; i++)
					if (x[i] == null || y[i] == null ? x[i] != y[i] : CompareValues(x[i], y[i]) != 0)
						return false;
				return true;
			}

			/// <summary>
			/// Must agree with CompareValues: values it calls equal have to hash alike.
			/// </summary>
			public int GetHashCode(object[] row)
			{
				int hash = 17;
				foreach (object value in row)
					hash = hash * 31 + HashValue(value);
				return hash;
			}

			private static int HashValue(object value)
			{
				if (value == null)
					return 0;
				// Strings compare case-insensitively, so they hash that way too.
				if (value is string || value is char)
					return StringComparer.OrdinalIgnoreCase.GetHashCode(value.ToString());
				if (value is bool)
					return ((bool)value ? 1d : 0d).GetHashCode();
				if (!IsNumber(value))
					return value.GetHashCode();
				double number = Convert.ToDouble(value, Invariant);
				// A double is hashed through decimal, as CompareNumbers compares it: 0.1 hashes
				// like 0.1m. 7.9e28 stays below decimal's maximum, past which the conversion
				// throws.
				if ((value is double || value is float) && !double.IsNaN(number) && Math.Abs(number) < 7.9e28)
					number = (double)Convert.ToDecimal(value, Invariant);
				return number.GetHashCode();
			}
		}

		private sealed class EntryComparer : IComparer<Entry>
		{
			private readonly bool[] ascending;

			public EntryComparer(bool[] ascending)
			{
				this.ascending = ascending;
			}

			public int Compare(Entry x, Entry y)
			{
				for (int i = 0; i < ascending.Length; i++)
				{
					object a = x.Keys[i], b = y.Keys[i];
					// NULL sorts first when ascending and last when descending.
					int result = a == null ? (b == null ? 0 : -1) : (b == null ? 1 : Math.Sign(CompareValues(a, b)));
					if (result != 0)
						return ascending[i] ? result : -result;
				}
				return 0;
			}
		}

		private Query CompileInput(SqlInput input, Scope outer)
		{
			SqlSelect select = input as SqlSelect;
			if (select != null)
				return CompileSelect(select, outer);
			SqlUnion union = input as SqlUnion;
			if (union != null)
				return CompileUnion(union, outer);
			// A bare table, join or other input runs as SELECT * over it.
			select = new SqlSelect { From = input };
			select.AddColumn(new SqlColumn("*"));
			return CompileSelect(select, outer);
		}

		// Compiles a subquery; an uncorrelated one runs once and its rows are reused.
		private Query CompileSubquery(SqlInput input, Scope outer)
		{
			int saved = referencedLevel;
			// Reset so only columns resolved inside this subquery decide whether it is correlated.
			referencedLevel = int.MaxValue;
			Query query = CompileInput(input, outer);
			// Correlated when a column resolved in the outer scope or one enclosing it; such a
			// subquery is not cached.
			query.Correlated = outer != null && referencedLevel <= outer.Level;
			// The lowest level is kept, so an enclosing subquery also sees the outer references of
			// this nested one.
			referencedLevel = Math.Min(saved, referencedLevel);
			Func<List<object[]>> run = query.Run;
			List<object[]> cache = null;
			if (!query.Correlated)
				query.Run = () => cache ?? (cache = run());
			return query;
		}

		private Query CompileUnion(SqlUnion union, Scope outer)
		{
			if (union.Left == null || union.Right == null)
				throw Error("UNION requires two queries.");
			Query left = CompileInput(union.Left, outer);
			Query right = CompileInput(union.Right, outer);
			if (left.Names.Count != right.Names.Count)
				throw Error("The queries of a UNION have different numbers of columns: " + left.Names.Count + " and " + right.Names.Count + ".");
			Query query = new Query();
			// Column names come from the left query; each type unifies both sides.
			query.Names.AddRange(left.Names);
			for (int i = 0; i < left.Types.Count; i++)
				query.Types.Add(Unify(left.Types[i], right.Types[i]));
			SqlUnionType type = union.UnionType;
			query.Run = () =>
			{
				List<object[]> first = left.Run(), second = right.Run();
				if (type == SqlUnionType.All)
					return first.Concat(second).ToList();
				HashSet<object[]> seen = new HashSet<object[]>(RowComparer.Instance);
				if (type == SqlUnionType.Union)
					return first.Concat(second).Where(seen.Add).ToList();
				HashSet<object[]> other = new HashSet<object[]>(second, RowComparer.Instance);
				bool keep = type == SqlUnionType.Intersect;
				// INTERSECT keeps rows of the first that are found in the second, the other kind
				// those not found; seen drops repeats either way.
				return first.Where(row => other.Contains(row) == keep && seen.Add(row)).ToList();
			};
			return query;
		}

		private Query CompileSelect(SqlSelect select, Scope outer)
		{
			Scope scope = new Scope(outer);
			SelectPlan plan = new SelectPlan { Scope = scope, Distinct = select.IsDistinct };
			if (select.From == null)
				plan.From = () => new List<object[]> { new object[0] };
			else
				plan.From = CompileFrom(select.From, scope, select.Where);
			// Clause names the clause in the error an aggregate raises there.
			scope.Clause = "WHERE";
			if (select.Where != null)
				plan.Where = Compile(select.Where, scope);
			List<Item> items = ExpandItems(select, scope);
			scope.Clause = "GROUP BY";
			foreach (SqlNode node in select.GroupBy)
				plan.Keys.Add(CompileGroupItem(node, items, scope));
			scope.Clause = "LIMIT";
			if (select.Limit != null && select.Limit.Count != null)
				plan.Count = Compile(select.Limit.Count, scope);
			if (select.Limit != null && select.Limit.Offset != null)
				plan.Offset = Compile(select.Limit.Offset, scope);
			scope.Clause = null;
			// Grouped is set only after WHERE, GROUP BY and LIMIT have compiled. An aggregate
			// there is rejected, and a column there is not checked against the grouping.
			plan.Grouped = scope.Grouped = select.HasGroupBy || select.Having != null || select.Columns.Any(c => HasAggregate(c.Expression)) || select.OrderBy.Any(o => HasAggregate(o.Argument));
			Query query = new Query();
			foreach (Item item in items)
			{
				if (item.Index >= 0)
				{
					// Items from * are plain columns; under grouping each one must be a GROUP BY
					// column.
					if (scope.Grouped && !scope.GroupColumns.Contains(item.Index))
						throw NotGrouped(item.Name);
					int index = item.Index;
					item.Expr = new Expr(() => scope.Row[index], item.Type);
				}
				else
					item.Expr = Compile(item.Node, scope);
				query.Names.Add(item.Name);
				query.Types.Add(item.Expr.Type);
			}
			plan.Items = items;
			if (select.Having != null)
			{
				// Used only for an unqualified name that no source has; a name shared by two items
				// finds nothing.
				scope.Aliases = column => FindItem(items, column) < 0 ? null : items[FindItem(items, column)].Expr;
				plan.Having = Compile(select.Having, scope);
				scope.Aliases = null;
			}
			foreach (OrderItem order in select.OrderBy)
			{
				// ORDER BY takes a 1-based position first, then a unique select-list name, then
				// any expression over the sources.
				int index = Position(order.Argument, items.Count, "ORDER BY") - 1;
				SqlColumn column = order.Argument as SqlColumn;
				if (index < 0 && column != null)
					index = FindItem(items, column);
				plan.OrderIndexes.Add(index);
				plan.OrderExprs.Add(index >= 0 ? null : Compile(order.Argument, scope));
				plan.Ascending.Add(order.Ascending);
			}
			query.Run = plan.Run;
			return query;
		}

		private List<Item> ExpandItems(SqlSelect select, Scope scope)
		{
			List<Item> items = new List<Item>();
			IEnumerable<SqlColumn> columns = select.HasColumns ? select.Columns : new List<SqlColumn> { new SqlColumn("*") };
			foreach (SqlColumn column in columns)
			{
				if (column == null)
					throw Error("The select list contains an empty item.");
				if (column.IsStar)
				{
					// An unqualified * takes every source; a qualified one takes only the matching
					// sources.
					string qualifier = column.Qualifier;
					bool found = false;
					foreach (Source source in scope.Sources)
						if (qualifier == null || source.Matches(qualifier))
						{
							found = true;
							for (int i = 0; i < source.Names.Count; i++)
								items.Add(new Item { Name = source.Names[i], Index = source.Offset + i, Type = source.Types[i] });
						}
					if (qualifier != null && !found)
						throw Error("Unknown table or alias '" + qualifier + "'.");
					continue;
				}
				SqlNode node = column.IsExpression ? column.Expression : column;
				SqlColumn reference = node as SqlColumn;
				string name = column.Alias;
				if (name == null && reference != null && !reference.IsExpression)
					name = reference.Name;
				// An item with no alias and no plain column name is named Expr plus its 1-based
				// place in the expanded list: SELECT *, a + 1 over three columns names it Expr4.
				items.Add(new Item { Name = name ?? "Expr" + (items.Count + 1), Node = node });
			}
			return items;
		}

		// A GROUP BY item: an expression over the sources, a select-list alias or a 1-based position.
		private Expr CompileGroupItem(SqlNode node, List<Item> items, Scope scope)
		{
			int position = Position(node, items.Count, "GROUP BY");
			SqlColumn column = node as SqlColumn;
			if (position > 0)
			{
				Item item = items[position - 1];
				if (item.Index >= 0)
				{
					int index = item.Index;
					scope.GroupColumns.Add(index);
					// Every key adds one GroupNodes and one GroupTypes entry, so index i matches
					// GroupKey[i]; null means the value is read from the row.
					scope.GroupNodes.Add(null);
					scope.GroupTypes.Add(item.Type);
					return new Expr(() => scope.Row[index], item.Type);
				}
				node = item.Node;
			}
			else if (column != null && !column.IsExpression && column.Qualifier == null && Resolve(column, scope, false) == null)
			{
				// A bare name that no source has may be a select-list alias; that item's
				// expression is grouped instead.
				int index = FindItem(items, column);
				if (index >= 0 && items[index].Node != null)
					node = items[index].Node;
			}
			Expr expr = Compile(node, scope);
			column = node as SqlColumn;
			Binding binding = column != null && !column.IsExpression && !column.IsStar ? Resolve(column, scope, false) : null;
			// A plain column of this scope goes into GroupColumns and is read from the row. Other
			// expressions are matched by Compile against GroupNodes and read from the group key.
			if (binding != null && binding.Scope == scope)
			{
				scope.GroupColumns.Add(binding.Index);
				node = null;
			}
			scope.GroupNodes.Add(node);
			scope.GroupTypes.Add(expr.Type);
			return expr;
		}

		private static int FindItem(List<Item> items, SqlColumn column)
		{
			if (column.IsExpression || column.IsStar || column.Qualifier != null)
				return -1;
			int found = -1;
			for (int i = 0; i < items.Count; i++)
				if (string.Equals(items[i].Name, column.Name, StringComparison.OrdinalIgnoreCase))
				{
					// A name used by two items is ambiguous and matches none.
					if (found >= 0)
						return -1;
					found = i;
				}
			return found;
		}

		// A 1-based position given as an integer constant, or 0.
		private static int Position(SqlNode node, int count, string clause)
		{
			SqlConstant constant = node as SqlConstant;
			// Only integral constants are positions. ORDER BY 0 throws, while ORDER BY 'x' is an
			// ordinary expression.
			if (constant == null || constant.Value == null || !IsIntegral(constant.Value))
				return 0;
			long position = Convert.ToInt64(constant.Value, Invariant);
			if (position < 1 || position > count)
				throw Error(clause + " position " + position + " is out of range: the select list has " + count + " column(s).");
			return (int)position;
		}

		// where: the WHERE of the query when no outer join lies between it and this input; its equalities can pick join rows.
		private Func<List<object[]>> CompileFrom(SqlInput input, Scope scope, SqlNode where)
		{
			SqlJoin join = input as SqlJoin;
			if (join != null)
				return CompileJoin(join, scope, where);
			Source source = new Source { Offset = scope.Width, Alias = input.Alias };
			SqlTable table = input as SqlTable;
			bool correlated = false;
			Func<List<object[]>> run;
			if (table != null)
			{
				RowSet set = GetTable(table);
				source.Name = table.Name;
				source.Names = set.Names;
				source.Types = set.Types;
				run = () => set.Rows;
			}
			else
			{
				// A subquery in FROM compiles against the enclosing scope, so it cannot read the
				// sources beside it.
				Query query = CompileSubquery(input, scope.Parent);
				run = query.Run;
				correlated = query.Correlated;
				source.Names = query.Names;
				source.Types = query.Types;
			}
			scope.Sources.Add(source);
			scope.Width += source.Names.Count;
			List<object[]> cache = null;
			if (correlated)
				return () => Widen(run(), source.Offset, source.Names.Count, scope);
			// An uncorrelated source is widened once, and the same rows are returned on every
			// call.
			return () => cache ?? (cache = Widen(run(), source.Offset, source.Names.Count, scope));
		}

		private RowSet GetTable(SqlTable table)
		{
			RowSet rows;
			if (!tableCache.TryGetValue(table, out rows))
			{
				// A null from tables means the table is unknown.
				rows = tables(table);
				if (rows == null)
					throw Error("Unknown table '" + table.Name + "'.");
				tableCache.Add(table, rows);
			}
			return rows;
		}

		// Places the rows of one source at its offset in rows as wide as all the sources of the FROM clause.
		private static List<object[]> Widen(List<object[]> rows, int offset, int count, Scope scope)
		{
			List<object[]> result = new List<object[]>(rows.Count);
			foreach (object[] row in rows)
			{
				object[] wide = new object[scope.Width];
				// A short row leaves the remaining slots null; DBNull becomes null.
				for (int i = 0; i < count && i < row.Length; i++)
					wide[offset + i] = row[i] is DBNull ? null : row[i];
				result.Add(wide);
			}
			return result;
		}

		private Func<List<object[]>> CompileJoin(SqlJoin join, Scope scope, SqlNode where)
		{
			SqlJoinType type = join.JoinType;
			if (type != SqlJoinType.Inner && type != SqlJoinType.Cross)
				where = null;
			Func<List<object[]>> left = CompileFrom(join.Left, scope, where);
			int start = scope.Width;
			Func<List<object[]>> right = CompileFrom(join.Right, scope, where);
			int end = scope.Width;
			string clause = scope.Clause;
			scope.Clause = "ON";
			Expr condition = join.Condition == null ? null : Compile(join.Condition, scope);
			Expr leftKey = null, rightKey = null;
			// The first equality with one side reading only left inputs and the other only right
			// ones becomes the lookup key. a.Id = b.AId qualifies; a.Id = 5 and a.Id + b.X = 1 do
			// not. The full condition is still tested on each candidate.
			foreach (SqlBinary equal in Conjuncts(join.Condition).Concat(Conjuncts(where)).OfType<SqlBinary>().Where(b => b.Operation == BinaryOperation.Equal))
			{
				int sides = Sides(equal.Left, scope, start, end);
				if (sides + Sides(equal.Right, scope, start, end) == 3 && (sides == 1 || sides == 2))
				{
					leftKey = Compile(sides == 1 ? equal.Left : equal.Right, scope);
					rightKey = Compile(sides == 1 ? equal.Right : equal.Left, scope);
					break;
				}
			}
			scope.Clause = clause;
			bool swap = type == SqlJoinType.Right, outerJoin = type == SqlJoinType.Left || type == SqlJoinType.Right || type == SqlJoinType.FullOuter;
			return () =>
			{
				List<object[]> first = left(), second = right(), result = new List<object[]>();
				// A right join walks the right side as the outer one; swap puts the columns back
				// in their places.
				List<object[]> outer = swap ? second : first, inner = swap ? first : second;
				Func<int, IEnumerable<int>> candidates = Candidates(outer, inner, swap ? rightKey : leftKey, swap ? leftKey : rightKey, scope);
				bool[] matched = new bool[inner.Count];
				// One buffer is reused for each pair and cloned only when the condition holds.
				object[] row = new object[scope.Width];
				for (int i = 0; i < outer.Count; i++)
				{
					bool any = false;
					foreach (int j in candidates(i))
					{
						Array.Copy(swap ? inner[j] : outer[i], row, start);
						Array.Copy(swap ? outer[i] : inner[j], start, row, start, end - start);
						scope.Row = row;
						if (condition == null || IsTrue(condition.Eval()))
						{
							result.Add((object[])row.Clone());
							any = matched[j] = true;
						}
					}
					if (!any && outerJoin)
						result.Add(outer[i]);
				}
				if (type == SqlJoinType.FullOuter)
					result.AddRange(inner.Where((r, j) => !matched[j]));
				return result;
			};
		}

		// The rows of the inner side of a join to try with each row of the outer side: those with an equal key when the keys
		// of both sides are all of one kind (strings, numbers, or one other type), all of them otherwise.
		private static Func<int, IEnumerable<int>> Candidates(List<object[]> outer, List<object[]> inner, Expr outerKey, Expr innerKey, Scope scope)
		{
			IEnumerable<int> all = Enumerable.Range(0, inner.Count);
			if (outerKey == null)
				return i => all;
			// Keys are evaluated once per row; Evaluate moves scope.Row.
			object[][] outerKeys = outer.Select(row => new[] { Evaluate(outerKey, row, scope) }).ToArray();
			object[][] innerKeys = inner.Select(row => new[] { Evaluate(innerKey, row, scope) }).ToArray();
			// The hash index is used only when the non-null keys are all strings, all numbers or
			// booleans, or all of one other type. Mixed kinds such as '1' and 1 compare equal but
			// hash apart, so then every inner row is tried.
			if (outerKeys.Concat(innerKeys).Where(k => k[0] != null).Select(k => k[0] is string || k[0] is char ? typeof(string) : k[0] is bool || IsNumber(k[0]) ? typeof(decimal) : k[0].GetType()).Distinct().Count() > 1)
				return i => all;
			Dictionary<object[], List<int>> index = new Dictionary<object[], List<int>>(RowComparer.Instance);
			for (int j = 0; j < innerKeys.Length; j++)
			{
				List<int> list;
				// A NULL key matches nothing, as NULL = x is never true.
				if (innerKeys[j][0] == null)
					continue;
				if (!index.TryGetValue(innerKeys[j], out list))
					index.Add(innerKeys[j], list = new List<int>());
				list.Add(j);
			}
			List<int> none = new List<int>();
			return i =>
			{
				List<int> found;
				return outerKeys[i][0] != null && index.TryGetValue(outerKeys[i], out found) ? found : none;
			};
		}

		private static object Evaluate(Expr expr, object[] row, Scope scope)
		{
			scope.Row = row;
			return expr.Eval();
		}

		private static IEnumerable<SqlNode> Conjuncts(SqlNode node)
		{
			SqlBinary binary = node as SqlBinary;
			if (binary != null && binary.Operation == BinaryOperation.And)
				return Conjuncts(binary.Left).Concat(Conjuncts(binary.Right));
			return node == null ? Enumerable.Empty<SqlNode>() : new[] { node };
		}

		// The sources of a join that an expression reads: 1 the left side, 2 the right side, 4 anything else or a subquery.
		private int Sides(SqlNode node, Scope scope, int start, int end)
		{
			if (node == null)
				return 0;
			if (node is SqlInput || node is SqlAggregateFunction)
				return 4;
			SqlColumn column = node as SqlColumn;
			if (column != null && column.IsExpression)
				return Sides(column.Expression, scope, start, end);
			if (column == null)
				return Children(node).Aggregate(0, (sides, child) => sides | Sides(child, scope, start, end));
			Binding binding = column.IsStar ? null : Resolve(column, scope, false);
			// Columns before start are the left side and columns up to end the right side.
			// Outer-scope columns and later sources give 4; constants add nothing.
			return binding == null || binding.Scope != scope || binding.Index >= end ? 4 : binding.Index < start ? 1 : 2;
		}

		private Expr Compile(SqlNode node, Scope scope)
		{
			if (node == null)
				throw Error("An expression is missing.");
			// Under grouping and outside aggregates, an expression equal to a GROUP BY expression
			// reads the group key: with GROUP BY UPPER(Name), UPPER(Name) may appear in the select
			// list.
			if (scope.Grouped && !scope.InAggregate)
				for (int i = 0; i < scope.GroupNodes.Count; i++)
					if (scope.GroupNodes[i] != null && SameNode(node, scope.GroupNodes[i], scope))
					{
						int index = i;
						return new Expr(() => scope.GroupKey[index], scope.GroupTypes[i]);
					}
			switch (node.Type)
			{
				case SqlNodeType.Column:
					return CompileColumn((SqlColumn)node, scope);
				case SqlNodeType.Constant:
					// A DBNull constant acts as NULL.
					object value = ((SqlConstant)node).Value is DBNull ? null : ((SqlConstant)node).Value;
					return new Expr(() => value, value == null ? null : value.GetType());
				case SqlNodeType.Null:
					return new Expr(() => null, null);
				case SqlNodeType.Parameter:
					return CompileParameter((SqlParameter)node);
				case SqlNodeType.Binary:
					return CompileBinary((SqlBinary)node, scope);
				case SqlNodeType.Unary:
					return CompileUnary((SqlUnary)node, scope);
				case SqlNodeType.Like:
					return CompileLike((SqlLike)node, scope);
				case SqlNodeType.In:
					return CompileIn((SqlIn)node, scope);
				case SqlNodeType.Between:
					return CompileBetween((SqlBetween)node, scope);
				case SqlNodeType.Case:
					return CompileCase((SqlCase)node, scope);
				case SqlNodeType.Exists:
					return CompileExists((SqlExists)node, scope);
				case SqlNodeType.Aggregate:
					return CompileAggregate((SqlAggregateFunction)node, scope);
				case SqlNodeType.Function:
					return CompileFunction((SqlCoreFunction)node, scope);
				case SqlNodeType.Select:
				case SqlNodeType.Union:
					return CompileScalarSubquery((SqlInput)node, scope);
			}
			throw Error("Unsupported expression '" + node.Type + "'.");
		}

		private Expr CompileColumn(SqlColumn column, Scope scope)
		{
			if (column.IsExpression)
				return Compile(column.Expression, scope);
			if (column.IsStar)
				throw Error("'*' is not allowed here.");
			string qualifier = column.Qualifier;
			// Marking records the level used to detect correlation.
			Binding binding = Resolve(column, scope, true);
			if (binding == null)
			{
				Expr alias = qualifier == null && scope.Aliases != null ? scope.Aliases(column) : null;
				if (alias != null)
					return alias;
				if (qualifier != null && !QualifierExists(qualifier, scope))
					throw Error("Unknown table or alias '" + qualifier + "' in column '" + qualifier + "." + column.Name + "'.");
				throw Error("Unknown column '" + (qualifier == null ? "" : qualifier + ".") + column.Name + "'.");
			}
			// Only this scope's columns are checked; columns of an outer query may appear freely.
			if (binding.Scope == scope && scope.Grouped && !scope.InAggregate && !scope.GroupColumns.Contains(binding.Index))
				throw NotGrouped(column.Name);
			Scope target = binding.Scope;
			int index = binding.Index;
			return new Expr(() => target.Row[index], binding.Type);
		}

		// Finds the column in the innermost scope that has it; null when there is no such column.
		private Binding Resolve(SqlColumn column, Scope scope, bool mark)
		{
			string qualifier = column.Qualifier;
			for (Scope current = scope; current != null; current = current.Parent)
			{
				Binding found = null;
				bool qualified = false;
				foreach (Source source in current.Sources)
				{
					if (qualifier != null && !source.Matches(qualifier))
						continue;
					qualified = qualifier != null;
					for (int i = 0; i < source.Names.Count; i++)
						if (string.Equals(source.Names[i], column.Name, StringComparison.OrdinalIgnoreCase))
						{
							// Two matches in one scope are ambiguous; a match in an inner scope
							// hides the outer ones.
							if (found != null)
								throw Error("Column '" + (qualifier == null ? "" : qualifier + ".") + column.Name + "' is ambiguous.");
							found = new Binding { Scope = current, Index = source.Offset + i, Type = source.Types[i] };
						}
				}
				if (found != null)
				{
					if (mark)
						referencedLevel = Math.Min(referencedLevel, current.Level);
					return found;
				}
				// A qualifier that names a source here ends the search, even if that source lacks
				// the column.
				if (qualified)
					return null;
			}
			return null;
		}

		private static bool QualifierExists(string qualifier, Scope scope)
		{
			for (; scope != null; scope = scope.Parent)
				if (scope.Sources.Any(s => s.Matches(qualifier)))
					return true;
			return false;
		}

		private Expr CompileParameter(SqlParameter parameter)
		{
			if (parameters == null)
				throw Error("No value is given for the parameter '" + parameter.Name + "'.");
			// The parameter is read once when the query compiles, not for each row.
			object value = parameters(parameter);
			if (value is DBNull)
				value = null;
			return new Expr(() => value, value == null ? null : value.GetType());
		}

		private Expr CompileBinary(SqlBinary node, Scope scope)
		{
			Expr left = Compile(node.Left, scope), right = Compile(node.Right, scope);
			Func<object> l = left.Eval, r = right.Eval;
			BinaryOperation operation = node.Operation;
			switch (operation)
			{
				case BinaryOperation.And:
					// Three-valued AND: false wins over NULL, and the right side is skipped when
					// the left is false. NULL AND TRUE gives NULL.
					return new Expr(() =>
					{
						bool? a = ToBool(l());
						if (a == false)
							return False;
						bool? b = ToBool(r());
						if (b == false)
							return False;
						return a == null || b == null ? null : True;
					}, typeof(bool));
				case BinaryOperation.Or:
					// Three-valued OR: true wins over NULL. NULL OR FALSE gives NULL.
					return new Expr(() =>
					{
						bool? a = ToBool(l());
						if (a == true)
							return True;
						bool? b = ToBool(r());
						if (b == true)
							return True;
						return a == null || b == null ? null : False;
					}, typeof(bool));
				case BinaryOperation.Equal:
				case BinaryOperation.NotEqual:
				case BinaryOperation.Less:
				case BinaryOperation.LessOrEqual:
				case BinaryOperation.Greater:
				case BinaryOperation.GreaterOrEqual:
					return new Expr(() =>
					{
						// Compare gives null for a NULL operand, so the comparison is NULL too.
						int? result = Compare(l(), r());
						return result == null ? null : Test(operation, result.Value) ? True : False;
					}, typeof(bool));
				case BinaryOperation.Concat:
					return new Expr(() =>
					{
						object a = l(), b = r();
						// Unlike CONCAT, this operator yields NULL when either side is NULL.
						return a == null || b == null ? null : Text(a) + Text(b);
					}, typeof(string));
			}
			return new Expr(() => Arithmetic(operation, l(), r()), ArithmeticType(operation, left.Type, right.Type));
		}

		private static bool Test(BinaryOperation operation, int result)
		{
			if (operation == BinaryOperation.Equal || operation == BinaryOperation.NotEqual)
				return (result == 0) == (operation == BinaryOperation.Equal);
			if (operation == BinaryOperation.Less || operation == BinaryOperation.GreaterOrEqual)
				return (result < 0) == (operation == BinaryOperation.Less);
			return (result > 0) == (operation == BinaryOperation.Greater);
		}

		private Expr CompileUnary(SqlUnary node, Scope scope)
		{
			Expr compiled = Compile(node.Argument, scope);
			Func<object> argument = compiled.Eval;
			switch (node.Operation)
			{
				case UnaryOperation.IsNull:
					return new Expr(() => argument() == null ? True : False, typeof(bool));
				case UnaryOperation.IsNotNull:
					return new Expr(() => argument() == null ? False : True, typeof(bool));
				case UnaryOperation.Not:
					return new Expr(() =>
					{
						bool? value = ToBool(argument());
						return value == null ? null : value.Value ? False : True;
					}, typeof(bool));
			}
			// Negation gives long for integral types, double for floating ones and decimal for the
			// rest.
			Type type = compiled.Type == null || compiled.Type == typeof(object) ? null : IsIntegralType(compiled.Type) ? typeof(long)
				: compiled.Type == typeof(float) || compiled.Type == typeof(double) ? typeof(double) : typeof(decimal);
			return new Expr(() => Negate(argument()), type);
		}

		private Expr CompileLike(SqlLike node, Scope scope)
		{
			Func<object> argument = Compile(node.Argument, scope).Eval, pattern = Compile(node.Pattern, scope).Eval;
			Func<object> escape = node.Escape == null ? null : Compile(node.Escape, scope).Eval;
			string lastPattern = null, lastEscape = null;
			Regex regex = null;
			return new Expr(() =>
			{
				object value = argument(), mask = pattern();
				object escapeValue = escape == null ? "" : escape();
				// A NULL value, pattern or escape gives NULL; with no ESCAPE clause there is no
				// escape character.
				if (value == null || mask == null || escapeValue == null)
					return null;
				string text = Text(mask), escapeText = Text(escapeValue);
				if (escapeText.Length > 1)
					throw Error("The ESCAPE character must be a single character: '" + escapeText + "'.");
				// The regex is rebuilt only when the pattern or escape changes, so a constant
				// pattern is built once.
				if (regex == null || text != lastPattern || escapeText != lastEscape)
				{
					regex = LikeRegex(text, escapeText.Length == 0 ? (char?)null : escapeText[0]);
					lastPattern = text;
					lastEscape = escapeText;
				}
				return regex.IsMatch(Text(value)) ? True : False;
			}, typeof(bool));
		}

		private static Regex LikeRegex(string pattern, char? escape)
		{
			StringBuilder builder = new StringBuilder("^");
			for (int i = 0; i < pattern.Length; i++)
			{
				char c = pattern[i];
				// An escape character at the very end of the pattern is taken as an ordinary
				// character.
				if (c == escape && i + 1 < pattern.Length)
					builder.Append(Regex.Escape(pattern[++i].ToString()));
				else if (c == '%')
					builder.Append(".*");
				else if (c == '_')
					builder.Append('.');
				else
					builder.Append(Regex.Escape(c.ToString()));
			}
			// \z anchors at the true end, whereas $ also matches before a final newline.
			// Singleline lets % span newlines, and case is ignored. a_c% becomes ^a.c.*\z.
			builder.Append("\\z");
			return new Regex(builder.ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
		}

		private Expr CompileIn(SqlIn node, Scope scope)
		{
			Func<object> argument = Compile(node.Argument, scope).Eval;
			Func<IEnumerable<object>> values;
			if (node.Select != null)
			{
				Query query = CompileSubquery(node.Select, scope);
				if (query.Names.Count == 0)
					throw Error("The subquery of IN returns no columns.");
				// The subquery's first column supplies the values.
				values = () => query.Run().Select(row => row[0]);
			}
			else
			{
				List<Func<object>> list = (node.Expressions ?? new List<SqlNode>()).Select(e => Compile(e, scope).Eval).ToList();
				values = () => list.Select(e => e());
			}
			return new Expr(() =>
			{
				object value = argument();
				bool unknown = false, empty = true;
				foreach (object item in values())
				{
					empty = false;
					if (value == null || item == null)
						unknown = true;
					else if (CompareValues(value, item) == 0)
						return True;
				}
				// TRUE on a match; otherwise NULL if a NULL took part, but FALSE for an empty list
				// even with a NULL argument.
				return unknown && !empty ? null : False;
			}, typeof(bool));
		}

		private Expr CompileBetween(SqlBetween node, Scope scope)
		{
			Func<object> argument = Compile(node.Argument, scope).Eval, lower = Compile(node.Lower, scope).Eval, upper = Compile(node.Upper, scope).Eval;
			return new Expr(() =>
			{
				object value = argument();
				int? low = Compare(value, lower()), high = Compare(value, upper());
				// A value known to lie outside one bound is FALSE even when the other bound is
				// NULL.
				if (low < 0 || high > 0)
					return False;
				return low == null || high == null ? null : True;
			}, typeof(bool));
		}

		private Expr CompileCase(SqlCase node, Scope scope)
		{
			if (node.When.Count != node.Then.Count)
				throw Error("CASE has " + node.When.Count + " WHEN and " + node.Then.Count + " THEN expressions.");
			List<Func<object>> conditions = node.When.Select(n => Compile(n, scope).Eval).ToList();
			List<Expr> results = node.Then.Select(n => Compile(n, scope)).ToList();
			Expr otherwise = node.Else == null ? null : Compile(node.Else, scope);
			Type type = null;
			foreach (Expr result in otherwise == null ? results : results.Concat(new[] { otherwise }))
				type = Unify(type, result.Type);
			return new Expr(() =>
			{
				for (int i = 0; i < conditions.Count; i++)
					if (IsTrue(conditions[i]()))
						return results[i].Eval();
				return otherwise == null ? null : otherwise.Eval();
			}, type);
		}

		private Expr CompileExists(SqlExists node, Scope scope)
		{
			if (node.Argument == null)
				throw Error("EXISTS requires a subquery.");
			Query query = CompileSubquery(node.Argument, scope);
			return new Expr(() => query.Run().Count > 0 ? True : False, typeof(bool));
		}

		private Expr CompileScalarSubquery(SqlInput node, Scope scope)
		{
			Query query = CompileSubquery(node, scope);
			if (query.Names.Count != 1)
				throw Error("A subquery used as a value must return one column; it returns " + query.Names.Count + ".");
			return new Expr(() =>
			{
				List<object[]> result = query.Run();
				// More than one row throws; no row gives NULL.
				if (result.Count > 1)
					throw Error("A subquery used as a value returned more than one row.");
				return result.Count == 0 ? null : result[0][0];
			}, query.Types[0]);
		}

		private Expr CompileAggregate(SqlAggregateFunction node, Scope scope)
		{
			string name = AggregateNames[(int)node.AggregationType];
			if (!scope.Grouped)
				throw Error("The aggregate function " + name + " is not allowed in " + (scope.Clause ?? "this context") + ".");
			if (scope.InAggregate)
				throw Error("The aggregate function " + name + " cannot be nested in another aggregate function.");
			SqlColumn column = node.Argument as SqlColumn;
			// No argument, or *, is allowed only for COUNT, which then counts the group's rows,
			// NULLs included.
			if (node.Argument == null || column != null && column.IsStar)
			{
				if (node.AggregationType != SqlAggregationType.Count)
					throw Error("Only COUNT accepts '*', not " + name + ".");
				return new Expr(() => (long)scope.Group.Count, typeof(long));
			}
			// Inside the argument, columns are read per row and not checked against GROUP BY, and
			// nested aggregates are refused.
			scope.InAggregate = true;
			Expr argument = Compile(node.Argument, scope);
			scope.InAggregate = false;
			SqlAggregationType type = node.AggregationType;
			bool distinct = node.IsDistinct;
			Type resultType = type == SqlAggregationType.Count ? typeof(long) : type == SqlAggregationType.Avg ? typeof(decimal) : type == SqlAggregationType.Sum ? SumType(argument.Type) : argument.Type;
			return new Expr(() =>
			{
				// Saved and restored so the group's own row is back for the rest of the
				// expression.
				object[] saved = scope.Row;
				List<object> values = new List<object>();
				foreach (object[] row in scope.Group)
				{
					scope.Row = row;
					object value = argument.Eval();
					// NULLs are skipped, so COUNT(x) counts non-null values.
					if (value != null)
						values.Add(value);
				}
				scope.Row = saved;
				if (distinct)
				{
					HashSet<object[]> seen = new HashSet<object[]>(RowComparer.Instance);
					// Each value is wrapped in a one-element row so RowComparer's equality
					// applies: 1 and 1.0m count once.
					values = values.Where(v => seen.Add(new[] { v })).ToList();
				}
				return Aggregate(type, values);
			}, resultType);
		}

		private static object Aggregate(SqlAggregationType type, List<object> values)
		{
			// COUNT of nothing is 0; the other aggregates of nothing are NULL.
			if (type == SqlAggregationType.Count)
				return (long)values.Count;
			if (values.Count == 0)
				return null;
			switch (type)
			{
				case SqlAggregationType.Sum:
					return Sum(values);
				case SqlAggregationType.Avg:
					decimal total = 0;
					foreach (object value in values)
						total += Number(value);
					// AVG works in decimal, so the AVG of the integers 1 and 2 is 1.5.
					return total / values.Count;
			}
			object best = values[0];
			foreach (object value in values)
				if (type == SqlAggregationType.Min ? CompareValues(value, best) < 0 : CompareValues(value, best) > 0)
					best = value;
			return best;
		}

		private static object Sum(List<object> values)
		{
			// If every value is integral, the sum is a checked long. Otherwise it is decimal when
			// some non-integral value is neither double nor float (a decimal or a numeric string),
			// and double when not.
			bool integral = true, exact = false;
			foreach (object value in values)
				if (!IsIntegral(value))
				{
					integral = false;
					exact |= !(value is double || value is float);
				}
			if (integral)
			{
				long total = 0;
				foreach (object value in values)
					total = checked(total + Convert.ToInt64(value, Invariant));
				return total;
			}
			if (!exact)
			{
				double total = 0;
				foreach (object value in values)
					total += Convert.ToDouble(value, Invariant);
				return total;
			}
			decimal sum = 0;
			foreach (object value in values)
				sum += Number(value);
			return sum;
		}

		private Expr CompileFunction(SqlCoreFunction node, Scope scope)
		{
			string name = (node.Name ?? "").ToUpperInvariant();
			List<SqlNode> nodes = node.Arguments ?? new List<SqlNode>();
			int[] count;
			if (!Functions.TryGetValue(name, out count))
				throw Error("Unknown function '" + node.Name + "'.");
			if (nodes.Count < count[0] || nodes.Count > count[1])
				throw Error("Wrong number of arguments for the function " + name + ": " + nodes.Count + " given, " + (count[0] == count[1] ? count[0].ToString(Invariant) : count[1] == int.MaxValue ? "at least " + count[0] : count[0] + " to " + count[1]) + " expected.");
			// CAST's second argument is a type name and is never compiled as an expression.
			if (name == "CAST")
			{
				Type target = CastType(nodes[1]);
				Func<object> value = Compile(nodes[0], scope).Eval;
				return new Expr(() => Cast(value(), target), target);
			}
			Expr[] args = nodes.Select(n => Compile(n, scope)).ToArray();
			switch (name)
			{
				case "UPPER":
				case "TOUPPER":
					return Function(args, typeof(string), v => Text(v[0]).ToUpperInvariant());
				case "LOWER":
				case "TOLOWER":
					return Function(args, typeof(string), v => Text(v[0]).ToLowerInvariant());
				case "LENGTH":
				case "LEN":
					return Function(args, typeof(long), v => (long)Text(v[0]).Length);
				case "SUBSTR":
				case "SUBSTRING":
					return Function(args, typeof(string), v => Substring(Text(v[0]), Integer(v[1]), v.Length > 2 ? Integer(v[2]) : int.MaxValue));
				case "TRIM":
					return Function(args, typeof(string), v => Text(v[0]).Trim());
				case "LTRIM":
					return Function(args, typeof(string), v => Text(v[0]).TrimStart());
				case "RTRIM":
					return Function(args, typeof(string), v => Text(v[0]).TrimEnd());
				case "REPLACE":
					// String.Replace throws on an empty search string, so an empty one returns the
					// text unchanged.
					return Function(args, typeof(string), v => Text(v[1]).Length == 0 ? Text(v[0]) : Text(v[0]).Replace(Text(v[1]), Text(v[2])));
				case "ABS":
					return Function(args, NumericType(args[0].Type), v => Abs(v[0]));
				case "ROUND":
					return Function(args, NumericType(args[0].Type), v => Round(v[0], v.Length > 1 ? Integer(v[1]) : 0));
				case "NULLIF":
					return new Expr(() =>
					{
						object value = args[0].Eval();
						return Compare(value, args[1].Eval()) == 0 ? null : value;
					}, args[0].Type);
				case "CONCAT":
					// CONCAT skips NULLs: Text gives null and string.Concat treats it as empty, so
					// CONCAT('a', NULL) is 'a'.
					return new Expr(() => string.Concat(args.Select(a => Text(a.Eval()))), typeof(string));
			}
			// COALESCE, IFNULL, ISNULL and NVL give the first non-null argument, evaluating left
			// to right and no further.
			Type type = null;
			foreach (Expr arg in args)
				type = Unify(type, arg.Type);
			return new Expr(() =>
			{
				foreach (Expr arg in args)
				{
					object value = arg.Eval();
					if (value != null)
						return value;
				}
				return null;
			}, type);
		}

		// A function that returns NULL when any argument is NULL.
		private static Expr Function(Expr[] args, Type type, Func<object[], object> body)
		{
			return new Expr(() =>
			{
				object[] values = new object[args.Length];
				for (int i = 0; i < args.Length; i++)
					if ((values[i] = args[i].Eval()) == null)
						return null;
				return body(values);
			}, type);
		}

		private static string Substring(string text, int start, int length)
		{
			if (length < 0)
				throw Error("The length given to SUBSTRING is negative: " + length + ".");
			// Positions are 1-based, and a start below 1 uses up length: ('abcdef', 0, 3) gives
			// 'ab', ('abcdef', 2, 3) gives 'bcd'. long keeps start + int.MaxValue from
			// overflowing.
			long from = Math.Max(start, 1), to = Math.Min((long)start + length, text.Length + 1L);
			return to <= from ? "" : text.Substring((int)from - 1, (int)(to - from));
		}

		private static object Abs(object value)
		{
			if (IsIntegral(value))
				return value is ulong || value is uint || value is ushort || value is byte ? value : Convert.ChangeType(Math.Abs(Convert.ToInt64(value, Invariant)), value.GetType(), Invariant);
			if (value is double)
				return Math.Abs((double)value);
			if (value is float)
				return Math.Abs((float)value);
			return Math.Abs(Number(value));
		}

		private static object Round(object value, int digits)
		{
			if (value is double || value is float)
			{
				double number = Convert.ToDouble(value, Invariant);
				// Math.Round accepts at most 15 digits for double and 28 for decimal.
				if (digits >= 0)
					return Math.Round(number, Math.Min(digits, 15), MidpointRounding.AwayFromZero);
				// Negative digits round to tens, hundreds and so on, with midpoints going away
				// from zero: ROUND(1250, -2) is 1300.
				double scale = Math.Pow(10, -digits);
				return Math.Round(number / scale, MidpointRounding.AwayFromZero) * scale;
			}
			decimal exact = Number(value);
			if (digits >= 0)
				exact = Math.Round(exact, Math.Min(digits, 28), MidpointRounding.AwayFromZero);
			else
			{
				// More than 28 places to the left leaves decimal's range, and the result is 0.
				decimal scale = digits < -28 ? 0 : (decimal)Math.Pow(10, -digits);
				exact = scale == 0 ? 0 : Math.Round(exact / scale, MidpointRounding.AwayFromZero) * scale;
			}
			// An integral input gets its own type back.
			return IsIntegral(value) ? Convert.ChangeType(exact, value.GetType(), Invariant) : (object)exact;
		}

		private static Type CastType(SqlNode node)
		{
			SqlConstant constant = node as SqlConstant;
			SqlColumn column = node as SqlColumn;
			string name = constant != null && constant.Value != null ? constant.Value.ToString() : column != null && !column.IsExpression ? column.Name : null;
			if (name == null)
				throw Error("CAST expects a type name as its second argument.");
			// A size in parentheses is ignored, so VARCHAR(50) casts to string.
			int parenthesis = name.IndexOf('(');
			Type type;
			if (!CastTypes.TryGetValue((parenthesis < 0 ? name : name.Substring(0, parenthesis)).Trim(), out type))
				throw Error("Unknown type '" + name + "' in CAST.");
			return type;
		}

		private static object Cast(object value, Type type)
		{
			if (value == null || value.GetType() == type)
				return value;
			if (type == typeof(string))
				return Text(value);
			if (type == typeof(bool))
				return ToBool(value);
			string text = value is string ? ((string)value).Trim() : null;
			DateTime date;
			double real;
			decimal number;
			if (type == typeof(DateTime) && value is DateTimeOffset)
				return ((DateTimeOffset)value).DateTime;
			if (type == typeof(DateTime) && text != null && DateTime.TryParse(text, Invariant, DateTimeStyles.None, out date))
				return date;
			if (type == typeof(double) && IsNumber(value))
				return Convert.ToDouble(value, Invariant);
			if (type == typeof(double) && text != null && double.TryParse(text, NumberStyles.Float, Invariant, out real))
				return real;
			if (type != typeof(DateTime) && type != typeof(double) && (value is bool || IsNumber(value) || text != null && decimal.TryParse(text, NumberStyles.Float, Invariant, out number)))
			{
				// Booleans count as 1 or 0. int and long truncate toward zero, so CAST('3.9' AS
				// INT) is 3; out-of-range values throw.
				number = value is bool ? ((bool)value ? 1 : 0) : Number(value);
				if (type == typeof(decimal))
					return number;
				number = decimal.Truncate(number);
				if (type == typeof(int) && number >= int.MinValue && number <= int.MaxValue)
					return (int)number;
				if (type == typeof(long) && number >= long.MinValue && number <= long.MaxValue)
					return (long)number;
			}
			throw CannotConvert(value, type);
		}

		private static EvaluateException Error(string message)
		{
			return new EvaluateException(message);
		}

		private static EvaluateException NotGrouped(string column)
		{
			return Error("Column '" + column + "' must appear in the GROUP BY clause or be used in an aggregate function.");
		}

		private static EvaluateException CannotConvert(object value, Type type)
		{
			return Error("Cannot convert '" + Text(value) + "' to " + type.Name + ".");
		}

		private static bool IsTrue(object value)
		{
			return ToBool(value) == true;
		}

		private static bool? ToBool(object value)
		{
			if (value == null || value is DBNull)
				return null;
			if (value is bool)
				return (bool)value;
			// Any non-zero number is true. Strings may be true, false or numeric text; anything
			// else throws.
			if (IsNumber(value))
				return Convert.ToDouble(value, Invariant) != 0;
			string text = value as string;
			bool flag;
			decimal number;
			if (text != null && bool.TryParse(text.Trim(), out flag))
				return flag;
			if (text != null && decimal.TryParse(text.Trim(), NumberStyles.Float, Invariant, out number))
				return number != 0;
			throw CannotConvert(value, typeof(bool));
		}

		private static bool IsNumber(object value)
		{
			return value != null && IsNumericType(value.GetType());
		}

		private static bool IsIntegral(object value)
		{
			return value != null && IsIntegralType(value.GetType());
		}

		private static bool IsNumericType(Type type)
		{
			TypeCode code = Type.GetTypeCode(Nullable.GetUnderlyingType(type) ?? type);
			// Relies on TypeCode order: SByte through Decimal are the numeric codes, so bool and
			// char are not numbers.
			return code >= TypeCode.SByte && code <= TypeCode.Decimal;
		}

		private static bool IsIntegralType(Type type)
		{
			TypeCode code = Type.GetTypeCode(Nullable.GetUnderlyingType(type) ?? type);
			// SByte through UInt64 are the integer codes.
			return code >= TypeCode.SByte && code <= TypeCode.UInt64;
		}

		private static decimal Number(object value)
		{
			if (IsNumber(value))
				return Convert.ToDecimal(value, Invariant);
			string text = value as string;
			decimal number;
			if (text != null && decimal.TryParse(text.Trim(), NumberStyles.Float, Invariant, out number))
				return number;
			throw Error("The value '" + Text(value) + "' (" + value.GetType().Name + ") is not a number.");
		}

		private static int Integer(object value)
		{
			// Truncates toward zero: 2.9 gives 2, and -2.9 gives -2.
			decimal number = decimal.Truncate(Number(value));
			if (number < int.MinValue || number > int.MaxValue)
				throw CannotConvert(value, typeof(int));
			return (int)number;
		}

		private static string Text(object value)
		{
			if (value == null)
				return null;
			string text = value as string;
			if (text != null)
				return text;
			if (value is DateTime)
			{
				DateTime date = (DateTime)value;
				// Midnight values print as a date only.
				return date.ToString(date.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss.FFFFFFF", Invariant);
			}
			if (value is bool)
				return (bool)value ? "true" : "false";
			// "R" prints a double so that it parses back to the same value.
			if (value is double)
				return ((double)value).ToString("R", Invariant);
			if (value is float)
				return ((float)value).ToString("R", Invariant);
			IFormattable formattable = value as IFormattable;
			return formattable != null ? formattable.ToString(null, Invariant) : value.ToString();
		}

		private static object Arithmetic(BinaryOperation operation, object a, object b)
		{
			if (a == null || b == null)
				return null;
			// + with a string operand concatenates: '1' + 2 gives '12', not 3.
			if (operation == BinaryOperation.Add && (a is string || b is string || a is char || b is char))
				return Text(a) + Text(b);
			bool division = operation == BinaryOperation.Divide || operation == BinaryOperation.Modulo;
			if (IsIntegral(a) && IsIntegral(b))
			{
				// Integers work in long with checked overflow; division truncates, so 7 / 2 is 3.
				long x = Convert.ToInt64(a, Invariant), y = Convert.ToInt64(b, Invariant);
				if (division && y == 0)
					throw Error("Division by zero.");
				return operation == BinaryOperation.Add ? checked(x + y) : operation == BinaryOperation.Subtract ? checked(x - y)
					: operation == BinaryOperation.Multiply ? checked(x * y) : operation == BinaryOperation.Divide ? x / y : x % y;
			}
			// Everything else, doubles included, works in decimal: 7 / 2.0 is 3.5, and a double
			// beyond decimal's range throws.
			decimal m = Number(a), n = Number(b);
			if (division && n == 0)
				throw Error("Division by zero.");
			return operation == BinaryOperation.Add ? m + n : operation == BinaryOperation.Subtract ? m - n
				: operation == BinaryOperation.Multiply ? m * n : operation == BinaryOperation.Divide ? m / n : m % n;
		}

		private static Type ArithmeticType(BinaryOperation operation, Type left, Type right)
		{
			if (operation == BinaryOperation.Add && (left == typeof(string) || right == typeof(string)))
				return typeof(string);
			// A string in any other arithmetic is parsed as a number, hence decimal.
			if (IsFractional(left) || IsFractional(right) || left == typeof(string) || right == typeof(string))
				return typeof(decimal);
			// Unknown on both sides stays unknown.
			return (left == null || left == typeof(object)) && (right == null || right == typeof(object)) ? null : typeof(long);
		}

		private static bool IsFractional(Type type)
		{
			return type != null && IsNumericType(type) && !IsIntegralType(type);
		}

		private static object Negate(object value)
		{
			if (value == null)
				return null;
			if (IsIntegral(value))
				return checked(-Convert.ToInt64(value, Invariant));
			if (value is double || value is float)
				return -Convert.ToDouble(value, Invariant);
			return -Number(value);
		}

		private static Type SumType(Type type)
		{
			if (type == null || type == typeof(object))
				return null;
			if (IsIntegralType(type))
				return typeof(long);
			return type == typeof(double) || type == typeof(float) ? typeof(double) : typeof(decimal);
		}

		private static Type NumericType(Type type)
		{
			if (type == null || type == typeof(object))
				return null;
			return IsNumericType(type) ? Nullable.GetUnderlyingType(type) ?? type : typeof(decimal);
		}

		// The type of a column whose values come from expressions of the two types.
		private static Type Unify(Type a, Type b)
		{
			// null means unknown and yields the other type. Two integral types give long, other
			// numeric pairs give decimal, and anything else gives object.
			if (a == null || a == b)
				return b;
			if (b == null)
				return a;
			if (IsIntegralType(a) && IsIntegralType(b))
				return typeof(long);
			if (IsNumericType(a) && IsNumericType(b))
				return typeof(decimal);
			return typeof(object);
		}

		private static int? Compare(object a, object b)
		{
			if (a == null || b == null || a is DBNull || b is DBNull)
				return null;
			return CompareValues(a, b);
		}

		// Numbers by value, strings case-insensitively, a string against another type converted to that type.
		private static int CompareValues(object a, object b)
		{
			if (a is char)
				a = a.ToString();
			if (b is char)
				b = b.ToString();
			string x = a as string, y = b as string;
			if (x != null && y != null)
				return string.Compare(x, y, StringComparison.OrdinalIgnoreCase);
			if (x != null || y != null)
			{
				// A string against a non-string is converted to the other's type; if it does not
				// convert, both sides compare as text.
				object converted = x != null ? ConvertText(x, b) : ConvertText(y, a);
				if (converted == null)
					return string.Compare(Text(a), Text(b), StringComparison.OrdinalIgnoreCase);
				if (x != null)
					a = converted;
				else
					b = converted;
			}
			// Booleans against numbers compare as 1 and 0.
			if (a is bool && IsNumber(b))
				a = (bool)a ? 1 : 0;
			else if (b is bool && IsNumber(a))
				b = (bool)b ? 1 : 0;
			if (IsNumber(a) && IsNumber(b))
				return CompareNumbers(a, b);
			// DateTimeOffset against DateTime compares clock times, ignoring the offset.
			if (a is DateTimeOffset && b is DateTime)
				a = ((DateTimeOffset)a).DateTime;
			else if (b is DateTimeOffset && a is DateTime)
				b = ((DateTimeOffset)b).DateTime;
			if (a.GetType() == b.GetType() && a is IComparable)
				return ((IComparable)a).CompareTo(b);
			// Different types with no conversion compare as text.
			return string.Compare(Text(a), Text(b), StringComparison.OrdinalIgnoreCase);
		}

		private static int CompareNumbers(object a, object b)
		{
			// ulong is left out because values above long.MaxValue would overflow ToInt64.
			if (IsIntegral(a) && IsIntegral(b) && !(a is ulong) && !(b is ulong))
				return Convert.ToInt64(a, Invariant).CompareTo(Convert.ToInt64(b, Invariant));
			if (!(a is double || a is float || b is double || b is float))
				return decimal.Compare(Convert.ToDecimal(a, Invariant), Convert.ToDecimal(b, Invariant));
			double p = Convert.ToDouble(a, Invariant), q = Convert.ToDouble(b, Invariant);
			// A double within decimal's range compares as a decimal rounded to 15 significant
			// digits, so 0.1 equals 0.1m. NaN and larger magnitudes compare as doubles.
			if (double.IsNaN(p) || double.IsNaN(q) || Math.Abs(p) >= 7.9e28 || Math.Abs(q) >= 7.9e28)
				return p.CompareTo(q);
			return decimal.Compare(Convert.ToDecimal(a, Invariant), Convert.ToDecimal(b, Invariant));
		}

		// A string converted to the type of the other operand of a comparison; null when it does not convert.
		private static object ConvertText(string text, object other)
		{
			text = text.Trim();
			if (IsNumber(other))
			{
				decimal number;
				double real;
				// Decimal is tried first for exactness; double catches text beyond decimal's
				// range, such as 1e30.
				if (decimal.TryParse(text, NumberStyles.Float, Invariant, out number))
					return number;
				return double.TryParse(text, NumberStyles.Float, Invariant, out real) ? (object)real : null;
			}
			if (other is DateTime || other is DateTimeOffset)
			{
				DateTime date;
				return DateTime.TryParse(text, Invariant, DateTimeStyles.AllowWhiteSpaces, out date) ? (object)date : null;
			}
			if (other is bool)
			{
				bool flag;
				if (bool.TryParse(text, out flag))
					return flag;
				// "1" and "0" also count as booleans.
				return text == "1" ? True : text == "0" ? False : null;
			}
			return null;
		}

		// Structural equality of two expressions; column references are equal when they name the same column.
		private bool SameNode(SqlNode a, SqlNode b, Scope scope)
		{
			if (a == b)
				return true;
			if (a == null || b == null || a.GetType() != b.GetType())
				return false;
			SqlColumn x = a as SqlColumn, y = b as SqlColumn;
			if (x != null && (x.IsExpression || y.IsExpression))
				return SameNode(x.Expression ?? x, y.Expression ?? y, scope);
			if (x != null)
			{
				if (x.IsStar || y.IsStar || !string.Equals(x.Name, y.Name, StringComparison.OrdinalIgnoreCase))
					return false;
				try
				{
					// Both must resolve to the same column slot; an ambiguous name makes Resolve
					// throw and counts as different.
					Binding p = Resolve(x, scope, false), q = Resolve(y, scope, false);
					return p != null && q != null && p.Scope == q.Scope && p.Index == q.Index;
				}
				catch (EvaluateException)
				{
					return false;
				}
			}
			// Other nodes compare by their public properties through reflection: nested nodes
			// recursively, strings case-insensitively.
			foreach (PropertyInfo property in a.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
			{
				if (property.GetIndexParameters().Length > 0)
					continue;
				object p = property.GetValue(a, null), q = property.GetValue(b, null);
				if (p is SqlNode || q is SqlNode)
				{
					if (!SameNode(p as SqlNode, q as SqlNode, scope))
						return false;
				}
				else if (p is IList && q is IList)
				{
					IList l = (IList)p, r = (IList)q;
					if (l.Count != r.Count)
						return false;
					for (int i = 0; i < l.Count; i++)
						if (!(l[i] is SqlNode ? SameNode((SqlNode)l[i], r[i] as SqlNode, scope) : Equals(l[i], r[i])))
							return false;
				}
				else if (p is string && q is string ? !string.Equals((string)p, (string)q, StringComparison.OrdinalIgnoreCase) : !Equals(p, q))
					return false;
			}
			return true;
		}

		// Whether the expression has an aggregate of its own query (subqueries have their own).
		private static bool HasAggregate(SqlNode node)
		{
			// Subqueries are skipped, since their aggregates belong to them.
			return node != null && !(node is SqlInput) && (node is SqlAggregateFunction || Children(node).Any(HasAggregate));
		}

		private static IEnumerable<SqlNode> Children(SqlNode node)
		{
			foreach (PropertyInfo property in node.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
			{
				// Indexers are skipped, as they need arguments.
				object value = property.GetIndexParameters().Length > 0 ? null : property.GetValue(node, null);
				if (value is SqlNode)
					yield return (SqlNode)value;
				else if (value is IList)
					foreach (SqlNode child in ((IList)value).OfType<SqlNode>())
						yield return child;
			}
		}

		// The type of a result column, and its values converted to that type where they differ.
		private static Type NormalizeColumn(List<object[]> rows, int column, Type type)
		{
			if (type == null)
				type = rows.Select(row => row[column]).Where(v => v != null).Select(v => v.GetType()).FirstOrDefault();
			if (type == null)
				return typeof(object);
			type = Nullable.GetUnderlyingType(type) ?? type;
			if (type == typeof(object))
				return type;
			// Tries the type, then decimal for integers. Values are rewritten only when every one
			// converts without change: a long column holding 2.5m fails as long (2.5 becomes 2)
			// and becomes decimal.
			foreach (Type candidate in IsIntegralType(type) ? new[] { type, typeof(decimal) } : new[] { type })
			{
				object[] converted = new object[rows.Count];
				bool failed = false;
				for (int i = 0; i < rows.Count && !failed; i++)
				{
					object value = rows[i][column];
					converted[i] = value;
					if (value == null || value.GetType() == candidate)
						continue;
					if (candidate == typeof(string))
						converted[i] = Text(value);
					else if (IsNumericType(candidate) && IsNumber(value))
					{
						try
						{
							converted[i] = Convert.ChangeType(value, candidate, Invariant);
							failed = CompareNumbers(converted[i], value) != 0;
						}
						catch (OverflowException)
						{
							failed = true;
						}
					}
					else
						failed = true;
				}
				// A value that is not numeric, or that changes on conversion, rules the candidate
				// out. When none fits, the column is object and keeps its values.
				if (failed)
					continue;
				for (int i = 0; i < rows.Count; i++)
					rows[i][column] = converted[i];
				return candidate;
			}
			return typeof(object);
		}
	}
}
