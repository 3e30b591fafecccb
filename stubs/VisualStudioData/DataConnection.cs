// Stand-in for Visual Studio's DDEX API (not the real assembly): the provider-facing base classes of a DDEX connection
// and the host's connection object, DataConnection, doing the host's part (sites the support, enumerates objects as the
// object support's XML says).
using System;
using System.Data;
using System.Windows.Forms;

namespace Microsoft.VisualStudio.Data
{
	public enum DataConnectionState
	{
		Closed,
		Open,
		Broken
	}

	public abstract class DataConnectionProperties
	{
		public abstract object this[string propertyName] { get; set; }

		public abstract void Parse(string s);

		public abstract string ToFullString();

		public abstract bool IsComplete { get; }

		public abstract string[] GetBasicProperties();
	}

	public abstract class DataConnectionUIControl : UserControl
	{
		private DataConnectionProperties connectionProperties;

		public virtual void Initialize(object connectionProperties)
		{
			this.connectionProperties = (DataConnectionProperties)connectionProperties;
		}

		public abstract void LoadProperties();

		protected DataConnectionProperties ConnectionProperties
		{
			get { return connectionProperties; }
		}
	}

	public abstract class DataConnectionSupport : IServiceProvider
	{
		public virtual void Initialize(object providerObj)
		{
		}

		public object Site { get; set; }

		public abstract string ConnectionString { get; set; }

		public abstract DataConnectionState State { get; }

		public abstract object ProviderObject { get; }

		public abstract bool Open(bool doPromptCheck);

		public abstract void Close();

		public object GetService(Type serviceType)
		{
			return GetServiceImpl(serviceType);
		}

		protected virtual object GetServiceImpl(Type serviceType)
		{
			return null;
		}
	}

	// The host's connection: Server Explorer holds one per connection node.
	public class DataConnection
	{
		public DataConnection(DataConnectionSupport connectionSupport)
		{
			ConnectionSupport = connectionSupport;
			connectionSupport.Site = this;
		}

		public DataConnectionSupport ConnectionSupport { get; private set; }

		public object GetService(Type serviceType)
		{
			return ConnectionSupport.GetService(serviceType);
		}

		// What the host does to list objects of a type: runs the enumerator that the type's Enumerate action names.
		public IDataReader EnumerateObjects(string typeName, object[] restrictions)
		{
			DataObjectSupport objectSupport = (DataObjectSupport)GetService(typeof(DataObjectSupport));
			string handler;
			object[] parameters = objectSupport.GetEnumerateAction(typeName, out handler);
			DataObjectEnumerator enumerator = (DataObjectEnumerator)Activator.CreateInstance(Type.GetType(handler, true), this);
			return enumerator.EnumerateObjects(typeName, null, restrictions, null, parameters);
		}
	}
}
