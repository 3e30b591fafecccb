using Devart.Common.Design;
using EnvDTE;

namespace Devart.Data.QuickBooks.Design
{
	// The Licence Information command: the design-time licence information dialog, checking the open solution's projects
	// for dotConnect for QuickBooks licensing (licenses.licx, embedded licence resources, references).
	internal static class QuickBooksLicenseDialogLauncherService
	{
		public static void ActivateLicenseDialog(_DTE application)
		{
			using (QuickBooksLicenseInformationDialog dialog = new QuickBooksLicenseInformationDialog())
				dialog.ShowLicenseInformation(application);
		}
	}

	internal class QuickBooksLicenseInformationDialog : LicenseInformationDialog
	{
		public QuickBooksLicenseInformationDialog()
		{
			ProductName = "dotConnect for QuickBooks";
			ProviderName = "QuickBooks";
			ProviderVariant = "QuickBooks";
			RequiredVersion = "2.1.10.0";
			ContextType = typeof(QuickBooksConnection);
			TitleLabel.Text = "dotConnect for QuickBooks";
		}

		protected override string HelpTopic
		{
			get { return "Licensing.html"; }
		}
	}
}
