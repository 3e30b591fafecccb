/*
 * Builds INSERT, UPDATE and DELETE commands from the schema of a select run through the attached
 * adapter. GetSchemaTable marks SyncToken as the row-version column. Together with
 * ConflictOption.CompareRowVersion, this makes the base builder match rows on key plus SyncToken
 * rather than on every original value. Parameter names and placeholders share the ':' prefix.
 * Setting DataAdapter hooks its RowUpdating event, so the base handler can put generated commands
 * into each row update.
 */
using System.Data;
using System.Data.Common;

namespace Devart.Data.QuickBooks
{
	// Makes the INSERT, UPDATE and DELETE of a one-table SELECT; UPDATE and DELETE find the row by Id and SyncToken.
	public sealed class QuickBooksCommandBuilder : DbCommandBuilder
	{
		public QuickBooksCommandBuilder()
		{
			QuotePrefix = "\"";
			QuoteSuffix = "\"";
			// CompareRowVersion uses key columns and row-version columns in the WHERE, so it
			// depends on GetSchemaTable flagging SyncToken.
			ConflictOption = ConflictOption.CompareRowVersion;
		}

		public QuickBooksCommandBuilder(QuickBooksDataAdapter adapter)
			: this()
		{
			DataAdapter = adapter;
		}

		public new QuickBooksDataAdapter DataAdapter
		{
			get { return (QuickBooksDataAdapter)base.DataAdapter; }
			set { base.DataAdapter = value; }
		}

		public new QuickBooksCommand GetInsertCommand()
		{
			return (QuickBooksCommand)base.GetInsertCommand();
		}

		public new QuickBooksCommand GetUpdateCommand()
		{
			return (QuickBooksCommand)base.GetUpdateCommand();
		}

		public new QuickBooksCommand GetDeleteCommand()
		{
			return (QuickBooksCommand)base.GetDeleteCommand();
		}

		protected override DataTable GetSchemaTable(DbCommand sourceCommand)
		{
			DataTable schema = base.GetSchemaTable(sourceCommand);
			foreach (DataRow row in schema.Rows)
				if ((string)row["BaseColumnName"] == "SyncToken")
				{
					// With AllowDBNull false, the base builder emits a plain equality for
					// SyncToken instead of a null-tolerant test.
					row["IsRowVersion"] = true;
					row["AllowDBNull"] = false;
				}
			return schema;
		}

		protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
		{
			// ProviderType holds a DbType as an int; when it is DBNull, the parameter keeps
			// whatever DbType it was created with.
			if (!(row["ProviderType"] is System.DBNull))
				parameter.DbType = (DbType)(int)row["ProviderType"];
		}

		protected override string GetParameterName(int parameterOrdinal)
		{
			// Ordinal 3 gives ":p3", the same text GetParameterPlaceholder writes into the SQL, so
			// the name and its placeholder match.
			return ":p" + parameterOrdinal;
		}

		protected override string GetParameterName(string parameterName)
		{
			return ":" + parameterName;
		}

		protected override string GetParameterPlaceholder(int parameterOrdinal)
		{
			return ":p" + parameterOrdinal;
		}

		protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
		{
			// An adapter equal to the one already held is unhooked, and any other adapter is
			// hooked, so switching adapters never leaves two subscriptions.
			if (adapter == base.DataAdapter)
				((QuickBooksDataAdapter)adapter).RowUpdating -= OnRowUpdating;
			else
				((QuickBooksDataAdapter)adapter).RowUpdating += OnRowUpdating;
		}

		private void OnRowUpdating(object sender, QuickBooksRowUpdatingEventArgs e)
		{
			// The typed event is forwarded to the base handler, which substitutes the generated
			// command for the row.
			RowUpdatingHandler(e);
		}
	}
}
