/*
 * Passes a component number to LicenseValidator.Check.
 */
namespace Devart.Data.QuickBooks
{
	internal static class quickbookslv
	{
		public static void ch(int component)
		{
			Licensing.LicenseValidator.Check(component);
		}
	}
}
