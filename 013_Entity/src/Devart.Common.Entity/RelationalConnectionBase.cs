/*
 * EF Core relational connection base. At construction it records whether the options supplied an
 * external DbConnection, and on Dispose it disposes the SqlConnectionWrapper only when they did
 * not. Transactions handed in by callers are wrapped in ConnectionTransaction, bound to the
 * current connection wrapper.
 */
namespace Devart.Common.Entity
{
  using System.Data.Common;

  using Microsoft.EntityFrameworkCore.Infrastructure;
  using Microsoft.EntityFrameworkCore.Storage;

  internal abstract class RelationalConnectionBase : RelationalConnection
  {
    private bool hasExternalConnection = false;

    protected abstract RelationalOptionsExtension FindOptionsExtension(IDbContextOptions options);

    /// <summary>
    /// ApplyOptions runs from this base constructor. Overrides of FindOptionsExtension and
    /// ApplyExtension therefore execute before any derived constructor body.
    /// </summary>
    public RelationalConnectionBase(RelationalConnectionDependencies dependencies)
      : base(dependencies)
    {
      ApplyOptions(dependencies.ContextOptions);
    }

    private void ApplyOptions(IDbContextOptions options)
    {
      RelationalOptionsExtension extension = FindOptionsExtension(options);
      if (extension != null)
        ApplyExtension(extension);
    }

    protected virtual void ApplyExtension(RelationalOptionsExtension extension)
    {
      hasExternalConnection = extension.Connection != null;
    }

    /// <summary>
    /// DbConnection must be a SqlConnectionWrapper, or the cast throws InvalidCastException. A null
    /// transaction is passed straight to the base.
    /// </summary>
    public override IDbContextTransaction UseTransaction(DbTransaction internalTransaction)
    {
      if (internalTransaction != null)
      {
        SqlConnectionWrapper connection = (SqlConnectionWrapper)DbConnection;
        ConnectionTransaction transaction = new ConnectionTransaction(connection, internalTransaction);
        return base.UseTransaction(transaction);
      }

      return base.UseTransaction(null);
    }

    /// <summary>
    /// An external connection belongs to the caller and is left for the caller to dispose.
    /// </summary>
    public override void Dispose()
    {
      if (!hasExternalConnection)
      {
        SqlConnectionWrapper connection = (SqlConnectionWrapper)DbConnection;
        connection.Dispose();
      }

      base.Dispose();
    }

    public override DbConnection DbConnection
    {
      get
      {
        return base.DbConnection;
      }
    }

    public override bool IsMultipleActiveResultSetsEnabled
    {
      get
      {
        return true;
      }
    }
  }
}
