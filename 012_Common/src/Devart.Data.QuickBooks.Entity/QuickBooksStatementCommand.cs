using System;
using System.Data;
using System.Data.Common;
using Devart.Connectivity.Sql.Expressions;
using Devart.Data;
using Devart.Data.Expressions;
using Devart.Data.QuickBooks;

using DbConnection = System.Data.Common.DbConnection;
using DbCommand = System.Data.Common.DbCommand;
using DbParameter = System.Data.Common.DbParameter;
using DbDataReader = System.Data.Common.DbDataReader;

namespace Devart.Data.QuickBooks.Entity
{
  /// <summary>
  /// This command is built from a translated statement tree. It keeps the tree so GetStatement can
  /// return it.
  /// </summary>
  internal sealed class QuickBooksStatementCommand:
    QuickBooksCommand,
    ICloneable
  {
    #region Fields & Properties

    /// <summary>
    /// Self storage for Statement property.
    /// </summary>
    private SqlNode _statement;

    private SqlNode Statement
    {
      get { return this._statement; }
      set { this._statement = value; }
    }

    #endregion Fields & Properties

    /// <summary>
    /// Prepares command by the specified statement tree.
    /// </summary>
    /// <param name="statement">Root node of the statement tree.</param>
    internal QuickBooksStatementCommand(SqlNode statement)
    {
      #region Preconditions

      // Only this constructor assigns Statement, so this check keeps Statement non-null for every
      // instance.
      if (statement == null)
        throw new ArgumentNullException("statement");

      #endregion Preconditions

      this.Statement = statement;

      // The text is generated once, from the tree. Later changes to CommandText do not update
      // Statement, and changes to Statement do not update the text.
      this.CommandText = SQLiteGenerator.Perform(statement);
    }


    /// <summary>
    /// Executes a command against the server and builds a data reader to retrieve returned rows one by one.
    /// </summary>
    /// <param name="behavior">Describes how to process a data reader.</param>
    /// <returns>A data reader to retrieve records.</returns>
    protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
    {
      return base.ExecuteDbDataReader(behavior);
    }

    #region ICloneable Members

    /// <summary>
    /// The tree and each parameter are copied, so the clone and the original share neither. The
    /// connection is shared.
    /// </summary>
    public object Clone()
    {
      SqlNode newStatement = null;
      if (this.Statement != null)
        newStatement = (SqlNode)this.Statement.Clone();

      var clonedCommand = new QuickBooksStatementCommand(newStatement);
      clonedCommand.Connection = this.Connection;
      clonedCommand.CommandType = this.CommandType;
      // The constructor has already regenerated the text from the copied tree. This line
      // overwrites it with the source's current text, so edits made to CommandText carry over.
      clonedCommand.CommandText = this.CommandText;
      clonedCommand.CommandTimeout = this.CommandTimeout;

      // This cast assumes every parameter is a QuickBooksParameter. Any other type throws
      // InvalidCastException.
      foreach (QuickBooksParameter parameter in this.Parameters)
      {
        clonedCommand.Parameters.Add(parameter.Clone());
      }

      return clonedCommand;
    }

    #endregion

    /// <summary>
    /// Returns the translated tree in preference to whatever the base implementation would return.
    /// </summary>
    protected override object GetStatement()
    {
      if (this.Statement != null)
        return this.Statement;

      return base.GetStatement();
    }
  }

}
