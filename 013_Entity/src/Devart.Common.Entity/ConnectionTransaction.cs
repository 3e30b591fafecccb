/*
 * Wraps a provider transaction so that its Connection reports the wrapping SqlConnectionWrapper,
 * not the inner connection. Commit, Rollback and IsolationLevel pass straight to the inner
 * transaction, and disposing also disposes that inner transaction.
 */
namespace Devart.Common.Entity
{
  using System;
  using System.Data;
  using System.Data.Common;

  /// <summary>
  /// Re-listing IDisposable binds interface calls, such as those from using blocks, to the new
  /// Dispose; a call through a DbTransaction-typed reference runs only the base Dispose and leaves
  /// both references set.
  /// </summary>
  internal class ConnectionTransaction : DbTransaction, IDisposable
  {
    private SqlConnectionWrapper connectionAdapter;

    public ConnectionTransaction(SqlConnectionWrapper connection, DbTransaction internalTransaction)
    {
      Guard.ThrowIfNull(connection, nameof (connection));
      Guard.ThrowIfNull(internalTransaction, nameof (internalTransaction));
      this.connectionAdapter = connection;
      this.InternalTransaction = internalTransaction;
    }

    public override IsolationLevel IsolationLevel => this.InternalTransaction.IsolationLevel;

    protected override DbConnection DbConnection => this.connectionAdapter;

    public override void Commit() => this.InternalTransaction.Commit();

    public override void Rollback() => this.InternalTransaction.Rollback();

    public new void Dispose()
    {
      // Disposal runs first, through Dispose(true), while InternalTransaction is still set; the
      // references are cleared only after it.
      base.Dispose();
      this.connectionAdapter = null;
      this.InternalTransaction = null;
    }

    protected override void Dispose(bool disposing)
    {
      // Once the references are cleared, a repeated Dispose finds null here and skips the inner
      // transaction.
      if (disposing && this.InternalTransaction != null)
        this.InternalTransaction.Dispose();
      base.Dispose(disposing);
    }

    public DbTransaction InternalTransaction { get; private set; }
  }
}
