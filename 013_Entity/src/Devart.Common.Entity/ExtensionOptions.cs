/*
 * Holds a single on/off switch that starts enabled, unlike most flags in these option classes.
 */
using System.Diagnostics;

namespace Devart.Common.Entity
{
  internal class ExtensionOptions
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _isEnabled;

    public ExtensionOptions()
    {
      IsEnabled = true;
    }

    public bool IsEnabled
    {
      get { return _isEnabled; }
      set { _isEnabled = value; }
    }
  }
}
