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
	}
}
