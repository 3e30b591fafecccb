/*
 * Abstract description of a provider: subclasses supply the factory, the monitor, connection
 * options parsing and inner connections, and GetConnectionOptions parses a connection string with
 * null as the starting options.
 */
using System.Data.Common;

namespace Devart.Data
{
	internal abstract class ProviderOptions
	{
		public abstract DbProviderFactory GetProviderFactory();

		internal abstract Devart.Common.DbMonitor GetMonitor();

		protected abstract Devart.Common.DbConnectionOptions CreateConnectionOptions(string connectionString, Devart.Common.DbConnectionOptions options);

		internal abstract IInnerConnection CreateConnection(IConnectionSettings settings);

		protected abstract string GetProviderName();

		internal Devart.Common.DbConnectionOptions GetConnectionOptions(string connectionString)
		{
			return CreateConnectionOptions(connectionString, null);
		}
	}
}
