/*
 * Abstract base that gives derived option classes one active flag, which stays false until
 * SetActive is called.
 */
using System.Diagnostics;
using System.Xml.Serialization;
namespace Devart.Common.Entity
{
  internal abstract class OptionsBase
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool active;
    public OptionsBase() => this.SetActive(false);
    public bool IsActive() => this.active;
    public void SetActive(bool value) => this.active = value;
  }
}
