/*
 * Holds five boolean connection settings in private fields, exposed only through Is/Set method
 * pairs that store and return values without checks.
 */
using System.Diagnostics;
using System.Xml.Serialization;
namespace Devart.Common.Entity
{
  internal class ConnectionSettings
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool autoClose;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool strict;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool eager;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool tracked;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool deferred;
    /// <summary>
    /// Strict, eager and tracked start on, and autoClose and deferred start off. Each setter
    /// changes one flag on its own, and nothing enforces combinations between them, so a maintainer
    /// adding a rule must add it here.
    /// </summary>
    public ConnectionSettings()
    {
      this.SetAutoClose(false);
      this.SetStrict(true);
      this.SetEager(true);
      this.SetDeferred(false);
      this.SetTracked(true);
    }
    public bool IsAutoClose() => this.autoClose;
    public void SetAutoClose(bool value) => this.autoClose = value;
    public bool IsStrict() => this.strict;
    public void SetStrict(bool value) => this.strict = value;
    public bool IsEager() => this.eager;
    public void SetEager(bool value) => this.eager = value;
    public bool IsTracked() => this.tracked;
    public void SetTracked(bool value) => this.tracked = value;
    public bool IsDeferred() => this.deferred;
    public void SetDeferred(bool value) => this.deferred = value;
  }
}
