/*
 * Describes the provider to the shared addin framework. GetAddinInfo fills an ExtensionInfo with
 * registry, menu and help names and the provider's assembly-qualified ADO.NET types. The overrides
 * choose the license dialog, About box and toolbox item, and switch the host's optional features
 * on or off.
 */
using Devart.Common.Addin;
using Devart.Common.Vs;
using Devart.Data.Magento.Design;
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Devart.Data.Magento.Addin
{
	internal class MagentoAddin : AddinExtension
	{
    public MagentoAddin()
    {
    }

    /// <summary>
    /// Builds a new ExtensionInfo on each call, so a caller that changes the returned object does
    /// not affect later calls.
    /// </summary>
    internal override ExtensionInfo GetAddinInfo()
    {
      ExtensionInfo info = new ExtensionInfo();
      string asmName = "Devart.Data.Magento";
      info.RegKeyName = "Software\\Devart\\dotConnect\\Magento";
      info.MenuName = "Magento Data";
      info.TopMenuName = "&Magento";
      info.RunFeedbackLabel = string.Format("http://vendor.example/dotconnect/Magento/feedback.html?pn=dotConnect%20for+Magento&pv={0}&pe=Professional&pt=yes&pp=FW2.0&s=2", "1.9.1056.0");
      info.TooltipPath = "Magento";
      info.HtmlHelpDocs = "Magento";
      info.ProductName = "dotConnect for Magento";
      // Each entry has the form "type name, assembly name", which Type.GetType can resolve, and
      // all five point at the same assembly.
      info.DataAssemblies = new string[5]
      {
        "Devart.Data.Magento.MagentoConnection, " + asmName,
        "Devart.Data.Magento.MagentoCommand, " + asmName,
        "Devart.Data.Magento.MagentoDataAdapter, " + asmName,
        "Devart.Data.Magento.MagentoCommandBuilder, " + asmName,
        "Devart.Data.Magento.MagentoMonitor, " + asmName
      };
      info.BookAttrName = "dotConnect for Magento Documentation";
      return info;
    }
		internal override void ShowLicenseDialog()
		{
      MagentoLicenseDialogLauncherService.ActivateLicenseDialog(GetDTE2());
    }

    internal override void Initialize()
    {
    }

    protected override Form CreateAboutForm()
    {
      return new AboutBoxForm("Magento", "1.9.1056.0", "http://www.vendor.example/dotconnect/Magento", "Trial Edition", false);
    }

		/// <summary>
		/// Only DataLink gets a dedicated toolbox item; every other type falls back to the base
		/// designer's item.
		/// </summary>
		protected override ToolboxItem CreateToolboxItem(Type ractualComp, Type objClass)
		{
      if (objClass == typeof(DataLink))
        return new DataLinkToolboxItem();
      return    base.DesignerGetToolboxItem(ractualComp, objClass);
    }


		/// <summary>
		/// Online help, the data source designer and upgrade are switched off, license key entry is
		/// switched on, and the product is not treated as trial-only.
		/// </summary>
		internal override bool SupportsOnlineHelp
		{
			get
			{
                return false;
            }
		}

		internal override bool SupportsDataSourceDesigner
		{
			get { return false; }
		}

    internal override bool SupportsUpgrade
		{
      get { return false; }
    }

    internal override bool SupportsLicenseKey
    {
      get { return true; }
    }

		internal override bool IsTrialOnly
		{
			get {
                return false;
            }
		}
	}
}
