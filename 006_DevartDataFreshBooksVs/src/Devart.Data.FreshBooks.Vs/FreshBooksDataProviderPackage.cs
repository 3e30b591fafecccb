/*
 * Registers a Visual Studio package that loads in the background whether or not a solution is open
 * and offers the provider object factory as an async service. InitializeAsync adds a creation
 * callback, so the factory is built only when the service is first requested. The other overrides
 * supply the add-in and the names, version and edition text the base package reads.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Devart.Data.FreshBooks.Vs.DDEX;
using Microsoft.VisualStudio.Shell;
using Task = System.Threading.Tasks.Task;

namespace Devart.Data.FreshBooks.Vs
{
  [ProvideAutoLoad(UIContextGuids80.NoSolution, PackageAutoLoadFlags.BackgroundLoad)]
  [ProvideAutoLoad(UIContextGuids80.SolutionExists, PackageAutoLoadFlags.BackgroundLoad)]
  [ProvideService(typeof(FreshBooksProviderObjectFactory), ServiceName = "dotConnect for FreshBooks Provider Object Factory", IsAsyncQueryable = true)]
  [PackageRegistration(UseManagedResourcesOnly = true, AllowsBackgroundLoading = true)]
  [ProvideMenuResource(1000, 1)]
  [System.Runtime.InteropServices.Guid("78DA9987-8363-453B-A3E2-FE13D84FAC7A")]
  [ComVisible(true)]
  internal class FreshBooksDataProviderPackage : dotConnectDataProviderPackage
  {
    public FreshBooksDataProviderPackage()
    {
    }

    protected override async Task InitializeAsync(CancellationToken cancellationToken, IProgress<ServiceProgressData> progress)
    {
      ((IAsyncServiceContainer)this).AddService(typeof(FreshBooksProviderObjectFactory), new AsyncServiceCreatorCallback(CreateServiceAsync), true);
      await base.InitializeAsync(cancellationToken, progress);
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    /// <summary>
    /// Returns an already completed task holding a new factory for its own service type, or null
    /// for any other type.
    /// </summary>
    private Task<object> CreateServiceAsync(IAsyncServiceContainer container, CancellationToken cancellationToken, Type serviceType)
    {
      return Task.FromResult<object>(serviceType == typeof(FreshBooksProviderObjectFactory) ? (object)new FreshBooksProviderObjectFactory() : (object)null);
    }

    /// <summary>
    /// Builds the add-in on first access and keeps it in _addin. The add-in gets the GetDte
    /// delegate rather than a DTE object, so the DTE is fetched only when the add-in calls it.
    /// </summary>
    protected override Common.Addin.AddinBase Addin => _addin ?? (_addin = new Addin.Addin(new Func<EnvDTE._DTE>(GetDte)));

    protected override string Copyright => "Devart dotConnect for FreshBooks\r\nCopyright © Devart 2015-2024. All rights reserved.\r\nWeb: www.vendor.example/dotconnect/FreshBooks\r\nSupport: support@vendor.example";

    protected override string InfoHeader => "Devart dotConnect for FreshBooks";

    protected override Guid PackageGuid => GuidList.PackageGuid;

    protected override string PackageName => "dotConnect for FreshBooks";

    protected override string ShortVersion => Common.Utils.TruncateVersion("2.1.10", 2);

    protected override string Version => "2.1.10.0";

    protected override string Edition => "Trial";
  }
}
