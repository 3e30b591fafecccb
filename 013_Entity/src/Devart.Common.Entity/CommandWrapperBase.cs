/*
 * Adapts a provider DbCommandBase to the DbCommand API. Every property getter and setter, and
 * every execute, cancel and prepare call, is forwarded to the wrapped command. Reading results
 * goes through the CreateDataReader hook of derived classes instead. The wrapper holds the command
 * strongly until disposal: a command that has run is then kept only through a weak reference, and
 * one that never ran is disposed with the wrapper. After disposal, property access falls back to
 * the instance from ProviderCommand.GetInstance.
 */
namespace Devart.Common.Entity
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Data;
  using System.Data.Common;

  using Devart.Common;

  internal abstract class CommandWrapperBase : DbCommand, ICloneable
  {
    /// <summary>
    /// Set by ExecuteScalar and ExecuteNonQuery, and when reader creation throws. Dispose reads it
    /// to choose between disposing the inner command and keeping it only weakly.
    /// </summary>
    private bool executed;
    private DbCommandBase innerCommand;
    /// <summary>
    /// Filled only by Dispose after an execution. GetInnerCommand callers can then still reach the
    /// command while other code keeps it alive.
    /// </summary>
    private WeakReference innerCommandReference;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private List<IPrimitiveTypeMapping> parameterMetadata;

    protected abstract MappedDataReaderBase CreateDataReader(CommandBehavior behavior);
    public abstract object Clone();

    protected CommandWrapperBase(DbCommandBase command)
    {
      SetInnerCommand(command);
    }

    /// <summary>
    /// Tries the strong reference first, then the weakly held command if it has not been collected,
    /// and otherwise returns null. It is null after an unexecuted command has been disposed.
    /// </summary>
    public DbCommandBase GetInnerCommand()
    {
      if (innerCommand != null)
        return innerCommand;

      if (innerCommandReference != null && innerCommandReference.IsAlive)
        return innerCommandReference.Target as DbCommandBase;

      return null;
    }

    private void SetInnerCommand(DbCommandBase command)
    {
      innerCommand = command;
    }

    public List<IPrimitiveTypeMapping> GetParameterMetadata()
    {
      return parameterMetadata;
    }

    private DbCommandBase GetExecutingCommand()
    {
      return GetInnerCommand();
    }

    protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
    {
      try
      {
        return CreateDataReader(behavior);
      }
      catch
      {
        executed = true;
        throw;
      }
    }

    /// <summary>
    /// The flag is set before the call, so a failed execution still counts as executed when Dispose
    /// runs.
    /// </summary>
    public override object ExecuteScalar()
    {
      executed = true;
      return GetInnerCommand().ExecuteScalar();
    }

    public override int ExecuteNonQuery()
    {
      executed = true;
      DbCommandBase command = GetExecutingCommand();
      return command.ExecuteNonQuery();
    }

    /// <summary>
    /// Cancel and Prepare need a live inner command, because they do not use the GetTargetCommand
    /// fallback.
    /// </summary>
    public override void Cancel()
    {
      GetInnerCommand().Cancel();
    }

    public override void Prepare()
    {
      GetInnerCommand().Prepare();
    }

    protected override DbConnection DbConnection
    {
      get
      {
        return GetTargetCommand().Connection;
      }
      set
      {
        GetTargetCommand().Connection = value;
      }
    }

    protected override DbParameterCollection DbParameterCollection
    {
      get
      {
        return GetTargetCommand().Parameters;
      }
    }

    protected override DbTransaction DbTransaction
    {
      get
      {
        return GetTargetCommand().Transaction;
      }
      set
      {
        GetTargetCommand().Transaction = value;
      }
    }

    public override bool DesignTimeVisible
    {
      get
      {
        return GetTargetCommand().DesignTimeVisible;
      }
      set
      {
        GetTargetCommand().DesignTimeVisible = value;
      }
    }

    public override UpdateRowSource UpdatedRowSource
    {
      get
      {
        return GetTargetCommand().UpdatedRowSource;
      }
      set
      {
        GetTargetCommand().UpdatedRowSource = value;
      }
    }

    public override string CommandText
    {
      get
      {
        return GetTargetCommand().CommandText;
      }
      set
      {
        GetTargetCommand().CommandText = value;
      }
    }

    public override int CommandTimeout
    {
      get
      {
        return GetTargetCommand().CommandTimeout;
      }
      set
      {
        GetTargetCommand().CommandTimeout = value;
      }
    }

    public override CommandType CommandType
    {
      get
      {
        return GetTargetCommand().CommandType;
      }
      set
      {
        GetTargetCommand().CommandType = value;
      }
    }

    /// <summary>
    /// Keeps property reads and writes working when GetInnerCommand returns null. They then go to
    /// the ProviderCommand.GetInstance command instead of the released one.
    /// </summary>
    private DbCommand GetTargetCommand()
    {
      DbCommand command = GetInnerCommand();
      if (command != null)
        return command;

      return ProviderCommand.GetInstance();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (GetInnerCommand() != null)
        {
          base.Dispose(disposing);

          // An executed command is not disposed here but moved to a weak reference, so code that
          // still holds it keeps a usable object. A command that never ran is owned by the wrapper
          // and is disposed.
          if (executed)
          {
            innerCommandReference = new WeakReference(innerCommand);
            SetInnerCommand(null);
          }
          else
          {
            ((Component)GetInnerCommand()).Dispose();
            SetInnerCommand(null);
          }
        }
      }
    }
  }
}
