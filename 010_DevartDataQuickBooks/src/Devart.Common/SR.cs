/*
 * Looks up message format strings by name; an unknown name comes back as the message itself.
 */
using System.Collections.Generic;

namespace Devart.Common
{
	// The provider's messages.
	internal static class SR
	{
		private static readonly Dictionary<string, string> strings = new Dictionary<string, string>
		{
			{ "DbLoader_ColunmWithIndexDoesNotExist", "The column with index {0} does not exist." }
		};

		public static string GetString(string name)
		{
			string value;
			return strings.TryGetValue(name, out value) ? value : name;
		}
	}
}
