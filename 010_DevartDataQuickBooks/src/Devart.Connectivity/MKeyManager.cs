using System.Collections.Generic;

namespace Devart.Connectivity
{
	// Keeps the tokens a connection obtained, so that the next connection with the same settings goes on with them.
	internal class MKeyManager
	{
		private static readonly Dictionary<string, string> keys = new Dictionary<string, string>();

		public string GetMKey(string name)
		{
			lock (keys)
			{
				string value;
				keys.TryGetValue(name, out value);
				return value;
			}
		}

		public void SetMKey(string name, string value)
		{
			lock (keys)
				keys[name] = value;
		}
	}
}
