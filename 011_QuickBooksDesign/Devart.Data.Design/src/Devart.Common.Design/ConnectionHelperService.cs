using System;
using System.ComponentModel.Design;
using System.Data;
using System.Data.Common;
using EnvDTE;

namespace Devart.Common.Design
{
	// Gives the design-time editors the provider's connections: creates them and edits them in the provider's connect dialog.
	public abstract class ConnectionHelperService
	{
		protected readonly IServiceProvider serviceProvider;
		protected readonly Project project;

		protected ConnectionHelperService(IServiceProvider serviceProvider)
			: this(serviceProvider, null)
		{
		}

		protected ConnectionHelperService(IServiceProvider serviceProvider, Project project)
		{
			this.serviceProvider = serviceProvider;
			this.project = project;
		}

		public abstract Type ConnectionType { get; }

		public abstract DbConnection CreateConnection();

		// Shows the connect dialog; true when the user connected.
		public abstract bool EditConnection(DbConnection connection);

		// A new connection (a component of the designer when there is one), edited in the connect dialog; null if cancelled.
		public DbConnection NewConnection()
		{
			IDesignerHost host = serviceProvider == null ? null : serviceProvider.GetService(typeof(IDesignerHost)) as IDesignerHost;
			DbConnection connection = host != null ? (DbConnection)host.CreateComponent(ConnectionType) : CreateConnection();
			if (EditConnection(connection))
				return connection;
			if (host != null)
				host.DestroyComponent(connection);
			else
				connection.Dispose();
			return null;
		}

		// The connection opened, in the connect dialog when it can't be opened as it is; false if the user cancelled.
		public bool OpenConnection(IDbConnection connection)
		{
			if (connection.State == ConnectionState.Open)
				return true;
			try
			{
				connection.Open();
				return true;
			}
			catch (DbException)
			{
				return EditConnection((DbConnection)connection);
			}
		}
	}
}
