/*
 * Holds query-shaping switches plus a MappingFlags bit set. Paged starts true and the other
 * booleans start false. OptionalFlag is never assigned in the constructor, so it stays null until
 * a caller sets it, and null works as a third state beside true and false.
 */
using System.Diagnostics;

namespace Devart.Common.Entity
{
  internal class QueryOptions
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _distinct;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _ordered;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _grouped;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _paged;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _cached;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool? _optionalFlag;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private MappingFlags _flags;

    public QueryOptions()
    {
      Distinct = false;
      Ordered = false;
      Grouped = false;
      Cached = false;
      // The flags start as exactly Flag3; other bits are added by assigning a combined value to
      // Flags.
      Flags = MappingFlags.Flag3;
      Paged = true;
    }

    public bool Distinct
    {
      get { return _distinct; }
      set { _distinct = value; }
    }

    public bool Ordered
    {
      get { return _ordered; }
      set { _ordered = value; }
    }

    public bool Grouped
    {
      get { return _grouped; }
      set { _grouped = value; }
    }

    public bool Paged
    {
      get { return _paged; }
      set { _paged = value; }
    }

    public bool Cached
    {
      get { return _cached; }
      set { _cached = value; }
    }

    public bool? OptionalFlag
    {
      get { return _optionalFlag; }
      set { _optionalFlag = value; }
    }

    public MappingFlags Flags
    {
      get { return _flags; }
      set { _flags = value; }
    }

    /// <summary>
    /// Returns true only when every bit of the argument is also set in Flags. With Flags = Flag3,
    /// ContainsFlags(Flag3) is true, but a mask of Flag3 combined with another bit is false; a mask
    /// with no bits set always yields true.
    /// </summary>
    public bool ContainsFlags(MappingFlags flags)
    {
      return (Flags & flags) == flags;
    }
  }
}
