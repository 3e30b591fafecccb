/*
 * Registers a Visual Studio package's menu commands under the product GUID and forwards each one
 * to the add-in host that the subclass supplies. It also answers the About box and splash queries
 * through IVsInstalledProduct. InitializeAsync runs on the UI thread and wires the command
 * service, a shell broadcast listener and the DTE lookup. InitializeAddinServices then hands the
 * UI service and the application to the add-in and hooks build-begin checks. WaitForDte lets other
 * code wait for the DTE lookup to finish, and Dispose removes the broadcast subscription.
 */
namespace Devart.Common.Vs
{
  using System;
  using System.Runtime.InteropServices;
  using EnvDTE;
  using Devart.Common;
  using Devart.Common.Addin;
  using Devart.Data.Linq.Vs;
  using Microsoft.VisualStudio;
  using Microsoft.VisualStudio.Shell.Interop;
  using System.Threading.Tasks;
  using Microsoft.Win32;
  using Microsoft.VisualStudio.Shell;
  using System.ComponentModel.Design;
  using System.Windows.Forms.Design;
  using System.Linq;
  using System.Threading;
  using Task = System.Threading.Tasks.Task;

  abstract class AddinPackageBase : AsyncPackage, IVsInstalledProduct
  {
    private const string HelpMenuGroupName = "helpfiles";
    /// <summary>
    /// Cookie returned by AdviseBroadcastMessages; Dispose passes it back to
    /// UnadviseBroadcastMessages.
    /// </summary>
    private uint m_cookie;
    private IVsShell m_shell;
    /// <summary>
    /// Held in a field so the EnvDTE build-events object, and the handler attached to it, stay
    /// alive for the package's lifetime.
    /// </summary>
    private EnvDTE.BuildEvents m_buildEventHandler = null;
    private EnvDTE._DTE dte;
    /// <summary>
    /// Set only after the DTE service request has returned, so WaitForDte can tell "not yet asked"
    /// apart from "asked and got null".
    /// </summary>
    private bool dteChecked;
    protected AddinHost addin;

    protected abstract Guid GetProductGuid();

    protected abstract string GetOfficialName();
    protected abstract string GetProductDetails();
    protected abstract string GetProductId();
    protected abstract AddinHost GetAddin();
    protected abstract string GetPublisherName();
    protected abstract string GetAppName();
    protected abstract string GetAppVersion();

    public AddinPackageBase() :
      base()
    {
    }

    protected override async Task InitializeAsync(CancellationToken cancellationToken, IProgress<ServiceProgressData> progress)
    {
      // Base initialization must finish first; the switch that follows puts the command and shell
      // service calls on the UI thread.
      await base.InitializeAsync(cancellationToken, progress);
      await this.JoinableTaskFactory.SwitchToMainThreadAsync(cancellationToken);

      MenuCommand cmd;

      // If the command service is unavailable, no menu commands are registered, but the shell and
      // DTE setup below still runs.
      OleMenuCommandService mcs = await this.GetServiceAsync(typeof(IMenuCommandService)) as OleMenuCommandService;
      if (mcs != null)
      {

        // Every command shares the product GUID and differs only by its numeric ID, so these IDs
        // must match the package's command table. This one is shown unless the installer recorded
        // the help files as deselected.
        cmd = new MenuCommand(OnRegisterServerActiveObjectCommand, new CommandID(GetProductGuid(), 256));
        cmd.Visible = ShouldInstallHelpFiles();
        mcs.AddCommand(cmd);

        cmd = new MenuCommand(OnSecondCommand, new CommandID(GetProductGuid(), 512));
        cmd.Visible = false;
        mcs.AddCommand(cmd);

        cmd = new MenuCommand(OnThirdCommand, new CommandID(GetProductGuid(), 768));
        cmd.Visible = false;
        mcs.AddCommand(cmd);

        cmd = new MenuCommand(OnConnectionManagerCommand, new CommandID(GetProductGuid(), 1280));
        cmd.Visible = this.GetAddin().AddVisualStudioMenuItems;
        mcs.AddCommand(cmd);

        cmd = new MenuCommand(OnLicenseDialogCommand, new CommandID(GetProductGuid(), 1024));
        cmd.Visible = this.GetAddin().ShowWizards;
        mcs.AddCommand(cmd);

        cmd = new MenuCommand(OnSixthCommand, new CommandID(GetProductGuid(), 4864));
        cmd.Visible = this.GetAddin().ShowSchemaEditor;
        mcs.AddCommand(cmd);

        cmd = new MenuCommand(OnSeventhCommand, new CommandID(GetProductGuid(), 1536));
        cmd.Visible = false;
        mcs.AddCommand(cmd);

        // Visible is not set here, so the command keeps the MenuCommand default of visible.
        cmd = new MenuCommand(OnFeedbackCommand, new CommandID(GetProductGuid(), 4608));
        mcs.AddCommand(cmd);

        cmd = new MenuCommand(OnHelpCommand, new CommandID(GetProductGuid(), 1792));
        mcs.AddCommand(cmd);

        cmd = new MenuCommand(OnTenthCommand, new CommandID(GetProductGuid(), 2048));
        cmd.Visible = false;
        mcs.AddCommand(cmd);

        cmd = new MenuCommand(OnEleventhCommand, new CommandID(GetProductGuid(), 2304));
        cmd.Visible = false;
        mcs.AddCommand(cmd);

        cmd = new MenuCommand(OnEnvironmentCommand, new CommandID(GetProductGuid(), 4096));
        mcs.AddCommand(cmd);

        cmd = new MenuCommand(OnSamplesCommand, new CommandID(GetProductGuid(), 4352));
        mcs.AddCommand(cmd);

        cmd = new MenuCommand(OnSupportCommand, new CommandID(GetProductGuid(), 5120));
        cmd.Visible = GetAddin().SendUsageStatistics;
        mcs.AddCommand(cmd);

        cmd = new MenuCommand(OnBlogCommand, new CommandID(GetProductGuid(), 5376));
        cmd.Visible = GetAddin().ShowAdvertising;
        mcs.AddCommand(cmd);
      }

      // The listener receives shell broadcast messages until Dispose unadvises it with m_cookie.
      m_shell = await this.GetServiceAsync(typeof(IVsShell)) as IVsShell;
      if (m_shell != null)
        m_shell.AdviseBroadcastMessages(new DteReadyListener(this), out m_cookie);

      // The flag is set after the await, so a caller of WaitForDte sees a populated dte, or null
      // if the service was missing.
      dte = (_DTE)await this.GetServiceAsync(typeof(_DTE));
      dteChecked = true;
    }

    protected override void Dispose(bool disposing)
    {
      if (m_shell != null)
      {
        // Unsubscribe before base disposal so the shell holds no listener for a disposed package.
        m_shell.UnadviseBroadcastMessages(m_cookie);
        m_shell = null;
      }

      base.Dispose(disposing);
    }

    internal void InitializeAddinServices()
    {
      // Order matters: the add-in gets its UI service and application before the BuildEvents
      // lookup, which reads GetAddin().Application.
      IUIService uiSvc = (IUIService)GetService(typeof(IUIService));
      GetAddin().SetUIService(uiSvc);
      GetAddin().SetApplication();

      m_buildEventHandler = GetAddin().Application.Events.BuildEvents;
      // CompileCheck may return null, in which case no build-begin handler is attached.
      _dispBuildEvents_OnBuildBeginEventHandler eventHandler = BuildEventsExt.CompileCheck(GetAddin().Application);
      if (eventHandler != null)
        m_buildEventHandler.OnBuildBegin += eventHandler;
    }

    public int IdBmpSplash(out uint pIdBmp)
    {
      // Resource ID 101 serves as both the splash bitmap and the About box icon.
      pIdBmp = 101;
      return VSConstants.S_OK;
    }

    public int IdIcoLogoForAboutbox(out uint pIdIco)
    {
      pIdIco = 101;
      return VSConstants.S_OK;
    }

    public int OfficialName(out string pbstrName)
    {
      pbstrName = this.GetOfficialName();
      return VSConstants.S_OK;
    }

    public int ProductDetails(out string pbstrProductDetails)
    {
      pbstrProductDetails = this.GetProductDetails();
      return VSConstants.S_OK;
    }

    public int ProductID(out string pbstrPID)
    {
      pbstrPID = this.GetProductId();
      return VSConstants.S_OK;
    }

    protected void OnRegisterServerActiveObjectCommand(object sender, EventArgs e)
    {
      GetAddin().RegisterServerActiveObject();
    }

    protected void OnSecondCommand(object sender, EventArgs e)
    {
    }

    protected void OnThirdCommand(object sender, EventArgs e)
    {
    }

    protected void OnConnectionManagerCommand(object sender, EventArgs e)
    {
      GetAddin().ConnectionManager();
    }

    protected void OnLicenseDialogCommand(object sender, EventArgs e)
    {
      GetAddin().LicenseDialog();
    }

    protected void OnSixthCommand(object sender, EventArgs e)
    {
    }

    protected void OnSeventhCommand(object sender, EventArgs e)
    {
    }

    protected void OnFeedbackCommand(object sender, EventArgs e)
    {
      GetAddin().Feedback();
    }

    protected void OnHelpCommand(object sender, EventArgs e)
    {
      GetAddin().Help();
    }

    protected void OnTenthCommand(object sender, EventArgs e)
    {
    }

    protected void OnEleventhCommand(object sender, EventArgs e)
    {
    }

    protected void OnEnvironmentCommand(object sender, EventArgs e)
    {
      GetAddin().Environment();
    }

    protected void OnSamplesCommand(object sender, EventArgs e)
    {
      GetAddin().Samples();
    }

    protected void OnSupportCommand(object sender, EventArgs e)
    {
      GetAddin().Support();
    }

    protected void OnBlogCommand(object sender, EventArgs e)
    {
      GetAddin().Blog();
    }

    protected virtual bool ShouldInstallHelpFiles()
    {
      bool ret = true;
      // Builds the uninstall subkey name from publisher, application name and version plus "_is1";
      // for example, values "P", "A" and "1.0" give "P A 1.0_is1".
      string key = String.Format("{0} {1} {2}_is1", GetPublisherName(), GetAppName(), GetAppVersion());
      string valueName = "Inno Setup: Deselected Components";
      try
      {
        // A missing key yields null, which leaves the result true.
        using (var rKey = Registry.LocalMachine.OpenSubKey(String.Format(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{0}", key)))
        {
          if (rKey != null)
          {
            var rValue = rKey.GetValue(valueName) as string;
            if (!String.IsNullOrEmpty(rValue))
            {
              // The value is a comma-separated component list; empty entries are dropped, so
              // "samples,,helpfiles" gives two entries.
              var components = rValue.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
              // A match on "helpfiles", ignoring case, means the user deselected help files, which
              // hides the command with ID 256.
              if (components
                    .Any(component => component.Equals(HelpMenuGroupName, StringComparison.CurrentCultureIgnoreCase)))
              {
                ret = false;
              }
            }
          }
        }
      }
      catch
      {
      }

      // True unless the registry explicitly lists the help component as deselected; any exception
      // while reading also leaves it true.
      return ret;
    }

    protected _DTE WaitForDte()
    {
      // The pre-decrement lets the loop sleep at most ten times (maxWait goes 9 down to 0), so the
      // caller waits about one second before dte is returned, possibly null.
      int maxWait = 10;
      while (!dteChecked && (--maxWait) > -1)
        System.Threading.Thread.Sleep(100);
      return dte;
    }

  } //AddinPackageBase
} //Devart.Common.Vs
