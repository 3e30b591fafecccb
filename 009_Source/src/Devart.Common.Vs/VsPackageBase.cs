/*
 * Base for the product's Visual Studio packages. During asynchronous initialization it registers a
 * fixed set of menu commands under the subclass's PackageGuid and subscribes to shell broadcast
 * messages. Each non-empty command handler forwards to the subclass's AddinExtension. Some
 * commands start hidden; others take their visibility from that addin or from the installer's
 * uninstall registry record. Subclasses supply the identity strings that also answer the
 * IVsInstalledProduct queries, while SubscribeBuildEvents separately wires the addin's package
 * services and a build-begin handler, and Dispose ends the broadcast subscription.
 */
using System;
using System.ComponentModel.Design;
using System.Threading;
using System.Threading.Tasks;
using Devart.Common.Addin;
using Devart.Data.Linq.Vs;
using EnvDTE;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Devart.Common.Vs {
  internal abstract class VsPackageBase : AsyncPackage, IVsInstalledProduct {
    protected abstract Guid PackageGuid { get; }

    protected abstract string ProductTitle { get; }

    protected abstract string ProductSummary { get; }

    protected abstract string ProductKey { get; }

    protected abstract AddinExtension Addin { get; }

    /// <summary>
    /// PublisherName, ProductShortName and ProductVersion together form the uninstall registry key
    /// name that IsHelpFilesSelected reads.
    /// </summary>
    protected abstract string PublisherName { get; }

    protected abstract string ProductShortName { get; }

    protected abstract string ProductVersion { get; }

    /// <summary>
    /// Component name matched case-insensitively against the installer's comma-separated list of
    /// deselected components.
    /// </summary>
    private const string helpfilesSectionName = "helpfiles";

    protected override async Task InitializeAsync(CancellationToken cancellationToken, IProgress<ServiceProgressData> progress) {
      await base.InitializeAsync(cancellationToken, progress);

      // The menu service and IVsShell are COM services of the shell, so the rest of initialization
      // runs on the UI thread.
      await JoinableTaskFactory.SwitchToMainThreadAsync(cancellationToken);

      // If the service is missing or is not an OleMenuCommandService, no commands are registered
      // and initialization goes straight on to the shell subscription.
      var mcs = await GetServiceAsync(typeof (IMenuCommandService)) as OleMenuCommandService;
      if (mcs != null) {
        MenuCommand mc;
        // Each command ID pairs the subclass's PackageGuid with a fixed number. These pairs must
        // match the IDs declared in the package's command table, or the handler is never reached.
        mc = new MenuCommand(OnPrimaryCommand, new CommandID(PackageGuid, 0x100));
        // Visibility of this command depends on the registry check, so it is hidden only when the
        // installer recorded the help files as deselected.
        mc.Visible = IsHelpFilesSelected();
        mcs.AddCommand(mc);
        mc = new MenuCommand(OnSecondaryCommand, new CommandID(PackageGuid, 0x200));
        mc.Visible = false;
        mcs.AddCommand(mc);
        mc = new MenuCommand(OnTertiaryCommand, new CommandID(PackageGuid, 0x300));
        mc.Visible = false;
        mcs.AddCommand(mc);
        mc = new MenuCommand(OnRefreshCommand, new CommandID(PackageGuid, 0x500));
        mc.Visible = Addin.IsDocumentationVisible();
        mcs.AddCommand(mc);
        mc = new MenuCommand(OnSyncCommand, new CommandID(PackageGuid, 0x400));
        mc.Visible = Addin.IsSyncCommandVisible();
        mcs.AddCommand(mc);
        mc = new MenuCommand(OnSpareCommand, new CommandID(PackageGuid, 0x1300));
        mc.Visible = Addin.IsPurchaseLinkVisible();
        mcs.AddCommand(mc);
        mc = new MenuCommand(OnSpareCommandG, new CommandID(PackageGuid, 0x600));
        mc.Visible = false;
        mcs.AddCommand(mc);
        // Commands registered without setting Visible keep MenuCommand's default, which is
        // visible.
        mc = new MenuCommand(OnNotifyCommand, new CommandID(PackageGuid, 0x1200));
        mcs.AddCommand(mc);
        mc = new MenuCommand(OnOptionsCommand, new CommandID(PackageGuid, 0x700));
        mcs.AddCommand(mc);
        mc = new MenuCommand(OnNoOpCommandJ, new CommandID(PackageGuid, 0x800));
        mc.Visible = false;
        mcs.AddCommand(mc);
        mc = new MenuCommand(OnNoOpCommandK, new CommandID(PackageGuid, 0x900));
        mc.Visible = false;
        mcs.AddCommand(mc);
        mc = new MenuCommand(OnQueryCommand, new CommandID(PackageGuid, 0x1000));
        mcs.AddCommand(mc);
        mc = new MenuCommand(OnUpdateCommand, new CommandID(PackageGuid, 0x1100));
        mcs.AddCommand(mc);
        mc = new MenuCommand(OnRegisterCommand, new CommandID(PackageGuid, 0x1400));
        mc.Visible = Addin.IsRegisterCommandVisible();
        mcs.AddCommand(mc);
        mc = new MenuCommand(OnStatusCommand, new CommandID(PackageGuid, 0x1500));
        mc.Visible = Addin.IsStatusCommandVisible();
        mcs.AddCommand(mc);
      }

      // The sink receives shell broadcast messages until Dispose passes the returned cookie back
      // to UnadviseBroadcastMessages.
      vsShell = await GetServiceAsync(typeof (IVsShell)) as IVsShell;
      if (vsShell != null)
        vsShell.AdviseBroadcastMessages(new BroadcastMessageSink(this), out guidSink);
    }

    /// <summary>
    /// Cookie from AdviseBroadcastMessages. It is only meaningful while vsShell is non-null.
    /// </summary>
    uint guidSink;
    IVsShell vsShell;
    /// <summary>
    /// The DTE BuildEvents object is kept in a field because an events object held only in a local
    /// can be collected, and its handlers then stop firing.
    /// </summary>
    BuildEvents buildEvents;

    protected override void Dispose(bool disposing) {
      if (vsShell != null) {
        // Clearing vsShell after unadvising means a second Dispose call does not unadvise the same
        // cookie again.
        vsShell.UnadviseBroadcastMessages(guidSink);
        vsShell = null;
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Gives the addin the UI service before running its post-initialization. It then attaches the
    /// addin's build-begin handler; if the addin supplies none, buildEvents is still stored but
    /// nothing is attached.
    /// </summary>
    internal void SubscribeBuildEvents() {
      var uiService = (System.Windows.Forms.Design.IUIService) GetService(typeof (System.Windows.Forms.Design.IUIService));
      Addin.InitPackageServices(uiService);
      Addin.PostInitialize();

      buildEvents = Addin.GetDTE2().Events.BuildEvents;
      _dispBuildEvents_OnBuildBeginEventHandler evt = AddinExtensions.GetOnBuildBeginEvent(Addin.GetDTE2());
      if (evt != null)
        buildEvents.OnBuildBegin += evt;
    }

    // IVsInstalledProduct
    public int IdBmpSplash(out uint pIdBmp) {
      // Resource ID for the splash bitmap; the About box icon below uses the same ID, so both
      // resources must exist under it in the package.
      pIdBmp = 101;
      return VSConstants.S_OK;
    }

    public int IdIcoLogoForAboutbox(out uint pIdIco) {
      pIdIco = 101;
      return VSConstants.S_OK;
    }

    public int OfficialName(out string pbstrName) {
      // Product identity for IVsInstalledProduct comes straight from the subclass's abstract
      // properties, and each query always reports S_OK.
      pbstrName = ProductTitle;
      return VSConstants.S_OK;
    }

    public int ProductDetails(out string pbstrProductDetails) {
      pbstrProductDetails = ProductSummary;
      return VSConstants.S_OK;
    }

    public int ProductID(out string pbstrPID) {
      pbstrPID = ProductKey;
      return VSConstants.S_OK;
    }

    protected void OnPrimaryCommand(object sender, EventArgs e) {
      Addin.ShowHelp();
    }

    protected void OnSecondaryCommand(object sender, EventArgs e) {}

    protected void OnTertiaryCommand(object sender, EventArgs e) {}

    protected void OnRefreshCommand(object sender, EventArgs e) {
      Addin.ShowDocumentation();
    }

    protected void OnSyncCommand(object sender, EventArgs e) {
      Addin.RunSyncCommand();
    }

    protected void OnSpareCommand(object sender, EventArgs e) {}

    protected void OnSpareCommandG(object sender, EventArgs e) {}

    protected void OnNotifyCommand(object sender, EventArgs e) {
      Addin.ShowAdoNetBrowser();
    }

    protected void OnOptionsCommand(object sender, EventArgs e) {
      Addin.ShowDataExplorer();
    }

    protected void OnNoOpCommandJ(object sender, EventArgs e) {}

    protected void OnNoOpCommandK(object sender, EventArgs e) {}

    protected void OnQueryCommand(object sender, EventArgs e) {
      Addin.ShowPurchaseLink();
    }

    protected void OnUpdateCommand(object sender, EventArgs e) {
      Addin.ConnectDataExplorer();
    }

    protected void OnRegisterCommand(object sender, EventArgs e) {
      Addin.RunRegisterCommand();
    }

    protected void OnStatusCommand(object sender, EventArgs e) {
      Addin.ShowStatus();
    }

    /// <summary>
    /// Returns true unless the installer's deselected-components value lists the help files. For
    /// example, with values P, S and 1.0 the key is Uninstall\P S 1.0_is1, and a value of
    /// "docs,helpfiles" splits into docs and helpfiles and yields false. A missing key, an empty
    /// value, or any exception while reading leaves the result true.
    /// </summary>
    protected bool IsHelpFilesSelected() {
      bool ret = true;
      string productName = String.Format(@"{0} {1} {2}_is1", PublisherName, ProductShortName, ProductVersion);
      string deselectedComponentsKeyName = "Inno Setup: Deselected Components";
      try {
        var localKey = Microsoft.Win32.Registry.LocalMachine;
        var versionKey = localKey.OpenSubKey(string.Format(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{0}", productName));
        if (versionKey != null) {
          string deselectedComponents = versionKey.GetValue(deselectedComponentsKeyName) as string;
          if (!String.IsNullOrEmpty(deselectedComponents)) {
            // RemoveEmptyEntries drops the empty items produced by doubled or trailing commas.
            string[] deselectedComponentsSplit = deselectedComponents.Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries);
            foreach (string component in deselectedComponentsSplit) {
              if (component.Equals(helpfilesSectionName, StringComparison.CurrentCultureIgnoreCase)) {
                ret = false;
                break;
              }
            }
          }
        }
      }
      catch { }
      return ret;
    }
  }
}
