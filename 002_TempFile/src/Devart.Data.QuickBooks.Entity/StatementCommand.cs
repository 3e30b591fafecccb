/*
 * Wraps a parsed SQL statement tree in a command. The constructor keeps the tree and renders
 * CommandText from it with SQLiteGenerator.Perform, and GetStatement returns the tree instead of
 * the base's statement. Clone copies the tree, connection, settings and parameters into a new
 * command.
 */
using Devart.Common.Entity;
using Devart.Connectivity.Sql.Expressions;
using System;
using System.Data;
using System.Data.Common;
using System.Runtime.CompilerServices;
namespace Devart.Data.QuickBooks.Entity
{
  internal sealed class StatementCommand : QuickBooksCommand, ICloneable
  {
    private SqlNode statementNode;
    internal StatementCommand(SqlNode statement)
    {
      // The tree is set only here and null is rejected, so the node is never null afterwards.
      if (statement == null)
        throw new ArgumentNullException("statement");
      this.SetStatementNode(statement);
      ((DbCommand) this).CommandText = SQLiteGenerator.Perform(statement);
    }

    protected override DbDataReader ExecuteReaderCore(CommandBehavior behavior) => base.ExecuteDbDataReader(behavior);

    public object Clone()
    {
      SqlNode statement = (SqlNode) null;
      if (this.GetStatementNode() != null)
        statement = (SqlNode) this.GetStatementNode().Clone();
      StatementCommand command = new StatementCommand(statement);
      command.Connection = this.Connection;
      ((DbCommand) command).CommandType = ((DbCommand) this).CommandType;
      ((DbCommand) command).CommandText = ((DbCommand) this).CommandText;
      ((DbCommand) command).CommandTimeout = ((DbCommand) this).CommandTimeout;
      // Each parameter is cloned rather than shared, so the two commands keep separate parameter
      // collections.
      foreach (QuickBooksParameter parameter in (DbParameterCollection) this.Parameters)
        ((DbParameterCollection) command.Parameters).Add((object) ((SqlShimParameter) parameter).Clone());
      return (object) command;
    }

    [SpecialName]
    private SqlNode GetStatementNode() => this.statementNode;

    [SpecialName]
    private void SetStatementNode(SqlNode node) => this.statementNode = node;

    protected override object GetStatement()
    {
      object obj;
      if (this.GetStatementNode() != null)
        obj = (object) this.GetStatementNode();
      else
        obj = base.GetStatement();
      return obj;
    }
  }
}
