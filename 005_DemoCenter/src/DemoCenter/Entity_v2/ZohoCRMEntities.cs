/*
 * Entity context for this model: each constructor takes its connection from a named configuration
 * entry, a given connection string or an EntityConnection, turns on lazy loading, then calls the
 * OnContextCreated hook.
 */
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;

namespace DemoCenter.Entity_v2
{
	public partial class ZohoCRMEntities : global::Devart.Data.Zoho.ZohoEntityContext
	{
		public ZohoCRMEntities()
			: base("name=ZohoCRMEntitiesInNet4.0C#")
		{
			this.ContextOptions.LazyLoadingEnabled = true;
			OnContextCreated();
		}

		public ZohoCRMEntities(string connectionString)
			: base(connectionString)
		{
			this.ContextOptions.LazyLoadingEnabled = true;
			OnContextCreated();
		}

		public ZohoCRMEntities(EntityConnection connection)
			: base(connection)
		{
			this.ContextOptions.LazyLoadingEnabled = true;
			OnContextCreated();
		}
		partial void OnContextCreated();
	}
}
