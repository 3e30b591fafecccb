/*
 * Supplies the provider-specific settings for the shared add-in host. These include display
 * strings, the registry key path, assembly-qualified names of the provider factory classes, an
 * About form and toolbox item creation. The license check delegates to a launcher service with the
 * host's Application. Several capability flags are fixed values, which turn off license links,
 * sample data and restart requirements.
 */
namespace Devart.Data.QuickBooks.Addin
{
  using System;
  using System.ComponentModel;
  using System.ComponentModel.Design;
  using System.Drawing.Design;
  using System.Windows.Forms;
  using System.Windows.Forms.Design;
  using EnvDTE;
  using Devart.Common;
  using Devart.Common.Addin;
  using Devart.Common.Vs;
  using Devart.Data.QuickBooks.Design;
  using Microsoft.VisualStudio.Shell.Interop;

  internal class QuickBooksAddin : AddinHost
  {
    /// <summary>
    /// The resolver is passed to the base, which uses it to obtain the DTE application on demand.
    /// </summary>
    public QuickBooksAddin(Func<_DTE> AppResolver) :
      base(AppResolver)
    {
    }

    internal override AddinConstants CreateAddinInfo()
    {
      AddinConstants constants = new AddinConstants();
      string AssemblyNameSpace = "Devart.Data.QuickBooks";
      constants.BuyUrl = String.Format("http://vendor.example/dotconnect/QuickBooks/feedback.html?pn=dotConnect%20for+QuickBooks&pv={0}&pe=Professional&pt=yes&pp=FW2.0&s=2", "2.1.10.0");
      constants.AssemblyDisplayName = "dotConnect for QuickBooks";
      constants.ConnectKey = "Software\\Devart\\dotConnect\\QuickBooks";
      constants.DataSourceName = "QuickBooks Data";
      constants.MenuName = "&QuickBooks";
      constants.ShortProviderName = "QuickBooks";
      constants.PathRegKeyName = "QuickBooks";
      constants.HelpKeywordText = "dotConnect for QuickBooks Documentation";

      // Each entry has the form "Namespace.Type, Assembly", so the same namespace string serves as
      // both the type prefix and the assembly name.
      constants.ProviderFactoryClasses = new string[] {
        AssemblyNameSpace + ".QuickBooksConnection, " + AssemblyNameSpace,
        AssemblyNameSpace + ".QuickBooksCommand, " + AssemblyNameSpace,
        AssemblyNameSpace + ".QuickBooksDataAdapter, " + AssemblyNameSpace,
        AssemblyNameSpace + ".QuickBooksCommandBuilder, " + AssemblyNameSpace,
        AssemblyNameSpace + ".QuickBooksLoader, " + AssemblyNameSpace,
        AssemblyNameSpace + ".QuickBooksMonitor, " + AssemblyNameSpace
      };
      return constants;
    }

    internal override void LicenseCheck()
    {
      QuickBooksLicenseDialogLauncherService.ActivateLicenseDialog(this.Application);
    }

    internal override void OnLoaded()
    {
    }

    protected override Form CreateAboutForm()
    {
      return new SplashForm(
        "QuickBooks",
        "2.1.10.0",
        "http://www.vendor.example/dotconnect/QuickBooks",
        "Trial Edition", false);
    }

    protected override ToolboxItem CreateToolboxItem(Type ProviderFactoryType, Type ObjectType)
    {
      // DataLink objects get a dedicated toolbox item; every other type falls back to the base
      // lookup.
      if (ObjectType == typeof(Devart.Data.DataLink))
        return new DataLinkToolboxItem();
      else
        return base.GetToolboxItem(ProviderFactoryType, ObjectType);
    }

    internal override bool ShowsLicenseLink { get => false; }
    internal override bool HasSampleData { get => false; }
    internal override bool IsTrialLicensed { get => false; }
    internal override bool IsLocalizedUi { get => true; }
    internal override bool RequiresRestart { get => false; }
  }
}
