/*
 * Serves as the base of the public configuration objects; it adds no state, and its overrides only
 * call the object versions while hiding them from editor completion lists.
 */
using System;
using System.ComponentModel;

namespace Devart.Common.Entity
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  public abstract class DbEntityProviderConfig
  {
    protected DbEntityProviderConfig()
      : base()
    {
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public override bool Equals(object obj)
    {
      return base.Equals(obj);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public override string ToString()
    {
      return base.ToString();
    }

    /// <summary>
    /// The new modifier is needed so the attribute can apply to GetType; it still returns the
    /// runtime type, as object.GetType does.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public new Type GetType()
    {
      return base.GetType();
    }
  }
}
