/*
 * Wraps an existing DbTransaction so that it reports a caller-supplied connection as its own,
 * while isolation level, commit and rollback go straight to the inner transaction. Both objects
 * are set in the constructor. Dispose releases the inner transaction and clears both references,
 * so IsolationLevel, Commit and Rollback then throw on the null inner transaction.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Transactions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using IsolationLevel = System.Data.IsolationLevel;

namespace Devart.Common.Entity
{
  internal class ConnectionTransaction : DbTransaction, IDisposable
  {
    private gn connection;
    private DbTransaction internalTransaction;

    public ConnectionTransaction(gn connection, DbTransaction internalTransaction)
    {
      fx.a(connection, "connection");
      fx.a(internalTransaction, "internalTransaction");
      this.connection = connection;
      this.InternalTransaction = internalTransaction;
    }

    public override IsolationLevel IsolationLevel
    {
      get
      {
        return this.InternalTransaction.IsolationLevel;
      }
    }

    protected override DbConnection DbConnection
    {
      get
      {
        // Returns the connection given to the constructor, not the inner transaction's own
        // Connection.
        return this.connection;
      }
    }

    public override void Commit()
    {
      this.InternalTransaction.Commit();
    }

    public override void Rollback()
    {
      this.InternalTransaction.Rollback();
    }

    /// <summary>
    /// The class lists IDisposable again, so using blocks reach this method. A call through a
    /// DbTransaction-typed reference runs only the base Dispose and leaves the inner transaction
    /// open.
    /// </summary>
    public new void Dispose()
    {
      base.Dispose();
      this.InternalTransaction?.Dispose();
      this.connection = null;
      this.InternalTransaction = null;
    }

    public DbTransaction InternalTransaction
    {
      get
      {
        return this.internalTransaction;
      }
      private set
      {
        this.internalTransaction = value;
      }
    }
  }
}
