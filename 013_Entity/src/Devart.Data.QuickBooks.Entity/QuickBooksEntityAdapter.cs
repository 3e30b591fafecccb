/*
 * A connection wrapper for QuickBooks. It builds on SqlConnectionWrapper either from a connection
 * string or from an existing connection. Its commands are QuickBooksSqlCommand objects bound to
 * the inner connection, and it does not support command wrappers.
 */
namespace Devart.Data.QuickBooks.Entity
{
  using System;
  using System.Data.Common;
  using Devart.Common;
  using Devart.Common.Entity;

  internal class QuickBooksEntityAdapter : SqlConnectionWrapper, IQuickBooksConnectionAdapter
  {
    public QuickBooksEntityAdapter(string connString)
      : base(connString)
    {
    }

    public QuickBooksEntityAdapter(DbConnection connection)
      : base(connection)
    {
    }

    protected override DbConnection CreateInnerConnection() => new QuickBooksConnection();

    protected override DbCommand CreateDbCommand()
    {
      QuickBooksSqlCommand command = new QuickBooksSqlCommand();
      // The inner connection must be a QuickBooksConnection; any other type passed to the
      // DbConnection constructor makes this cast throw InvalidCastException.
      command.Connection = (QuickBooksConnection) this.GetInnerConnection();
      return command;
    }

    protected override CommandWrapperBase CreateCommandWrapper(DbCommandBase command)
    {
      throw new NotSupportedException();
    }

    QuickBooksConnection IQuickBooksConnectionAdapter.Connection => (QuickBooksConnection) this.GetInnerConnection();
  }
}
