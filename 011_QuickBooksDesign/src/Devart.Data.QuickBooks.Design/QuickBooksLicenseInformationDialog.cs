using Devart.Common.Design;

namespace Devart.Data.QuickBooks.Design
{
	// The licence information dialog of dotConnect for QuickBooks: ShowLicenseInformation(dte) checks the projects of the open solution.
	internal class QuickBooksLicenseInformationDialog : LicenseInformationDialog
	{
		public QuickBooksLicenseInformationDialog()
		{
			ProductName = "dotConnect for QuickBooks";
			ProviderName = "QuickBooks";
			ProviderVariant = "QuickBooks";
			RequiredVersion = typeof(QuickBooksConnection).Assembly.GetName().Version.ToString();
			ContextType = typeof(QuickBooksConnection);
			Text = "dotConnect for QuickBooks License Information";
		}

		protected override string HelpTopic
		{
			get { return "ms-help://Devart.Data.QuickBooks/Licensing.html"; }
		}
	}
}
