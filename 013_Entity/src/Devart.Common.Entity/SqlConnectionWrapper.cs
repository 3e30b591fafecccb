/*
 * DbConnection that forwards every call to an inner provider connection. The inner connection is
 * either created by the derived class from a connection string or supplied ready-made. Commands
 * are created on the inner connection and wrapped by CreateCommandWrapper. Transactions begun here
 * are wrapped in ConnectionTransaction with this wrapper as owner, so callers see wrapper objects
 * rather than provider ones. Disposing the wrapper disposes the inner connection.
 */
namespace Devart.Common.Entity
{
  using Devart.Common;
  using Devart.Common.Entity;

  using System;
  using System.Data;
  using System.Data.Common;
  using System.Transactions;

  internal abstract class SqlConnectionWrapper : DbConnection
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private DbConnection innerConnection;

    protected abstract DbConnection CreateInnerConnection();
    protected abstract CommandWrapperBase CreateCommandWrapper(DbCommandBase command);

    /// <summary>
    /// CreateInnerConnection is called from this constructor, before any derived constructor body
    /// runs. A null string throws ArgumentNullException; an empty one is passed through.
    /// </summary>
    public SqlConnectionWrapper(string connectionString)
    {
      Guard.ThrowIfNull(connectionString, "connectionString");
      
      SetInnerConnection(CreateInnerConnection());
      GetInnerConnection().ConnectionString = connectionString;
    }

    /// <summary>
    /// The given connection object itself becomes the inner connection and is disposed along with
    /// this wrapper.
    /// </summary>
    public SqlConnectionWrapper(DbConnection connection)
    {
      Guard.ThrowIfNull(connection, "connection");

      SetInnerConnection(connection);
    }

    public override string ConnectionString
    {
      get
      {
        return GetInnerConnection().ConnectionString;
      }
      set
      {
        GetInnerConnection().ConnectionString = value;
      }
    }

    public override string Database
    {
      get
      {
        return GetInnerConnection().Database;
      }
    }

    public override string DataSource
    {
      get
      {
        return GetInnerConnection().DataSource;
      }
    }

    public override string ServerVersion
    {
      get
      {
        return GetInnerConnection().ServerVersion;
      }
    }

    public override ConnectionState State
    {
      get
      {
        return GetInnerConnection().State;
      }
    }

    public override void ChangeDatabase(String databaseName)
    {
      GetInnerConnection().ChangeDatabase(databaseName);
    }

    public override void Close()
    {
      GetInnerConnection().Close();
    }

    public override void Open()
    {
      GetInnerConnection().Open();
    }

    /// <summary>
    /// The provider transaction is started first. It is then paired with this wrapper, not with the
    /// inner connection.
    /// </summary>
    protected override DbTransaction BeginDbTransaction(System.Data.IsolationLevel isolationLevel)
    {
      return new ConnectionTransaction(this, GetInnerConnection().BeginTransaction(isolationLevel));
    }

    public override void EnlistTransaction(System.Transactions.Transaction transaction)
    {
      GetInnerConnection().EnlistTransaction(transaction);
    }

    protected override DbCommand CreateDbCommand()
    {
      // The inner connection's command must be a DbCommandBase, or the cast throws
      // InvalidCastException.
      DbCommandBase command = (DbCommandBase)GetInnerConnection().CreateCommand();
      return CreateCommandWrapper(command);
    }

    #region Properties
    public DbConnection GetInnerConnection()
    {
      return innerConnection;
    }

    private void SetInnerConnection(DbConnection connection)
    {
      innerConnection = connection;
    }
    #endregion

    protected override void Dispose(bool disposing)
    {
      // Base disposal runs first. The inner connection is disposed only on explicit disposal, not
      // from a finalizer.
      base.Dispose(disposing);

      if(disposing && GetInnerConnection() != null)
        GetInnerConnection().Dispose();
    }
  }
}
