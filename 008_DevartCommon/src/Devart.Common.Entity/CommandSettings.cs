/*
 * Holds five per-command settings in private fields that are reached only through Is/Set method
 * pairs, with the starting values chosen in the constructor.
 */
using System.Diagnostics;
using System.Xml.Serialization;
namespace Devart.Common.Entity
{
  internal class CommandSettings
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool enabled;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int timeout;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool logged;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool async;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool noTrack;
    /// <summary>
    /// Starts disabled, unlogged and synchronous, with a timeout of 30 and noTrack on. The setters
    /// do no validation, so any int is stored as given for the timeout, including zero or a
    /// negative number.
    /// </summary>
    public CommandSettings()
    {
      this.SetEnabled(false);
      this.SetTimeout(30);
      this.SetLogged(false);
      this.SetAsync(false);
      this.SetNoTrack(true);
    }
    public bool IsEnabled() => this.enabled;
    public void SetEnabled(bool value) => this.enabled = value;
    public int Timeout() => this.timeout;
    public void SetTimeout(int value) => this.timeout = value;
    public bool IsLogged() => this.logged;
    public void SetLogged(bool value) => this.logged = value;
    public bool IsAsync() => this.async;
    public void SetAsync(bool value) => this.async = value;
    public bool IsNoTrack() => this.noTrack;
    public void SetNoTrack(bool value) => this.noTrack = value;
  }
}
