/*
 * A Visual Studio package that registers an object factory for a data provider as an asynchronous
 * service and gives its base class fixed provider details. It loads in the background under two UI
 * contexts. The service is added before the base initialization is awaited. The factory itself is
 * built by a callback when the service is asked for. The add-in helper is created on first use and
 * then reused.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel.Design;
using System.Data.Common;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Devart.Common;
using Devart.Common.Addin;
using Devart.Common.Vs;
using EnvDTE;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.PlatformUI;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;

using Devart.Data.FreshBooks.Addin;

namespace Devart.Data.FreshBooks.Vs
{
  #region Package
  [PackageRegistration(UseManagedResourcesOnly=true, AllowsBackgroundLoading=true)]
  [ProvideAutoLoad("{F1536EF8-92EC-443C-9ED7-FDADF150DA82}", PackageAutoLoadFlags.BackgroundLoad)]
  [ProvideAutoLoad("{ADFC4E64-0397-11D1-9F4E-00A0C911004F}", PackageAutoLoadFlags.BackgroundLoad)]
  [ProvideMenuResource(1000, 1)]
  [Guid("78DA9987-8363-453B-A3E2-FE13D84FAC7A")]
  [ComVisible(true)]
  [ProvideService(typeof(DDEX.FreshBooksProviderObjectFactory), ServiceName = "dotConnect for FreshBooks Provider Object Factory", IsAsyncQueryable = true)]
  internal class FreshBooksDataProviderPackage : DataProviderPackageBase
  {
    public FreshBooksDataProviderPackage()
    {
    }

    /// <summary>
    /// Both the cancellation token and the progress reporter go unchanged to the base
    /// initialization.
    /// </summary>
    protected override async Task InitializeAsync(CancellationToken cancellationToken, IProgress<ServiceProgressData> progress)
    {
      // The final true argument promotes the service to the parent container, so callers outside
      // this package can also query it.
      AddService(typeof(DDEX.FreshBooksProviderObjectFactory), PackageCreateServiceAsync, true);
      await base.InitializeAsync(cancellationToken, progress);
    }

    /// <summary>
    /// Adds no cleanup of its own, so the registered service and cached helper are left to the base
    /// class.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds a new factory only for the matching service type. Any other type gets a completed
    /// task holding null rather than an exception.
    /// </summary>
    private Task<object> PackageCreateServiceAsync(IAsyncServiceContainer container, CancellationToken cancellationToken, Type serviceType)
    {
      if (serviceType == typeof(DDEX.FreshBooksProviderObjectFactory))
        return Task.FromResult(((object) new DDEX.FreshBooksProviderObjectFactory()));

      return Task.FromResult((object) null);
    }

    protected override AddinHelperBase AddinHelper
    {
      get
      {
        // The delegate reads DTE each time it is called, not once when the helper is built.
        return _addinHelper ?? (_addinHelper = new FreshBooksAddin(delegate { return DTE; }));
      }
    }

    protected override string ProviderName
    {
      get { return "Devart dotConnect for FreshBooks"; }
    }

    protected override string ProviderDetails
    {
      get
      {
        return "Devart dotConnect for FreshBooks\r\nCopyright © Devart 2015-2024. All rights reserved.\r\nWeb: " +
          "www.vendor.example/dotconnect/FreshBooks" + "\r\nSupport: support@vendor.example";
      }
    }

    protected override String ProviderID
    {
      get { return "2.1.10.0"; }
    }

    protected override Guid GuidVsPackageCmdSet
    {
      get { return FreshBooksGuidList.guidFreshBooksCmdSet; }
    }

    protected override string ProductShortName
    {
      get { return "dotConnect for FreshBooks"; }
    }

    protected override string ShortVersion
    {
      get { return Utils.TruncateVersion("2.1.10", 2); }
    }

    protected override string EditionName
    {
      get
      {
        return "Trial";
      }
    }
  }
  #endregion
}
