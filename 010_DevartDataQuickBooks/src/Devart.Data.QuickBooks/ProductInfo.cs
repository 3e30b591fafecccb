using System;

namespace Devart.Data.QuickBooks
{
	/// <summary>
	/// This __type__ supports the .NET Framework infrastructure and is __not__ intended to be used directly from your code.
	/// </summary>
	public class ProductInfo
	{
		/// <summary>
		/// Three-part form of Version; keep the two constants in step when changing either.
		/// </summary>
		public const string VersionBase = "2.1.10";

		/// <summary>
		/// This field supports the .NET Framework infrastructure and is __not__ intended to be used directly from your code.
		/// </summary>
		public const string Version = "2.1.10.0";
	}
}
