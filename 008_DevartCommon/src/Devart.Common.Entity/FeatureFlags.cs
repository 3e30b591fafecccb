/*
 * Holds four independent boolean feature switches, each read through an Is method and written
 * through a Set method.
 */
using System.Diagnostics;
using System.Xml.Serialization;
namespace Devart.Common.Entity
{
  internal class FeatureFlags
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool tracing;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool caching;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool pooling;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool batching;
    /// <summary>
    /// All four switches start off. No logic links them, so turning on batching, for instance,
    /// changes nothing else.
    /// </summary>
    public FeatureFlags()
    {
      this.SetTracing(false);
      this.SetCaching(false);
      this.SetPooling(false);
      this.SetBatching(false);
    }
    public bool IsTracing() => this.tracing;
    public void SetTracing(bool value) => this.tracing = value;
    public bool IsCaching() => this.caching;
    public void SetCaching(bool value) => this.caching = value;
    public bool IsPooling() => this.pooling;
    public void SetPooling(bool value) => this.pooling = value;
    public bool IsBatching() => this.batching;
    public void SetBatching(bool value) => this.batching = value;
  }
}
