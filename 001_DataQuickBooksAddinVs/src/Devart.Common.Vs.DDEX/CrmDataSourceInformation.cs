using System.Data.Common;
using Microsoft.VisualStudio.Data;

namespace Devart.Common.Vs.DDEX
{
	// What Visual Studio asks about a cloud data source: the product and version come from the open connection,
	// the SQL dialect (quoting, parameters, one flat namespace of tables) is the one of the SqlShim providers.
	internal class CrmDataSourceInformation : DataSourceInformation
	{
		public CrmDataSourceInformation(DataConnection connection) :
			base(connection)
		{
			AddProperty(IdentifierOpenQuote, "\"");
			AddProperty(IdentifierCloseQuote, "\"");
			AddProperty(IdentifierPartsCaseSensitive, false);
			AddProperty(CatalogSupported, false);
			AddProperty(SchemaSupported, false);
			AddProperty(ParameterPrefix, ":");
			AddProperty(SupportsAnsi92Sql, true);
		}

		protected override object RetrieveValue(string propertyName)
		{
			DbConnection connection = (DbConnection)Connection.ConnectionSupport.ProviderObject;
			switch (propertyName)
			{
				case DataSourceProduct:
					string name = connection.GetType().Name;
					return name.EndsWith("Connection") ? name.Substring(0, name.Length - "Connection".Length) : name;
				case DataSourceVersion:
					return connection.ServerVersion;
			}
			return base.RetrieveValue(propertyName);
		}
	}
}
