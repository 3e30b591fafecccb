/*
 * Extends the add-in package by creating a RefreshHook bound to this package once base
 * initialization completes on the UI thread. It disposes that hook before base disposal and always
 * reports the help-files command as visible, skipping the registry lookup.
 */
namespace Devart.Common.Vs
{
  using System;
  using System.Threading;
  using EnvDTE;
  using Devart.Common.Vs.DDEX;
  using System.Threading.Tasks;
  using Microsoft.VisualStudio.Shell;
  using Task = System.Threading.Tasks.Task;

  abstract class RefreshHookPackage: AddinPackageBase
  {
    private RefreshHook refreshHook;

    public RefreshHookPackage() :
      base()
    {
    }

    protected override async Task InitializeAsync(CancellationToken cancellationToken, IProgress<ServiceProgressData> progress)
    {
      await base.InitializeAsync(cancellationToken, progress);
      await this.JoinableTaskFactory.SwitchToMainThreadAsync(cancellationToken);
      // Created only after the base has registered commands and requested the DTE.
      refreshHook = new RefreshHook(this);
    }

    protected override bool ShouldInstallHelpFiles()
    {
      return true;
    }

    protected override void Dispose(bool disposing)
    {
      // The null check covers disposal before InitializeAsync reached this point.
      if (refreshHook != null)
        refreshHook.Dispose();

      base.Dispose(disposing);
    }

  } //RefreshHookPackage
} //Devart.Common.Vs
