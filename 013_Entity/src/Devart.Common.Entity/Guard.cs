/*
 * Argument checks used across the provider. Each check throws when it fails; only
 * ThrowIfNullReturn returns anything, passing its value through so it can be used inside
 * expressions.
 */
namespace Devart.Common.Entity
{
  using System;

  internal static class Guard
  {
    public static void ThrowIfNull(object value, string parameterName)
    {
      if (value == null)
        throw new ArgumentNullException(parameterName);
    }

    public static void ThrowIfNullOrWhiteSpace(string value, string parameterName)
    {
      if (string.IsNullOrWhiteSpace(value))
        throw new ArgumentNullException(parameterName);
    }

    /// <summary>
    /// Only a zero-length string fails this check; null and whitespace pass.
    /// </summary>
    public static void ThrowIfEmpty(string value, string parameterName)
    {
      if (value != null && value.Length == 0)
        throw new ArgumentException(parameterName);
    }

    public static T ThrowIfNullReturn<T>(T value, string parameterName)
    {
      ThrowIfNull(value, parameterName);
      return value;
    }
  }
}
