/*
 * A command with its own ParameterCollection, plus one shared instance that the static constructor
 * creates and GetInstance returns.
 */
using System;
using System.Data.Common;
using System.Diagnostics;

namespace Devart.Common.Entity
{
  internal class ProviderCommand : DbCommandBase, ICloneable
  {
    private ParameterCollection parameters;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static ProviderCommand instance;
    public ProviderCommand()
    {
      parameters = new ParameterCollection();
    }

    static ProviderCommand()
    {
      SetInstance(new ProviderCommand());
    }

    internal static ProviderCommand GetInstance()
    {
      return instance;
    }

    private static void SetInstance(ProviderCommand value)
    {
      instance = value;
    }

    public ParameterCollection GetParameters()
    {
      return parameters;
    }

    protected override DbParameterCollection DbParameterCollection
    {
      get { return parameters; }
    }

    /// <summary>
    /// Always reports one result.
    /// </summary>
    public override int GetResultCount()
    {
      return 1;
    }

    public override void ResetState()
    {
    }

    protected override DbConnection DbConnection {get;set;}
    protected override DbTransaction DbTransaction {get;set;}

    /// <summary>
    /// Copies only CommandText and a clone of each parameter. Every parameter must implement
    /// ICloneable or the cast throws, and the connection and transaction are not copied.
    /// </summary>
    public object Clone()
    {
      ProviderCommand obj;
      
      obj = new ProviderCommand();
      obj.CommandText = this.CommandText;
      foreach (DbParameter param in this.DbParameterCollection)
        obj.DbParameterCollection.Add(((ICloneable)param).Clone());
      return obj;
    }
  }
}
