// Stand-in for Visual Studio's DDEX API (not the real assembly): the ADO.NET-based classes of
// Microsoft.VisualStudio.Data.AdoDotNet that 001 derives from or names in its XML.
using System;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace Microsoft.VisualStudio.Data.AdoDotNet
{
	// Connection properties kept in the provider's own connection string builder, from the registered provider factory.
	public class AdoDotNetConnectionProperties : DataConnectionProperties
	{
		private readonly DbConnectionStringBuilder builder;

		public AdoDotNetConnectionProperties(string providerInvariantName)
		{
			builder = DbProviderFactories.GetFactory(providerInvariantName).CreateConnectionStringBuilder();
		}

		public AdoDotNetConnectionProperties(string providerInvariantName, string connectionString) :
			this(providerInvariantName)
		{
			Parse(connectionString);
		}

		public override object this[string propertyName]
		{
			get
			{
				object value;
				return builder.TryGetValue(propertyName, out value) ? value : null;
			}
			set { builder[propertyName] = value; }
		}

		public override void Parse(string s)
		{
			builder.ConnectionString = s;
		}

		public override string ToFullString()
		{
			return builder.ConnectionString;
		}

		public override bool IsComplete
		{
			get { return true; }
		}

		public override string[] GetBasicProperties()
		{
			return builder.Keys.Cast<string>().ToArray();
		}
	}

	public class AdoDotNetProviderObjectFactory
	{
		public virtual object CreateObject(Type objType)
		{
			return null;
		}
	}

	// Lists objects through DbConnection.GetSchema: the first parameter is the schema collection.
	public class AdoDotNetObjectEnumerator : DataObjectEnumerator
	{
		public AdoDotNetObjectEnumerator(DataConnection connection) :
			base(connection)
		{
		}

		public override IDataReader EnumerateObjects(string typeName, object[] items, object[] restrictions, string sort, object[] parameters)
		{
			DbConnection connection = (DbConnection)Connection.ConnectionSupport.ProviderObject;
			string[] values = restrictions == null ? null : restrictions.Select(r => r == null ? null : r.ToString()).ToArray();
			return connection.GetSchema((string)parameters[0], values).CreateDataReader();
		}
	}
}
