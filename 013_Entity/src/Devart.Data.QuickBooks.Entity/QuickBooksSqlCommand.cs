/*
 * QuickBooks command that can carry a parsed SqlNode statement in place of command text. Its
 * readers are returned wrapped in QuickBooksDataReader.
 */
namespace Devart.Data.QuickBooks.Entity
{
  using System;
  using System.Data;
  using System.Data.Common;

  using Devart.Connectivity.Sql;
  using Devart.Connectivity.Sql.Expressions;

  using Devart.Common.Entity;

  using ICloneable = System.ICloneable;

  /// <summary>
  /// Represents a SQL statement to execute against QuickBooks.
  /// </summary>
  internal sealed class QuickBooksSqlCommand : QuickBooksCommand, ICloneable
  {
    internal QuickBooksSqlCommand()
      : base()
    {
    }

    internal QuickBooksSqlCommand(SqlNode statement)
    {
      Statement = statement;
    }

    protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
    {
      DbDataReader reader = base.ExecuteDbDataReader(behavior);
      return new QuickBooksDataReader(reader);
    }

    /// <summary>
    /// A set Statement takes precedence; without one, the base class decides what to run.
    /// </summary>
    protected override object GetStatement()
    {
      if (Statement != null)
        return Statement;

      return base.GetStatement();
    }

    #region ICloneable
    /// <summary>
    /// Clones the statement and each parameter through their own Clone methods but shares the same
    /// connection object. Of the command settings, only type, text and timeout are copied.
    /// </summary>
    public object Clone()
    {
      SqlNode statement = null;
      if (Statement != null)
        statement = (SqlNode)Statement.Clone();

      QuickBooksSqlCommand result = new QuickBooksSqlCommand(statement);

      result.Connection = Connection;
      result.CommandType = CommandType;
      result.CommandText = CommandText;
      result.CommandTimeout = CommandTimeout;

      foreach (QuickBooksParameter parameter in Parameters)
        result.Parameters.Add((QuickBooksParameter)parameter.Clone());

      return result;
    }
    #endregion

    #region Properties

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private SqlNode Statement { get; set; }

    #endregion
  }
}
