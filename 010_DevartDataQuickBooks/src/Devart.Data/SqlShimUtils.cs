using System.Text.RegularExpressions;

namespace Devart.Data
{
	public static class SqlShimUtils
	{
		private static readonly Regex plain = new Regex("^[A-Za-z_][A-Za-z0-9_]*$");

		// The identifier in double quotes when it is not a plain one.
		public static string QuoteIfNeed(string name)
		{
			if (string.IsNullOrEmpty(name) || plain.IsMatch(name) || name.StartsWith("\""))
				return name;
			return "\"" + name.Replace("\"", "\"\"") + "\"";
		}

		public static void EnableTls12()
		{
			ProviderInitializer.Initialize();
		}
	}
}
