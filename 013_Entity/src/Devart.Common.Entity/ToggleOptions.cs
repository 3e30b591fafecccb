/*
 * Holds four boolean toggles that all start false. The constructor sets them explicitly even
 * though false is already each field's default, and no toggle depends on another.
 */
using System.Diagnostics;

namespace Devart.Common.Entity
{
  internal class ToggleOptions
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _useCaseInsensitiveNames;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _useUnversionedToken;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _thirdOption;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _fourthOption;

    /// <summary>
    /// The explicit false assignments go through the setters, so they match the field defaults and
    /// change no state.
    /// </summary>
    public ToggleOptions()
    {
      UseCaseInsensitiveNames = false;
      UseUnversionedToken = false;
      ThirdOption = false;
      FourthOption = false;
    }

    public bool UseCaseInsensitiveNames
    {
      get { return _useCaseInsensitiveNames; }
      set { _useCaseInsensitiveNames = value; }
    }

    public bool UseUnversionedToken
    {
      get { return _useUnversionedToken; }
      set { _useUnversionedToken = value; }
    }

    public bool ThirdOption
    {
      get { return _thirdOption; }
      set { _thirdOption = value; }
    }

    public bool FourthOption
    {
      get { return _fourthOption; }
      set { _fourthOption = value; }
    }
  }
}
