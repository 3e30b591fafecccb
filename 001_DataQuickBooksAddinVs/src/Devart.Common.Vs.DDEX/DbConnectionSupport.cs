/*
 * Adapts an ADO.NET DbConnection to Visual Studio's DDEX connection model. Initialize must run
 * first, because every other member uses the connection it sets. Open may prompt through
 * ConnectForm, then opens and subscribes to RefreshHook's static Refreshing event, which Close
 * removes. Derived classes set up the connect form and supply the data-source information and
 * identifier converter.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.VisualStudio.Data;

namespace Devart.Common.Vs.DDEX
{
	// A DDEX connection on an ADO.NET provider: the connection comes from the provider factory registered under the
	// invariant name; when asked to, it prompts for what the connection string lacks.
	internal abstract class DbConnectionSupport : DataConnectionSupport
	{
		private readonly string invariantName;
		private DbConnection connection;

		protected DbConnectionSupport(string invariantName)
		{
			this.invariantName = invariantName;
		}

		public override void Initialize(object providerObj)
		{
			// Any provider object that is not a DbConnection, null included, leads to a new
			// connection from the factory; GetFactory throws if the invariant name is not
			// registered.
			connection = providerObj as DbConnection ?? DbProviderFactories.GetFactory(invariantName).CreateConnection();
		}

		public override object ProviderObject
		{
			get { return connection; }
		}

		public override string ConnectionString
		{
			get { return connection.ConnectionString; }
			set { connection.ConnectionString = value; }
		}

		public override DataConnectionState State
		{
			get
			{
				// Connecting, Executing and Fetching all report as Open to Visual Studio.
				switch (connection.State)
				{
					case ConnectionState.Closed:
						return DataConnectionState.Closed;
					case ConnectionState.Broken:
						return DataConnectionState.Broken;
					default:
						return DataConnectionState.Open;
				}
			}
		}

		public override bool Open(bool doPromptCheck)
		{
			if (doPromptCheck)
				using (ConnectForm form = new ConnectForm())
				{
					InitializeConnectForm(form);
					// A cancelled prompt returns false and leaves the connection unopened.
					if (!form.Prompt())
						return false;
				}
			// Skipped when already open, so a repeated Open call does not throw.
			if (connection.State != ConnectionState.Open)
				connection.Open();
			// Removing before adding keeps exactly one subscription per instance, however many
			// times Open runs.
			RefreshHook.Refreshing -= OnRefreshing;
			RefreshHook.Refreshing += OnRefreshing;
			return true;
		}

		public override void Close()
		{
			RefreshHook.Refreshing -= OnRefreshing;
			connection.Close();
		}

		protected abstract void InitializeConnectForm(ConnectForm form);

		/// <summary>
		/// Both services are created anew on each request.
		/// </summary>
		protected override object GetServiceImpl(Type serviceType)
		{
			if (serviceType == typeof(DataSourceInformation))
				return CreateDataSourceInformation();
			if (serviceType == typeof(DataObjectIdentifierConverter))
				return CreateObjectIdentifierConverter();
			return base.GetServiceImpl(serviceType);
		}

		protected abstract DataSourceInformation CreateDataSourceInformation();

		protected abstract DataObjectIdentifierConverter CreateObjectIdentifierConverter();

		private void OnRefreshing(object sender, EventArgs e)
		{
			// Reopening makes the next schema query read from the source again.
			connection.Close();
			connection.Open();
		}
	}
}
