using EnvDTE;

namespace Devart.Data.QuickBooks.Design
{
	// The Licence Information command: 011's licence information dialog on the solution open in Visual Studio.
	internal static class QuickBooksLicenseDialogLauncherService
	{
		public static void ActivateLicenseDialog(_DTE application)
		{
			using (QuickBooksLicenseInformationDialog dialog = new QuickBooksLicenseInformationDialog())
				dialog.ShowLicenseInformation(application);
		}
	}
}
