/*
 * Declares the command and parameter base types and the generic runner that calls a stored
 * procedure. Execute looks up the procedure's declared parameters and checks the argument count.
 * It then builds a fresh call in which every argument is a named parameter with the declared type
 * and a converted value. That call goes to an executor made by the subclass, which is disposed as
 * soon as Execute hands back the reader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Devart.Connectivity.Sql;
using Devart.Connectivity.Sql.Expressions;

namespace Devart.Connectivity
{
	internal abstract class StatementParameterBase
	{
		public DbType DbType { get; set; }

		public bool IsNullable { get; set; }
	}

	internal sealed class StatementParameter : StatementParameterBase
	{
	}

	internal abstract class CommandBase : IDisposable
	{
		public abstract DbDataReader Execute(CompiledStatement parameterValues);

		protected virtual void Dispose(bool disposing)
		{
		}

		/// <summary>
		/// Calls the virtual Dispose with true; subclasses release their resources by overriding
		/// Dispose(bool).
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}
	}

	internal abstract class Statement : CommandBase
	{
	}

	// Runs a stored procedure: checks its arguments against the parameters it declares, turns constant arguments into
	// parameters of the declared types, and hands the call to its executor.
	internal abstract class StatementManager<T>
	{
		/// <summary>
		/// Kept for subclasses, which reach it through the Connection property.
		/// </summary>
		private readonly T connection;
		private readonly SqlStoredProcedure node;

		protected StatementManager(T connection, SqlStoredProcedure node)
		{
			this.connection = connection;
			this.node = node;
		}

		protected T Connection
		{
			get { return connection; }
		}

		// Only the shape of the result is wanted, not its rows.
		public bool OverridePreparation { get; set; }

		// The parameters of a procedure; null when there is no such procedure.
		protected abstract List<StatementParameterBase> GetParameters(string name);

		protected abstract CommandBase CreateExecutor(SqlStoredProcedure node);

		public DbDataReader Execute(CompiledStatement values)
		{
			List<StatementParameterBase> parameters = GetParameters(node.Name);
			if (parameters == null)
				throw new EvaluateException(string.Format("Stored procedure '{0}' does not exist.", node.Name));
			// Nullable parameters are optional and count only toward the upper bound. Arguments
			// fill parameters by position, so leaving arguments out leaves the last parameters
			// unset.
			int required = parameters.FindAll(p => !p.IsNullable).Count;
			if (node.Arguments.Count < required || node.Arguments.Count > parameters.Count)
				throw new EvaluateException(string.Format("Stored procedure '{0}' takes {1} argument(s).", node.Name, required == parameters.Count ? required.ToString() : required + " to " + parameters.Count));
			SqlStoredProcedure call = new SqlStoredProcedure { Name = node.Name };
			CompiledStatement arguments = new CompiledStatement();
			for (int i = 0; i < node.Arguments.Count; i++)
			{
				SqlParameter parameter = node.Arguments[i] as SqlParameter;
				// A parameter argument takes its value from values; any other argument, such as a
				// constant, is evaluated against the same values.
				object value = parameter != null ? values.GetParameter(parameter.Name).Value : SqlCompiler.Evaluate(node.Arguments[i], values);
				// Other arguments are named by position, so a constant third argument becomes p3.
				string name = parameter != null ? parameter.Name : "p" + (i + 1);
				arguments.SetParameter(name, parameters[i].DbType, Convert(value, parameters[i].DbType));
				call.Arguments.Add(new SqlParameter(name, parameters[i].DbType));
			}
			using (CommandBase executor = CreateExecutor(call))
				return executor.Execute(arguments);
		}

		/// <summary>
		/// Null and DBNull both become null. Other values are converted with the invariant culture
		/// to the declared type, and unlisted types become strings. A value that can't be converted
		/// makes System.Convert throw.
		/// </summary>
		private static object Convert(object value, DbType dbType)
		{
			if (value == null || value is DBNull)
				return null;
			switch (dbType)
			{
				case DbType.Date:
				case DbType.DateTime:
					return System.Convert.ToDateTime(value, CultureInfo.InvariantCulture);
				case DbType.Boolean:
					return System.Convert.ToBoolean(value, CultureInfo.InvariantCulture);
				case DbType.Byte:
					return System.Convert.ToByte(value, CultureInfo.InvariantCulture);
				case DbType.Int16:
					return System.Convert.ToInt16(value, CultureInfo.InvariantCulture);
				case DbType.Int32:
					return System.Convert.ToInt32(value, CultureInfo.InvariantCulture);
				case DbType.Int64:
					return System.Convert.ToInt64(value, CultureInfo.InvariantCulture);
				case DbType.Decimal:
					return System.Convert.ToDecimal(value, CultureInfo.InvariantCulture);
				default:
					return System.Convert.ToString(value, CultureInfo.InvariantCulture);
			}
		}
	}
}
