/*
 * Gives DbDataAdapter QuickBooks-typed commands, events and event arguments. The typed command
 * properties cast the base properties, so a command of another provider stored there makes the
 * getter throw InvalidCastException. During Update, the base class asks CreateRowUpdatingEvent and
 * CreateRowUpdatedEvent for argument objects and passes them to OnRowUpdating and OnRowUpdated.
 * These casts to the typed arguments succeed because the create methods return exactly those
 * types. Handlers are kept in the component's Events list under two static keys, and
 * QuickBooksCommandBuilder subscribes to RowUpdating this way.
 */
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Data;
using System.Data.Common;

namespace Devart.Data.QuickBooks
{
	[
	Designer("Devart.Data.QuickBooks.Design.QuickBooksDataAdapterDesigner, Devart.Data.QuickBooks.Design"),
	DesignerSerializer("Devart.Data.QuickBooks.Design.QuickBooksDataAdapterSerializer, Devart.Data.QuickBooks.Design", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design"),
	ToolboxItem(true)
	]
	public sealed class QuickBooksDataAdapter : DbDataAdapter
	{
		/// <summary>
		/// Keys are shared by all instances; each adapter's own Events list holds its handlers
		/// under them.
		/// </summary>
		private static readonly object EventRowUpdating = new object();
		private static readonly object EventRowUpdated = new object();

		public QuickBooksDataAdapter()
		{
		}

		public QuickBooksDataAdapter(QuickBooksCommand selectCommand)
		{
			SelectCommand = selectCommand;
		}

		/// <summary>
		/// The text and connection become a new command, which becomes SelectCommand.
		/// </summary>
		public QuickBooksDataAdapter(string selectCommandText, QuickBooksConnection connection)
			: this(new QuickBooksCommand(selectCommandText, connection))
		{
		}

		/// <summary>
		/// Each call parses the string into its own new connection, used only by this adapter's
		/// select command.
		/// </summary>
		public QuickBooksDataAdapter(string selectCommandText, string connectionString)
			: this(selectCommandText, new QuickBooksConnection(connectionString))
		{
		}

		[Editor("Devart.Data.QuickBooks.Design.QuickBooksCommandEditor, Devart.Data.QuickBooks.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		public new QuickBooksCommand SelectCommand
		{
			get { return (QuickBooksCommand)base.SelectCommand; }
			set { base.SelectCommand = value; }
		}

		[Editor("Devart.Data.QuickBooks.Design.QuickBooksCommandEditor, Devart.Data.QuickBooks.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		public new QuickBooksCommand InsertCommand
		{
			get { return (QuickBooksCommand)base.InsertCommand; }
			set { base.InsertCommand = value; }
		}

		[Editor("Devart.Data.QuickBooks.Design.QuickBooksCommandEditor, Devart.Data.QuickBooks.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		public new QuickBooksCommand UpdateCommand
		{
			get { return (QuickBooksCommand)base.UpdateCommand; }
			set { base.UpdateCommand = value; }
		}

		[Editor("Devart.Data.QuickBooks.Design.QuickBooksCommandEditor, Devart.Data.QuickBooks.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		public new QuickBooksCommand DeleteCommand
		{
			get { return (QuickBooksCommand)base.DeleteCommand; }
			set { base.DeleteCommand = value; }
		}

		public event QuickBooksRowUpdatingEventHandler RowUpdating
		{
			add { Events.AddHandler(EventRowUpdating, value); }
			remove { Events.RemoveHandler(EventRowUpdating, value); }
		}

		public event QuickBooksRowUpdatedEventHandler RowUpdated
		{
			add { Events.AddHandler(EventRowUpdated, value); }
			remove { Events.RemoveHandler(EventRowUpdated, value); }
		}

		protected override RowUpdatingEventArgs CreateRowUpdatingEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
		{
			// Returning the typed arguments is what lets OnRowUpdating and a typed Command
			// property cast without failing.
			return new QuickBooksRowUpdatingEventArgs(dataRow, command, statementType, tableMapping);
		}

		protected override RowUpdatedEventArgs CreateRowUpdatedEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
		{
			return new QuickBooksRowUpdatedEventArgs(dataRow, command, statementType, tableMapping);
		}

		protected override void OnRowUpdating(RowUpdatingEventArgs value)
		{
			// The handler is fetched when the event is raised; with no subscribers it is null and
			// nothing runs.
			QuickBooksRowUpdatingEventHandler handler = (QuickBooksRowUpdatingEventHandler)Events[EventRowUpdating];
			if (handler != null)
				handler(this, (QuickBooksRowUpdatingEventArgs)value);
		}

		protected override void OnRowUpdated(RowUpdatedEventArgs value)
		{
			QuickBooksRowUpdatedEventHandler handler = (QuickBooksRowUpdatedEventHandler)Events[EventRowUpdated];
			if (handler != null)
				handler(this, (QuickBooksRowUpdatedEventArgs)value);
		}
	}

	/// <summary>
	/// A RowUpdating handler can replace the command through the typed Command setter, which
	/// accepts only a QuickBooksCommand.
	/// </summary>
	public sealed class QuickBooksRowUpdatingEventArgs : RowUpdatingEventArgs
	{
		public QuickBooksRowUpdatingEventArgs(DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
			: base(row, command, statementType, tableMapping)
		{
		}

		public new QuickBooksCommand Command
		{
			get { return (QuickBooksCommand)base.Command; }
			set { base.Command = value; }
		}
	}

	public sealed class QuickBooksRowUpdatedEventArgs : RowUpdatedEventArgs
	{
		public QuickBooksRowUpdatedEventArgs(DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
			: base(row, command, statementType, tableMapping)
		{
		}

		/// <summary>
		/// Read-only, because the base RowUpdatedEventArgs.Command has no setter.
		/// </summary>
		public new QuickBooksCommand Command
		{
			get { return (QuickBooksCommand)base.Command; }
		}
	}
}
