/*
 * Wraps a provider transaction so that it reports a CloudDbConnection as its connection. Isolation
 * level, commit and rollback are passed straight to the wrapped transaction. Dispose clears both
 * references, so these members only work before disposal.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.Logging;
using Devart.Common;

namespace Devart.Common.Entity
{
	internal class ConnectionTransaction : DbTransaction, IDisposable
    {
		private CloudDbConnection connection;
		private DbTransaction internalTransaction;

		public ConnectionTransaction(CloudDbConnection connection, DbTransaction internalTransaction)
		{
			ArgumentChecker.CheckArgumentNull(connection, "connection");
			ArgumentChecker.CheckArgumentNull(internalTransaction, "internalTransaction");

			this.connection = connection;
			this.SetInternalTransaction(internalTransaction);
		}

		public override IsolationLevel IsolationLevel
		{
			get { return GetInternalTransaction().IsolationLevel; }
		}

		protected override DbConnection DbConnection
		{
			get { return this.connection; }
		}

		public override void Commit()
		{
			GetInternalTransaction().Commit();
		}

		public override void Rollback()
		{
			GetInternalTransaction().Rollback();
		}

		/// <summary>
		/// Uses new rather than override, so the field clearing runs when called through
		/// ConnectionTransaction or IDisposable, but not through a DbTransaction-typed reference.
		/// </summary>
		public new void Dispose()
		{
            base.Dispose();
            this.connection = null;
            this.SetInternalTransaction(null);
		}

		public DbTransaction GetInternalTransaction()
		{
			return this.internalTransaction;
		}

		private void SetInternalTransaction(DbTransaction value)
		{
			this.internalTransaction = value;
		}
	}
}
