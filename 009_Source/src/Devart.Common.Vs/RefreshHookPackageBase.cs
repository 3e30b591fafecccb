/*
 * Package base that, once the shared package setup has finished, switches to the UI thread and
 * creates a RefreshHook for itself. It disposes that hook before the base disposal runs.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Devart.Common.Vs.DDEX;
using Microsoft.VisualStudio.Shell;

namespace Devart.Common.Vs
{
    internal abstract class RefreshHookPackageBase : VsPackageBase
    {
        protected override async Task InitializeAsync(CancellationToken cancellationToken, IProgress<ServiceProgressData> progress)
        {
            await base.InitializeAsync(cancellationToken, progress);

            await this.JoinableTaskFactory.SwitchToMainThreadAsync(cancellationToken);

            refreshHook = new RefreshHook(this);
        }

        private RefreshHook refreshHook;

        protected override void Dispose(bool isDisposing)
        {
            // The null-conditional covers disposal that happens before InitializeAsync created the
            // hook.
            refreshHook?.Dispose();
            base.Dispose(isDisposing);
        }
    }
}
