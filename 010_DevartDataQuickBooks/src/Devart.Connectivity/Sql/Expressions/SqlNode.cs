/*
 * Models SQL statements and expressions as a tree of mutable nodes. Each node reports its kind
 * through Type, so writers such as SQLiteGenerator switch on the kind instead of testing classes.
 * Inputs (tables, joins, unions and selects) derive from SqlInput and carry an alias, while
 * expressions and statements derive directly from SqlNode. SqlNode.Clone deep-copies any node by
 * walking its fields through reflection. SqlLimit and OrderItem, which are not nodes, supply their
 * own Clone so the walk can copy them too.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace Devart.Connectivity.Sql.Expressions
{
	public enum SqlNodeType
	{
		Select, Join, Union, Table, Column, Binary, Unary, Like, In, Between, Insert, Update, Delete,
		Parameter, Constant, Null, Case, Exists, Aggregate, Function, StoredProcedure
	}

	public enum BinaryOperation
	{
		Equal, NotEqual, Less, LessOrEqual, Greater, GreaterOrEqual, And, Or, Add, Subtract, Multiply, Divide, Modulo, Concat,
		/// <summary>
		/// The extra names share the values of the main ones, so code that tests either name sees
		/// the same operation.
		/// </summary>
		LessEqual = LessOrEqual, GreaterEqual = GreaterOrEqual, Substract = Subtract, Devide = Divide
	}

	public enum UnaryOperation
	{
		IsNull, IsNotNull, Not, Negate
	}

	public enum SqlDataType
	{
		Binary, Boolean, Byte, DateTime, Decimal, Double, Guid, Int16, Int32, Int64, Single, String, Time, NVarChar
	}

	public enum SqlJoinType
	{
		Inner, Cross, FullOuter, Left, Right,
		/// <summary>
		/// Join and LeftOuter are second names for Inner and Left, not separate kinds.
		/// </summary>
		Join = Inner, LeftOuter = Left
	}

	public enum SqlUnionType
	{
		Union, All, Minus, Intersect,
		/// <summary>
		/// UnionAll and Except share the values of All and Minus.
		/// </summary>
		UnionAll = All, Except = Minus
	}

	public enum SqlAggregationType
	{
		Avg, Count, Min, Max, Sum,
		Average = Avg
	}

	// A node of the SQL tree. Clone() copies the whole subtree.
	public abstract class SqlNode : ICloneable
	{
		/// <summary>
		/// Each concrete node returns a fixed kind, so a switch on Type can cast to the matching
		/// class.
		/// </summary>
		public abstract SqlNodeType Type { get; }

		public virtual object Clone()
		{
			// MemberwiseClone gives a shallow copy. The loop then replaces each field, including
			// private auto-property backing fields, with a copied value. It walks up the class
			// chain because GetFields with DeclaredOnly returns the fields of one class only.
			SqlNode copy = (SqlNode)MemberwiseClone();
			for (Type type = GetType(); type != typeof(object); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					field.SetValue(copy, CloneValue(field.GetValue(this)));
			return copy;
		}

		private static object CloneValue(object value)
		{
			// Nodes, limits and order items are copied through their own Clone, which recurses
			// into their children.
			if (value is SqlNode || value is SqlLimit || value is OrderItem)
				return ((ICloneable)value).Clone();
			IList list = value as IList;
			// Arrays and anything that is not a list, such as strings and enum values, are kept as
			// the same reference or value.
			if (list == null || value is Array)
				return value;
			// A list is rebuilt as a new instance of the same runtime type, which needs a
			// parameterless constructor, and each item is copied in turn. A List<SqlNode> of three
			// nodes therefore yields a new list of three copies.
			IList copy = (IList)Activator.CreateInstance(value.GetType());
			foreach (object item in list)
				copy.Add(CloneValue(item));
			return copy;
		}
	}

	public abstract class SqlInput : SqlNode
	{
		/// <summary>
		/// In the generated FROM text the alias follows the input as AS "alias", but joins do not
		/// write it.
		/// </summary>
		public string Alias { get; set; }

		public bool Scoped { get; set; }
	}

	public class SqlTable : SqlInput
	{
		public SqlTable()
		{
			// Tables start with Scoped set, while the other inputs leave it false until it is set.
			Scoped = true;
		}

		public SqlTable(string name)
			: this()
		{
			Name = name;
		}

		public string Name { get; set; }

		public override SqlNodeType Type
		{
			get { return SqlNodeType.Table; }
		}
	}

	public class SqlJoin : SqlInput
	{
		public SqlJoinType JoinType { get; set; }

		public SqlInput Left { get; set; }

		public SqlInput Right { get; set; }

		public SqlNode Condition { get; set; }

		public override SqlNodeType Type
		{
			get { return SqlNodeType.Join; }
		}
	}

	public class SqlUnion : SqlInput
	{
		public SqlUnionType UnionType { get; set; }

		public SqlInput Left { get; set; }

		public SqlInput Right { get; set; }

		public override SqlNodeType Type
		{
			get { return SqlNodeType.Union; }
		}
	}

	public sealed class SqlLimit : ICloneable
	{
		/// <summary>
		/// Count and Offset may each be null, and the generator writes only the parts that are
		/// present.
		/// </summary>
		public SqlNode Count { get; set; }

		public SqlNode Offset { get; set; }

		public object Clone()
		{
			// Each part is cloned only when it is present, so a limit with no offset copies as a
			// limit with no offset.
			return new SqlLimit { Count = Count == null ? null : (SqlNode)Count.Clone(), Offset = Offset == null ? null : (SqlNode)Offset.Clone() };
		}
	}

	public sealed class OrderItem : ICloneable
	{
		public OrderItem(SqlNode argument, bool ascending)
		{
			Argument = argument;
			Ascending = ascending;
		}

		public SqlNode Argument { get; set; }

		public bool Ascending { get; set; }

		public object Clone()
		{
			// The argument is copied as well, so the clone shares no node with the source.
			return new OrderItem((SqlNode)Argument.Clone(), Ascending);
		}
	}

	public class SqlSelect : SqlInput
	{
		/// <summary>
		/// The lists start empty, and the setters below turn null into a new empty list. Columns,
		/// GroupBy and OrderBy are therefore never null, and the Has properties need no null check.
		/// </summary>
		private List<SqlColumn> columns = new List<SqlColumn>();
		private List<SqlNode> groupBy = new List<SqlNode>();
		private List<OrderItem> orderBy = new List<OrderItem>();

		public List<SqlColumn> Columns
		{
			get { return columns; }
			set { columns = value ?? new List<SqlColumn>(); }
		}

		public SqlInput From { get; set; }

		public SqlNode Where { get; set; }

		public List<SqlNode> GroupBy
		{
			get { return groupBy; }
			set { groupBy = value ?? new List<SqlNode>(); }
		}

		public SqlNode Having { get; set; }

		public List<OrderItem> OrderBy
		{
			get { return orderBy; }
			set { orderBy = value ?? new List<OrderItem>(); }
		}

		public SqlLimit Limit { get; set; }

		public bool IsDistinct { get; set; }

		/// <summary>
		/// False for a select with no columns, which the generator writes as SELECT *.
		/// </summary>
		public bool HasColumns
		{
			get { return columns.Count > 0; }
		}

		public bool HasGroupBy
		{
			get { return groupBy.Count > 0; }
		}

		public bool HasOrderBy
		{
			get { return orderBy.Count > 0; }
		}

		public void AddColumn(SqlColumn column)
		{
			columns.Add(column);
		}

		public void AddRangeOfColumns(IEnumerable<SqlColumn> range)
		{
			columns.AddRange(range);
		}

		public void AddGroupBy(SqlNode node)
		{
			groupBy.Add(node);
		}

		public void AddOrderBy(SqlNode node, bool ascending)
		{
			orderBy.Add(new OrderItem(node, ascending));
		}

		public override SqlNodeType Type
		{
			get { return SqlNodeType.Select; }
		}
	}

	// A column reference (Name, TableName or OwnerAlias), a star (Name "*"), or a computed item of a select list (Expression).
	public class SqlColumn : SqlNode
	{
		public SqlColumn()
		{
		}

		public SqlColumn(string name)
		{
			Name = name;
		}

		public string Name { get; set; }

		public string TableName { get; set; }

		public string OwnerAlias { get; set; }

		// What qualifies the column: the translator's owner alias, else the table name the parser reads.
		public string Qualifier
		{
			get { return OwnerAlias ?? TableName; }
		}

		public string Alias { get; set; }

		public SqlNode Expression { get; set; }

		public bool IsExpression
		{
			get { return Expression != null; }
		}

		public bool IsStar
		{
			// A computed item is never a star, even when its name is *.
			get { return Expression == null && Name == "*"; }
		}

		public override SqlNodeType Type
		{
			get { return SqlNodeType.Column; }
		}
	}

	public class SqlParameter : SqlNode
	{
		public SqlParameter()
		{
		}

		public SqlParameter(string name, DbType dbType)
		{
			Name = name;
			DbType = dbType;
		}

		public string Name { get; set; }

		public DbType DbType { get; set; }

		public override SqlNodeType Type
		{
			get { return SqlNodeType.Parameter; }
		}
	}

	public class SqlConstant : SqlNode
	{
		public SqlConstant()
		{
		}

		public SqlConstant(object value)
		{
			Value = value;
		}

		/// <summary>
		/// ValueType travels with the value, but the generator formats constants by the value's
		/// runtime type and does not read it.
		/// </summary>
		public SqlConstant(object value, SqlDataType valueType)
		{
			Value = value;
			ValueType = valueType;
		}

		public object Value { get; set; }

		public SqlDataType ValueType { get; set; }

		public override SqlNodeType Type
		{
			get { return SqlNodeType.Constant; }
		}
	}

	public class SqlNull : SqlNode
	{
		public override SqlNodeType Type
		{
			get { return SqlNodeType.Null; }
		}
	}

	public class SqlBinary : SqlNode
	{
		public SqlBinary()
		{
		}

		public SqlBinary(BinaryOperation operation)
		{
			Operation = operation;
		}

		public SqlBinary(BinaryOperation operation, SqlNode left, SqlNode right)
		{
			Operation = operation;
			Left = left;
			Right = right;
		}

		public BinaryOperation Operation { get; set; }

		public SqlNode Left { get; set; }

		public SqlNode Right { get; set; }

		public override SqlNodeType Type
		{
			get { return SqlNodeType.Binary; }
		}
	}

	public class SqlUnary : SqlNode
	{
		public SqlUnary()
		{
		}

		public SqlUnary(UnaryOperation operation, SqlNode argument)
		{
			Operation = operation;
			Argument = argument;
		}

		public UnaryOperation Operation { get; set; }

		public SqlNode Argument { get; set; }

		public override SqlNodeType Type
		{
			get { return SqlNodeType.Unary; }
		}
	}

	public class SqlLike : SqlNode
	{
		public SqlNode Argument { get; set; }

		public SqlNode Pattern { get; set; }

		public SqlNode Escape { get; set; }

		public override SqlNodeType Type
		{
			get { return SqlNodeType.Like; }
		}
	}

	// Argument IN (Expressions), or Argument IN (Select).
	public class SqlIn : SqlNode
	{
		public SqlIn()
		{
		}

		/// <summary>
		/// When both expressions and select are set, the generator writes only the select.
		/// </summary>
		public SqlIn(SqlNode argument, List<SqlNode> expressions, SqlSelect select)
		{
			Argument = argument;
			Expressions = expressions;
			Select = select;
		}

		public SqlNode Argument { get; set; }

		public List<SqlNode> Expressions { get; set; }

		public SqlSelect Select { get; set; }

		public override SqlNodeType Type
		{
			get { return SqlNodeType.In; }
		}
	}

	public class SqlBetween : SqlNode
	{
		public SqlNode Argument { get; set; }

		public SqlNode Lower { get; set; }

		public SqlNode Upper { get; set; }

		public override SqlNodeType Type
		{
			get { return SqlNodeType.Between; }
		}
	}

	public class SqlCase : SqlNode
	{
		/// <summary>
		/// When and Then are parallel lists: the condition at index i gives the result at the same
		/// index, so both must grow together.
		/// </summary>
		private IList<SqlNode> when = new List<SqlNode>();
		private IList<SqlNode> then = new List<SqlNode>();

		public IList<SqlNode> When
		{
			get { return when; }
		}

		public IList<SqlNode> Then
		{
			get { return then; }
		}

		public SqlNode Else { get; set; }

		public override SqlNodeType Type
		{
			get { return SqlNodeType.Case; }
		}
	}

	public class SqlExists : SqlNode
	{
		public SqlSelect Argument { get; set; }

		public override SqlNodeType Type
		{
			get { return SqlNodeType.Exists; }
		}
	}

	// COUNT(*) has no Argument.
	public class SqlAggregateFunction : SqlNode
	{
		public SqlAggregationType AggregationType { get; set; }

		public SqlNode Argument { get; set; }

		/// <summary>
		/// Puts DISTINCT before the argument, as in COUNT(DISTINCT x).
		/// </summary>
		public bool IsDistinct { get; set; }

		public override SqlNodeType Type
		{
			get { return SqlNodeType.Aggregate; }
		}
	}

	public class SqlCoreFunction : SqlNode
	{
		public SqlCoreFunction()
		{
		}

		public SqlCoreFunction(string name)
		{
			Name = name;
		}

		public string Name { get; set; }

		/// <summary>
		/// May be null, which the generator writes as an empty argument list.
		/// </summary>
		public List<SqlNode> Arguments { get; set; }

		public override SqlNodeType Type
		{
			get { return SqlNodeType.Function; }
		}
	}

	public abstract class SqlUpdateStatementBase : SqlNode
	{
		/// <summary>
		/// Columns and Values are parallel lists: Values[i] is the value for Columns[i] in both
		/// INSERT and UPDATE text.
		/// </summary>
		private List<SqlColumn> columns = new List<SqlColumn>();
		private List<SqlNode> values = new List<SqlNode>();

		public SqlTable Table { get; set; }

		public List<SqlColumn> Columns
		{
			get { return columns; }
		}

		public List<SqlNode> Values
		{
			get { return values; }
		}

		/// <summary>
		/// Only its column list is used, as the RETURNING items.
		/// </summary>
		public SqlSelect Returning { get; set; }

		public void AddColumn(SqlColumn column)
		{
			columns.Add(column);
		}

		public void AddValue(SqlNode value)
		{
			values.Add(value);
		}
	}

	public class SqlInsert : SqlUpdateStatementBase
	{
		public override SqlNodeType Type
		{
			get { return SqlNodeType.Insert; }
		}
	}

	public class SqlUpdate : SqlUpdateStatementBase
	{
		/// <summary>
		/// A null Where writes no WHERE clause, so the update applies to every row.
		/// </summary>
		public SqlNode Where { get; set; }

		public override SqlNodeType Type
		{
			get { return SqlNodeType.Update; }
		}
	}

	public class SqlDelete : SqlNode
	{
		public SqlTable Table { get; set; }

		/// <summary>
		/// As with updates, a null Where leaves the clause out.
		/// </summary>
		public SqlNode Where { get; set; }

		public override SqlNodeType Type
		{
			get { return SqlNodeType.Delete; }
		}
	}

	// CALL name(arguments) / EXEC name arguments.
	public class SqlStoredProcedure : SqlNode
	{
		/// <summary>
		/// The arguments start empty and have no setter, so callers add to the list in call order.
		/// </summary>
		private List<SqlNode> arguments = new List<SqlNode>();

		public string Name { get; set; }

		public List<SqlNode> Arguments
		{
			get { return arguments; }
		}

		public override SqlNodeType Type
		{
			get { return SqlNodeType.StoredProcedure; }
		}
	}
}
