/*
 * A command object that keeps its parameters in a ParameterCollection and its connection and
 * transaction in plain fields, with one shared instance created when the type is first used. Clone
 * copies the text and clones every parameter.
 */
using System;
using System.Data.Common;
using System.Diagnostics;
namespace Devart.Common.Entity
{
  internal class EntityDbCommand : DbCommandBase, ICloneable
  {
    private ParameterCollection parameters;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static EntityDbCommand instance;
    private DbConnection connection;
    private DbTransaction transaction;
    public EntityDbCommand() => this.parameters = new ParameterCollection();
    /// <summary>
    /// The static constructor runs once for the type, so Instance() returns the same object on
    /// every call.
    /// </summary>
    static EntityDbCommand() => EntityDbCommand.SetInstance(new EntityDbCommand());
    internal static EntityDbCommand Instance() => EntityDbCommand.instance;
    private static void SetInstance(EntityDbCommand value) => EntityDbCommand.instance = value;
    public ParameterCollection GetParameterCollection() => this.parameters;
    protected override DbParameterCollection DbParameterCollection => (DbParameterCollection) this.parameters;
    public override int GetResultSetCount() => 1;
    public override void Initialize()
    {
    }
    protected override DbConnection DbConnection
    {
      get => this.connection;
      set => this.connection = value;
    }
    protected override DbTransaction DbTransaction
    {
      get => this.transaction;
      set => this.transaction = value;
    }
    /// <summary>
    /// The copy receives CommandText and a clone of each parameter, but not the connection or the
    /// transaction. A parameter that does not implement ICloneable makes the cast throw
    /// InvalidCastException.
    /// </summary>
    public object Clone()
    {
      EntityDbCommand copy = new EntityDbCommand() { CommandText = this.CommandText };
      foreach (DbParameter dbParameter in this.GetParameterCollection())
        copy.GetParameterCollection().Add(((ICloneable) dbParameter).Clone());
      return (object) copy;
    }
  }
}
