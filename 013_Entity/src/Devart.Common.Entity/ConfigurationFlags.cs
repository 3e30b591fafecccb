/*
 * Holds five independent boolean settings. The constructor gives them mixed defaults: FirstSetting
 * and FifthSetting are false, and SecondSetting, ThirdSetting and FourthSetting are true. No
 * property depends on another, so the order of assignments in the constructor has no effect.
 */
using System.Diagnostics;

namespace Devart.Common.Entity
{
  internal class ConfigurationFlags
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _firstSetting;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _secondSetting;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _thirdSetting;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _fourthSetting;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _fifthSetting;

    /// <summary>
    /// FirstSetting and FifthSetting already start false as field defaults; only the true values
    /// change the state.
    /// </summary>
    public ConfigurationFlags()
    {
      FirstSetting = false;
      SecondSetting = true;
      ThirdSetting = true;
      FifthSetting = false;
      FourthSetting = true;
    }

    public bool FirstSetting
    {
      get { return _firstSetting; }
      set { _firstSetting = value; }
    }

    public bool SecondSetting
    {
      get { return _secondSetting; }
      set { _secondSetting = value; }
    }

    public bool ThirdSetting
    {
      get { return _thirdSetting; }
      set { _thirdSetting = value; }
    }

    public bool FourthSetting
    {
      get { return _fourthSetting; }
      set { _fourthSetting = value; }
    }

    public bool FifthSetting
    {
      get { return _fifthSetting; }
      set { _fifthSetting = value; }
    }
  }
}
