/*
 * Gives an add-in host one object per product. Derived classes supply the product's settings,
 * licence check, About form and feature flags. The members here turn those into menu actions: web
 * pages, the Visual Studio connection dialog, the About box and Toolbox items. Info and
 * Application are created lazily and then cached. The IUIService given by SetUIService is used,
 * when present, to show dialogs and errors. SetApplication resolves the DTE again and then calls
 * OnLoaded.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using EnvDTE;
using Microsoft.VisualStudio.Shell;

namespace Devart.Common.Addin
{
	// The product's side of the Visual Studio package: its menu commands, dialogs and Toolbox items.
	internal abstract class AddinHost
	{
		private const string SiteUrl = "http://www.vendor.example/";

		/// <summary>
		/// Called lazily by Application and again by each SetApplication, whose result replaces the
		/// cached DTE.
		/// </summary>
		private readonly Func<_DTE> appResolver;
		private _DTE application;
		private AddinConstants info;
		/// <summary>
		/// Null until SetUIService runs; while null, Environment uses Form.ShowDialog and a failed
		/// OpenUrl shows nothing.
		/// </summary>
		private IUIService uiService;

		protected AddinHost(Func<_DTE> appResolver)
		{
			this.appResolver = appResolver;
		}

		internal abstract AddinConstants CreateAddinInfo();

		internal abstract void LicenseCheck();

		internal abstract void OnLoaded();

		protected abstract Form CreateAboutForm();

		internal abstract bool ShowsLicenseLink { get; }
		internal abstract bool HasSampleData { get; }
		internal abstract bool IsTrialLicensed { get; }
		internal abstract bool IsLocalizedUi { get; }
		internal abstract bool RequiresRestart { get; }

		internal virtual bool AddVisualStudioMenuItems { get { return true; } }
		internal virtual bool ShowWizards { get { return true; } }
		internal virtual bool ShowSchemaEditor { get { return false; } }
		internal virtual bool SendUsageStatistics { get { return true; } }
		internal virtual bool ShowAdvertising { get { return true; } }

		internal AddinConstants Info
		{
			// CreateAddinInfo runs on first use only; a null result would be asked for again on
			// each access.
			get { return info ?? (info = CreateAddinInfo()); }
		}

		internal _DTE Application
		{
			get { return application ?? (application = appResolver()); }
		}

		internal void SetUIService(IUIService uiService)
		{
			this.uiService = uiService;
		}

		internal void SetApplication()
		{
			// Resolved again before OnLoaded, so the derived class's load handling sees the
			// current application object.
			application = appResolver();
			OnLoaded();
		}

		/// <summary>
		/// Hook for derived products to give a custom ToolboxItem; the base item ignores the
		/// factory type.
		/// </summary>
		protected virtual ToolboxItem CreateToolboxItem(Type providerFactoryType, Type objectType)
		{
			return GetToolboxItem(providerFactoryType, objectType);
		}

		protected ToolboxItem GetToolboxItem(Type providerFactoryType, Type objectType)
		{
			return new ToolboxItem(objectType);
		}

		// Puts the provider's components (and the DataLink) on a Toolbox tab of their own.
		internal void RegisterServerActiveObject()
		{
			// The Toolbox service and the DTE COM objects are reached from the UI thread; the call
			// throws anywhere else.
			ThreadHelper.ThrowIfNotOnUIThread();
			// The DTE object is also an OLE service provider, so it is wrapped in a managed
			// ServiceProvider to query IToolboxService.
			IToolboxService toolbox = (IToolboxService)new ServiceProvider((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)Application).GetService(typeof(IToolboxService));
			if (toolbox == null)
				return;
			Type connectionType = null;
			foreach (string className in Info.ProviderFactoryClasses)
			{
				// With throwOnError false, a class name that does not resolve is skipped instead
				// of stopping the registration.
				Type type = Type.GetType(className, false);
				if (type == null)
					continue;
				// The first factory type that resolves is the one paired with the DataLink item
				// below.
				connectionType = connectionType ?? type;
				toolbox.AddToolboxItem(CreateToolboxItem(type, type), Info.AssemblyDisplayName);
			}
			// Added even when no class resolved; connectionType is then null, which GetToolboxItem
			// does not use.
			toolbox.AddToolboxItem(CreateToolboxItem(connectionType, typeof(Devart.Data.DataLink)), Info.AssemblyDisplayName);
		}

		// Visual Studio's own connection dialog, where the DDEX provider is offered.
		internal void ConnectionManager()
		{
			ThreadHelper.ThrowIfNotOnUIThread();
			Application.ExecuteCommand("Tools.ConnecttoDatabase", "");
		}

		internal void LicenseDialog()
		{
			LicenseCheck();
		}

		internal void Feedback()
		{
			OpenUrl(Info.BuyUrl);
		}

		internal void Help()
		{
			OpenUrl(ProductUrl + "/docs/");
		}

		// The About box: product, edition and the environment it runs in.
		internal void Environment()
		{
			// The using disposes the form once the modal dialog closes, whichever way it was
			// shown.
			using (Form form = CreateAboutForm())
				if (uiService != null)
					uiService.ShowDialog(form);
				else
					form.ShowDialog();
		}

		internal void Samples()
		{
			OpenUrl(ProductUrl + "/samples.html");
		}

		internal void Support()
		{
			OpenUrl(SiteUrl + "support/");
		}

		internal void Blog()
		{
			OpenUrl(SiteUrl + "blogs/");
		}

		private string ProductUrl
		{
			// For a ShortProviderName of "quickbooks" this is SiteUrl + "dotconnect/quickbooks",
			// and Help then appends "/docs/".
			get { return SiteUrl + "dotconnect/" + Info.ShortProviderName; }
		}

		private void OpenUrl(string url)
		{
			try
			{
				// A URL passed to Process.Start opens in the system's default handler; any
				// exception goes to the catch below.
				System.Diagnostics.Process.Start(url);
			}
			catch (Exception e)
			{
				if (uiService != null)
					uiService.ShowError(e, url);
			}
		}
	}
}
