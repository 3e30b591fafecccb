/*
 * Abstract base giving subclasses a single enabled switch, which starts off and has no side
 * effects.
 */
namespace Devart.Common.Entity
{
  internal abstract class ToggleOptionBase
  {
    public ToggleOptionBase()
    {
      this.SetEnabled(false);
    }

    public bool GetEnabled()
    {
      return this.enabled;
    }
    public void SetEnabled(bool value)
    {
      this.enabled = value;
    }
    private bool enabled;
  }
}
