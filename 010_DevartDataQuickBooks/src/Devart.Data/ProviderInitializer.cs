using System.Net;

namespace Devart.Data
{
	internal static class ProviderInitializer
	{
		// QuickBooks Online accepts TLS 1.2 only; older .NET Framework defaults leave it off.
		public static void Initialize()
		{
			ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
		}
	}
}
