using System;

namespace Devart.Common.Entity
{
  /// <summary>
  /// Shared argument guards; empty strings fail as well as null, and both exceptions carry the
  /// caller's parameter name.
  /// </summary>
  internal static class ArgumentValidator
  {
    public static void AssertArgumentNotNull(object value, string name)
    {
      if (value == null)
        throw new ArgumentNullException(name);
    }

    public static void AssertArgumentNotNullOrEmpty(string value, string name)
    {
      if (string.IsNullOrEmpty(value))
        throw new ArgumentException("The argument is null or empty.", name);
    }
  }
}
