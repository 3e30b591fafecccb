using System;
using System.Collections;

namespace Devart.Common
{
	internal static class Utils
	{
		// Set by the designers: the components run inside a designer.
		public static bool DesignMode { get; set; }

		public static bool IsEmpty(string value)
		{
			return string.IsNullOrEmpty(value);
		}

		public static Hashtable CreateHashtable(bool ignoreCase)
		{
			return ignoreCase ? new Hashtable(StringComparer.OrdinalIgnoreCase) : new Hashtable();
		}

		// The first parts of a dotted version: TruncateVersion("2.1.10", 2) is "2.1".
		public static string TruncateVersion(string version, int parts)
		{
			string[] items = version.Split('.');
			return string.Join(".", items, 0, Math.Min(parts, items.Length));
		}
	}
}
