/*
 * An abstract provider connection that delegates work to an inner connection. Assigning
 * ConnectionString parses it into options through the provider. Open builds an inner connection
 * from those options, and State reports Open only while an inner connection is held. Close
 * detaches, closes and disposes it and raises StateChange, and disposing the object calls Close.
 * Schema queries and GetInnerConnection require an open connection; commands come from the
 * provider factory and are bound to this connection.
 */
using System;
using System.Data;
using System.Data.Common;
using Devart.Common;
using Devart.Data;

namespace Devart.Data.SqlShim
{
	public abstract class SqlShimConnection : DbConnection
	{
		private readonly ProviderOptions provider;
		private string connectionString = "";
		private DbConnectionOptions options;
		private IInnerConnection innerConnection;

		internal SqlShimConnection(ProviderOptions provider)
		{
			this.provider = provider;
		}

		internal SqlShimConnection(SqlShimConnection src)
			: this(src.provider)
		{
			// The copy re-parses the source's string rather than reusing its options object.
			ConnectionString = src.ConnectionString;
		}

		public override string ConnectionString
		{
			get
			{
				return connectionString;
			}
			set
			{
				// Parsing happens on assignment, not at Open. Null or empty clears the options, so
				// a later Open throws InvalidOperationException.
				options = string.IsNullOrEmpty(value) ? null : provider.GetConnectionOptions(value);
				connectionString = value ?? "";
			}
		}

		public override ConnectionState State
		{
			get
			{
				// Only two states are reported; there is no Connecting or Broken state.
				return innerConnection == null ? ConnectionState.Closed : ConnectionState.Open;
			}
		}

		public override string Database
		{
			get
			{
				return string.Empty;
			}
		}

		public override string DataSource
		{
			get
			{
				return string.Empty;
			}
		}

		public override string ServerVersion
		{
			get
			{
				return string.Empty;
			}
		}

		internal DbConnectionOptions Options
		{
			get
			{
				return options;
			}
		}

		public override void Open()
		{
			if (options == null)
				throw new InvalidOperationException("The ConnectionString property has not been initialized.");
			Open(provider.CreateConnection(options));
		}

		// Opens the internal connection that Open() creates after its licence checks.
		internal void Open(IInnerConnection connection)
		{
			try
			{
				// If opening fails, the new connection is disposed and rethrown; the field is set
				// only after success, so State stays Closed.
				connection.Open();
			}
			catch
			{
				connection.Dispose();
				throw;
			}
			innerConnection = connection;
			OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
		}

		public override void Close()
		{
			// Closing an already closed connection returns without raising StateChange.
			if (innerConnection == null)
				return;
			IInnerConnection connection = innerConnection;
			// The field is cleared before Close and Dispose run, so State already reads Closed
			// even if either call throws.
			innerConnection = null;
			connection.Close();
			connection.Dispose();
			OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
		}

		internal IInnerConnection GetInnerConnection()
		{
			if (innerConnection == null)
				throw new InvalidOperationException("Connection must be opened.");
			return innerConnection;
		}

		public override void ChangeDatabase(string databaseName)
		{
			throw new NotSupportedException();
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			return new SqlShimTransaction(this, isolationLevel);
		}

		protected override DbCommand CreateDbCommand()
		{
			// The command comes from the connection's provider factory and is bound to this
			// connection before it is returned.
			DbCommand command = DbProviderFactory.CreateCommand();
			command.Connection = this;
			return command;
		}

		public override DataTable GetSchema()
		{
			return GetSchema("MetaDataCollections", null);
		}

		public override DataTable GetSchema(string collectionName)
		{
			return GetSchema(collectionName, null);
		}

		public override DataTable GetSchema(string collectionName, string[] restrictionValues)
		{
			return GetInnerConnection().GetSchema(collectionName, restrictionValues);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Close();
			base.Dispose(disposing);
		}
	}
}
