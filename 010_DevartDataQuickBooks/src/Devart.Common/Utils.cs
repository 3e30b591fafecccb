using System;
using System.Collections;

namespace Devart.Common
{
	internal static class Utils
	{
		public static Hashtable CreateHashtable(bool ignoreCase)
		{
			return ignoreCase ? new Hashtable(StringComparer.OrdinalIgnoreCase) : new Hashtable();
		}
	}
}
