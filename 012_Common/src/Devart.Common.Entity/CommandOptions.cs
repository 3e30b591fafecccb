/*
 * Holds per-command settings as plain get/set pairs, with no checks or links between them. The
 * constructor sets the starting state: batching, parameters and tracing off, auto-commit on, and
 * the timeout at 30.
 */
namespace Devart.Common.Entity
{
  internal class CommandOptions
  {
    public CommandOptions()
    {
      this.SetUseBatching(false);
      this.SetCommandTimeout(CommandOptions.DefaultCommandTimeout);
      this.SetUseParameters(false);
      this.SetTraceEnabled(false);
      // Auto-commit is the only option that starts true.
      this.SetAutoCommit(true);
    }

    public bool GetUseBatching()
    {
      return this.useBatching;
    }
    public void SetUseBatching(bool value)
    {
      this.useBatching = value;
    }
    private bool useBatching;

    public int GetCommandTimeout()
    {
      return this.commandTimeout;
    }
    public void SetCommandTimeout(int value)
    {
      this.commandTimeout = value;
    }
    private int commandTimeout;
    /// <summary>
    /// The constructor gives the timeout this starting value. SetCommandTimeout accepts any int
    /// unchecked, including zero or a negative number.
    /// </summary>
    private const int DefaultCommandTimeout = 30;

    public bool GetUseParameters()
    {
      return this.useParameters;
    }
    public void SetUseParameters(bool value)
    {
      this.useParameters = value;
    }
    private bool useParameters;

    public bool GetTraceEnabled()
    {
      return this.traceEnabled;
    }
    public void SetTraceEnabled(bool value)
    {
      this.traceEnabled = value;
    }
    private bool traceEnabled;

    public bool GetAutoCommit()
    {
      return this.autoCommit;
    }
    public void SetAutoCommit(bool value)
    {
      this.autoCommit = value;
    }
    private bool autoCommit;
  }
}
