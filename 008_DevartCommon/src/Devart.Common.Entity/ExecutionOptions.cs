/*
 * Holds per-execution switches as private fields with Is/Set accessors, plus an OptionFlags value
 * that HasOption tests bitwise.
 */
using System.Diagnostics;
namespace Devart.Common.Entity
{
  internal class ExecutionOptions
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool cacheable;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool validated;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool traced;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool retrying;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool prepared;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool? nullableFlag;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private OptionFlags options;
    /// <summary>
    /// Every switch starts off except retrying. The constructor never sets nullableFlag, so it
    /// stays null until SetNullableFlag is called.
    /// </summary>
    public ExecutionOptions()
    {
      this.SetCacheable(false);
      this.SetValidated(false);
      this.SetTraced(false);
      this.SetPrepared(false);
      this.SetOptions(OptionFlags.d);
      this.SetRetrying(true);
    }
    public bool IsCacheable() => this.cacheable;
    public void SetCacheable(bool value) => this.cacheable = value;
    public bool IsValidated() => this.validated;
    public void SetValidated(bool value) => this.validated = value;
    public bool IsTraced() => this.traced;
    public void SetTraced(bool value) => this.traced = value;
    public bool IsRetrying() => this.retrying;
    public void SetRetrying(bool value) => this.retrying = value;
    public bool IsPrepared() => this.prepared;
    public void SetPrepared(bool value) => this.prepared = value;
    public bool? NullableFlag() => this.nullableFlag;
    public void SetNullableFlag(bool? value) => this.nullableFlag = value;
    public OptionFlags Options() => this.options;
    public void SetOptions(OptionFlags value) => this.options = value;
    /// <summary>
    /// Returns true only when every bit of value is also set in Options(). For example, with
    /// options 0b101, asking for 0b100 gives true and asking for 0b110 gives false. A value of zero
    /// always gives true.
    /// </summary>
    public bool HasOption(OptionFlags value) => (this.Options() & value) == value;
  }
}
