using System.Net;

namespace Devart.Data
{
	internal static partial class SqlShimUtils
	{
		// QuickBooks Online accepts TLS 1.2 only; older .NET Framework defaults leave it off.
		public static void EnableTls12()
		{
			ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
		}
	}
}
