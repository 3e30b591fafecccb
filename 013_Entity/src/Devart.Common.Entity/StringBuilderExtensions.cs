/*
 * Appends a sequence with separators by writing a separator after every item and then cutting the
 * last one off by shortening Length. For example, a and b with ", " give "a, b, " and then "a, b";
 * an empty sequence leaves the builder unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Devart.Common.Entity
{
  internal static class StringBuilderExtensions
  {
    public static StringBuilder AppendJoined(this StringBuilder builder, IEnumerable<string> values, string separator = ", ")
    {
      return AppendJoined<string>(builder, values, (sb, value) => sb.Append(value), separator);
    }

    public static StringBuilder AppendJoined<T>(this StringBuilder builder, IEnumerable<T> values, Action<StringBuilder, T> append, string separator)
    {
      bool appended = false;
      foreach (T value in values)
      {
        append(builder, value);
        builder.Append(separator);
        appended = true;
      }

      if (appended)
        builder.Length -= separator.Length;

      return builder;
    }
  }
}
