using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using Devart.Connectivity;
using Devart.Connectivity.Sql;
using Devart.Connectivity.Sql.Expressions;
using Devart.Connectivity.Sql.Internal.Parser;
using Devart.Data;

namespace Devart.Data.QuickBooks
{
	/// <summary>
	/// Parses CommandText into a SQL tree and runs it against the connection's inner context.
	/// </summary>
	public class QuickBooksCommand : SqlShimCommand
	{
		private QuickBooksConnection connection;
		private readonly QuickBooksParameterCollection parameters = new QuickBooksParameterCollection();
		private string parsedText;
		private SqlNode parsed;

		public QuickBooksCommand()
		{
		}

		public QuickBooksCommand(string commandText, QuickBooksConnection connection)
		{
			CommandText = commandText;
			Connection = connection;
		}

		[Editor("Devart.Data.QuickBooks.Design.QuickBooksConnectionEditor, Devart.Data.QuickBooks.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		public new QuickBooksConnection Connection
		{
			get { return connection; }
			set { connection = value; }
		}

		[Editor("Devart.Data.QuickBooks.Design.QuickBooksCommandParametersEditor, Devart.Data.QuickBooks.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		public new QuickBooksParameterCollection Parameters
		{
			get { return parameters; }
		}

		[Editor("Devart.Data.QuickBooks.Design.QuickBooksCommandTextEditor, Devart.Data.QuickBooks.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		public override string CommandText
		{
			get { return base.CommandText; }
			set { base.CommandText = value; }
		}

		[Editor("Devart.Data.QuickBooks.Design.QuickBooksCommandTypeEditor, Devart.Data.QuickBooks.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		public override CommandType CommandType
		{
			get { return base.CommandType; }
			set { base.CommandType = value; }
		}

		protected override DbConnection DbConnection
		{
			get { return connection; }
			set { connection = (QuickBooksConnection)value; }
		}

		protected override DbParameterCollection DbParameterCollection
		{
			get { return parameters; }
		}

		protected override DbTransaction DbTransaction { get; set; }

		protected override DbParameter CreateDbParameter()
		{
			return new QuickBooksParameter();
		}

		// The statement to run: the parsed CommandText, or for a stored procedure its name with the parameters as arguments.
		protected override object GetStatement()
		{
			if (CommandType == CommandType.StoredProcedure)
			{
				SqlStoredProcedure procedure = new SqlStoredProcedure { Name = CommandText.Trim() };
				// Only Input and InputOutput parameters become arguments. Output and ReturnValue
				// parameters are not passed.
				foreach (QuickBooksParameter parameter in parameters)
					if (parameter.Direction == ParameterDirection.Input || parameter.Direction == ParameterDirection.InputOutput)
						procedure.Arguments.Add(new SqlParameter(parameter.ParameterName, parameter.DbType));
				return procedure;
			}
			// The parse is cached and only repeated when CommandText changes. The stored-procedure
			// tree above is rebuilt on every call.
			if (parsed == null || parsedText != CommandText)
			{
				try
				{
					parsed = new DefiningQueryParser().Parse(CommandText);
				}
				catch (SyntaxErrorException e)
				{
					// Syntax errors reach the caller as QuickBooksException.
					throw new QuickBooksException(e.Message, e);
				}
				parsedText = CommandText;
			}
			return parsed;
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			if (connection == null)
				throw new InvalidOperationException("The Connection property has not been initialized.");
			ConnectionContext context = (ConnectionContext)connection.GetInnerConnection();
			SqlNode statement = (SqlNode)GetStatement();
			CompiledStatement values = Bind(statement);
			try
			{
				switch (statement.Type)
				{
					case SqlNodeType.Select:
						// The caller's behavior is not passed on; queries always read with
						// CommandBehavior.Default.
						return new ActiveFilterSelectRewriter(context, (SqlSelect)statement, true).GetDataReader(values, CommandBehavior.Default);
					case SqlNodeType.Union:
						return new ActiveFilterSelectRewriter(context, (SqlUnion)statement, false).GetDataReader(values, CommandBehavior.Default);
					case SqlNodeType.StoredProcedure:
						// SchemaOnly is the only behavior flag used, and only for stored
						// procedures.
						return new QuickBooksStoredProcedure(context, (SqlStoredProcedure)statement) { OverridePreparation = (behavior & CommandBehavior.SchemaOnly) != 0 }.Execute(values);
					case SqlNodeType.Insert:
					case SqlNodeType.Update:
					case SqlNodeType.Delete:
						return StatementExecutor.Run(context, statement, values);
					default:
						throw new NotSupportedException(string.Format("{0} statements are not supported.", statement.Type));
				}
			}
			catch (DataException e)
			{
				// Only DataException is wrapped. Other exceptions, including
				// NotSupportedException, pass through unchanged.
				throw new QuickBooksException(e.Message, e);
			}
		}

		// The values of the statement's parameters: ":p", "@p" and "p" name the same parameter; "?n" is the n-th.
		private CompiledStatement Bind(SqlNode statement)
		{
			CompiledStatement values = SqlCompiler.Compile(statement);
			for (int i = 0; i < values.Count; i++)
			{
				CompiledStatement.Parameter node = values.GetParameter(i);
				int position;
				// "?n" is 1-based: "?1" maps to parameters[0], and "?0" gives -1 and fails below.
				// Text after "?" that is not a number falls back to lookup by name.
				int index = node.Name.StartsWith("?") && int.TryParse(node.Name.Substring(1), out position) ? position - 1 : parameters.IndexOf(node.Name);
				if (index < 0 || index >= parameters.Count)
					throw new QuickBooksException(string.Format("Parameter '{0}' is missing.", node.Name));
				node.DbType = parameters[index].DbType;
				// A null Value is bound as DBNull.
				node.Value = parameters[index].Value ?? DBNull.Value;
			}
			return values;
		}
	}
}
