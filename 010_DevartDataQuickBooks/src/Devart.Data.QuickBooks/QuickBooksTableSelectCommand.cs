using System;
using System.Data;
using System.Data.Common;
using Devart.Connectivity;
using Devart.Connectivity.Sql;
using Devart.Connectivity.Sql.Expressions;

namespace Devart.Data.QuickBooks
{
	// Sends a one-table select as a QuickBooks query and reads the answer a page at a time.
	internal sealed class QuickBooksTableSelectCommand : TableSelectCommand
	{
		private readonly IQuickBooksGateway gateway;
		private readonly SqlSelect select;

		public QuickBooksTableSelectCommand(IQuickBooksGateway gateway, SqlSelect select)
		{
			this.gateway = gateway;
			this.select = select;
		}

		/// <summary>
		/// The FROM clause must be a single SqlTable, and the gateway must also be a
		/// ConnectionContext, or the casts throw.
		/// </summary>
		public override DbDataReader Execute(CompiledStatement statement)
		{
			ConnectionContext connection = (ConnectionContext)gateway;
			RecurringTransactionTable table = (RecurringTransactionTable)connection.QueryShema.GetTable(((SqlTable)select.From).Name);
			DmlCommand command = StatementBuilder.BuildSelect(table, select, statement);
			ResultNodeCollection nodes = new ResultNodeCollection();
			foreach (SqlColumn column in select.Columns)
			{
				if (column.IsStar)
					nodes.AddRange(ResultNodeFactory.Create(table.Columns));
				else if (column.IsExpression)
					nodes.Add(new ResultNode { Name = column.Alias ?? "Expr" + (nodes.Count + 1), DbType = DbType.Int32, IsCount = true });
				else
				{
					ColumnMetadata metadata = table.GetColumn(column.Name);
					nodes.Add(new ResultNode { Name = column.Alias ?? metadata.GetName(), ColumnName = metadata.GetName(), DbType = metadata.GetDbType(), Column = metadata });
				}
			}
			// Child tables are read through LineItemReader; all other tables through
			// PagedQueryReader.
			if (table.IsChildTable())
				return new LineItemReader(command, statement, table, connection, nodes);
			return new PagedQueryReader(command, statement, table, connection, nodes);
		}
	}
}
