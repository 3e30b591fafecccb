using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Devart.Common.Addin;
using Devart.Common.Vs;
using Devart.Data.QuickBooks.Addin;
using Devart.Data.QuickBooks.Vs.DDEX;
using EnvDTE;
using Microsoft.VisualStudio.Shell;

namespace Devart.Data.QuickBooks.Vs
{
	/// <summary>
	/// This is the class that implements the package exposed by this assembly.
	/// </summary>
	/// <remarks>
	/// <para>
	/// The minimum requirement for a class to be considered a valid package for Visual Studio
	/// is to implement the IVsPackage interface and register itself with the shell.
	/// This package uses the helper classes defined inside the Managed Package Framework (MPF)
	/// to do it: it derives from the Package class that provides the implementation of the
	/// IVsPackage interface and uses the registration attributes defined in the framework to
	/// register itself and its components with the shell.
	/// </para>
	/// </remarks>
	[PackageRegistration(UseManagedResourcesOnly = true, AllowsBackgroundLoading = true)]
	[ProvideAutoLoad(Microsoft.VisualStudio.Shell.Interop.UIContextGuids80.SolutionExists, PackageAutoLoadFlags.BackgroundLoad)]
	[ProvideAutoLoad(Microsoft.VisualStudio.Shell.Interop.UIContextGuids80.NoSolution, PackageAutoLoadFlags.BackgroundLoad)]
	[ProvideMenuResource(1000, 1)]
	[ProvideService(typeof(QuickBooksProviderObjectFactory), ServiceName = "dotConnect for QuickBooks Provider Object Factory", IsAsyncQueryable = true)]
	[Guid("ED8861D5-F1FE-4F8E-B682-F9C7CF51DF41")]
	[ComVisible(true)]
	internal class QuickBooksDataProviderPackage : RefreshHookPackage
	{
		public QuickBooksDataProviderPackage()
		{
		}

		/// <summary>
		/// The factory is registered before base initialization so it can already be queried while
		/// the base adds menu commands and waits for DTE. Passing true promotes the service to the
		/// shell, beyond this package.
		/// </summary>
		protected override async Task InitializeAsync(CancellationToken cancellationToken,
			IProgress<ServiceProgressData> progress)
		{
			((IAsyncServiceContainer)this).AddService(typeof(QuickBooksProviderObjectFactory), ProvideProviderObjectFactoryServiceAsync, true);
			await base.InitializeAsync(cancellationToken, progress);
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		#region private

		/// <summary>
		/// Creates a new factory for each request of its own type and yields null for any other
		/// type.
		/// </summary>
		private Task<object> ProvideProviderObjectFactoryServiceAsync(IAsyncServiceContainer container, CancellationToken cancellationToken, Type serviceType)
		{
			if (serviceType == typeof(QuickBooksProviderObjectFactory))
				return Task.FromResult<object>(new QuickBooksProviderObjectFactory());

			return Task.FromResult<object>(null);
		}
		#endregion

		protected override AddinHost GetAddin()
		{
			// Created lazily, once. It receives WaitForDte as a delegate so it can wait briefly
			// until DTE has been queried.
			return addin ?? (addin = new QuickBooksAddin(WaitForDte));
		}

		protected override string GetOfficialName()
		{
			return "Devart dotConnect for QuickBooks";
		}

		protected override string GetProductDetails()
		{
			return "Devart dotConnect for QuickBooks\r\nCopyright © Devart 2015-2024. All rights reserved.\r\nWeb: www.vendor.example/dotconnect/QuickBooks\r\nSupport: support@vendor.example";
		}

		protected override string GetProductId()
		{
			return "2.1.10.0";
		}

		protected override Guid GetProductGuid()
		{
			return PackageIdentifiers.PackageGuid;
		}

		protected override string GetPublisherName()
		{
			return "Devart";
		}

		protected override string GetAppName()
		{
			return "dotConnect for QuickBooks";
		}

		protected override string GetAppVersion()
		{
			// The truncated version is part of the uninstall key name read by
			// ShouldInstallHelpFiles, so it has to match the version text in that key.
			return Devart.Common.Utils.TruncateVersion("2.1.10", 2);
		}

		protected string GetEdition()
		{
			return "Trial";
		}
	}
}
