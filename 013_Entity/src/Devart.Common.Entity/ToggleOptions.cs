using System.Diagnostics;

namespace Devart.Common.Entity
{
  internal class ToggleOptions
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _firstOption;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _secondOption;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _thirdOption;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _fourthOption;

    public ToggleOptions()
    {
      FirstOption = false;
      SecondOption = false;
      ThirdOption = false;
      FourthOption = false;
    }

    public bool FirstOption
    {
      get { return _firstOption; }
      set { _firstOption = value; }
    }

    public bool SecondOption
    {
      get { return _secondOption; }
      set { _secondOption = value; }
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

    public bool d() => SecondOption;

    public bool UseCaseInsensitiveNames => FirstOption;
  }
}
