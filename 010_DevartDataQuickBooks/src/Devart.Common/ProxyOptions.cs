/*
 * Holds the connection-string keyword for the proxy password.
 */
namespace Devart.Common
{
	internal static class ProxyOptions
	{
		public const string ProxyPasswordKeyword = "proxy password";
	}
}
