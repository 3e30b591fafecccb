/*
 * Abstract base giving derived flag types a single Enabled switch that starts false.
 */
using System.Diagnostics;

namespace Devart.Common.Entity
{
  internal abstract class FlagBase
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _enabled;

    public FlagBase()
    {
      Enabled = false;
    }

    public bool Enabled
    {
      get { return _enabled; }
      set { _enabled = value; }
    }
  }
}
