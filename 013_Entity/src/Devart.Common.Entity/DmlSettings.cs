/*
 * Holds the DML generation settings that ProviderServices shares process-wide: the command
 * options, how nulls are treated on insert, identifier case sensitivity and quoting. One instance
 * is read by generation code and changed through the public setters.
 */
using System.Diagnostics;

namespace Devart.Common.Entity
{
  internal class DmlSettings : FlagBase
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private CommandOptions options;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private InsertNullBehaviour insertNullBehaviour;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool isCaseSensitive;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool isQuoted;

    /// <summary>
    /// The options object is created here, and its setter is private, so GetOptions returns this
    /// same instance for the object's whole life; callers can only change options by mutating it.
    /// </summary>
    public DmlSettings()
      : base()
    {
      SetOptions(new CommandOptions());
      SetIsCaseSensitive(false);
      SetIsQuoted(true);
      SetInsertNullBehaviour(InsertNullBehaviour.Omit);
    }

    public CommandOptions GetOptions()
    {
      return this.options;
    }

    private void SetOptions(CommandOptions value)
    {
      this.options = value;
    }

    public InsertNullBehaviour GetInsertNullBehaviour()
    {
      return this.insertNullBehaviour;
    }

    /// <summary>
    /// The setter is public so the DML configuration class can change the behaviour at run time;
    /// because ProviderServices shares one instance, a change affects every later use.
    /// </summary>
    public void SetInsertNullBehaviour(InsertNullBehaviour value)
    {
      this.insertNullBehaviour = value;
    }

    public bool GetIsCaseSensitive()
    {
      return this.isCaseSensitive;
    }

    public void SetIsCaseSensitive(bool value)
    {
      this.isCaseSensitive = value;
    }

    public bool GetIsQuoted()
    {
      return this.isQuoted;
    }

    public void SetIsQuoted(bool value)
    {
      this.isQuoted = value;
    }
  }
}
