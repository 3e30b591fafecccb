using System.ComponentModel;
using Devart.Common;
using Devart.Data.QuickBooks;

namespace Licensing
{
	// The licence check of the components that work with QuickBooks Online: 1 = connection, 2 = loader.
	internal static class LicenseValidator
	{
		public static void Check(int component)
		{
			License license = DevartLicenseProvider.GetInstance().GetLicense(LicenseManager.CurrentContext, component == 2 ? typeof(QuickBooksLoader) : typeof(QuickBooksConnection), null, false);
			if (license == null)
				throw new QuickBooksException("No valid dotConnect for QuickBooks licence was found.");
			license.Dispose();
		}
	}
}
