using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Devart.Connectivity.Sql.Expressions;

namespace Devart.Connectivity.Sql
{
	internal static class SqlCompiler
	{
		// The parameters of a statement, each once, in the order they appear; their values are set before it runs.
		public static CompiledStatement Compile(SqlNode statement)
		{
			CompiledStatement compiled = new CompiledStatement();
			foreach (SqlParameter parameter in FindParameters(statement, new List<SqlParameter>()))
				compiled.SetParameter(parameter.Name, parameter.DbType, null);
			return compiled;
		}

		// The value of an expression that names no column, such as a constant argument.
		internal static object Evaluate(SqlNode expression, CompiledStatement values)
		{
			SqlSelect select = new SqlSelect();
			select.AddColumn(new SqlColumn { Expression = expression });
			return new LocalQuery(t => null, p => values.GetParameter(p.Name).Value).Execute(select).Rows[0][0];
		}

		internal static List<SqlParameter> FindParameters(object node, List<SqlParameter> found)
		{
			if (node is SqlParameter)
				found.Add((SqlParameter)node);
			else if (node is IEnumerable && !(node is string))
				foreach (object item in (IEnumerable)node)
					FindParameters(item, found);
			else if (node is SqlNode || node is SqlLimit || node is OrderItem)
				foreach (PropertyInfo property in node.GetType().GetProperties())
					if (property.GetIndexParameters().Length == 0 && !property.PropertyType.IsValueType && property.PropertyType != typeof(string))
						FindParameters(property.GetValue(node, null), found);
			return found;
		}
	}
}
