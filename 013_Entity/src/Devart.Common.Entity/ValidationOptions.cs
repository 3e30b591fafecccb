/*
 * Holds two validation switches, StrictKeys and StrictNames, that both start true. Each can be
 * turned off on its own without affecting the other.
 */
using System.Diagnostics;

namespace Devart.Common.Entity
{
  internal class ValidationOptions
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _strictKeys;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _strictNames;

    public ValidationOptions()
    {
      StrictKeys = true;
      StrictNames = true;
    }

    public bool StrictKeys
    {
      get { return _strictKeys; }
      set { _strictKeys = value; }
    }

    public bool StrictNames
    {
      get { return _strictNames; }
      set { _strictNames = value; }
    }
  }
}
