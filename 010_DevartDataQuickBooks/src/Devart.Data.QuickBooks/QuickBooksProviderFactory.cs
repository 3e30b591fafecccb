/*
 * A singleton factory, reached through Instance because the constructor is private, that makes a
 * new connection, command, parameter or connection string builder on each call.
 */
using System.Data.Common;

namespace Devart.Data.QuickBooks
{
	public sealed class QuickBooksProviderFactory : DbProviderFactory
	{
		public static readonly QuickBooksProviderFactory Instance = new QuickBooksProviderFactory();

		private QuickBooksProviderFactory()
		{
		}

		public override DbConnection CreateConnection()
		{
			return new QuickBooksConnection();
		}

		public override DbCommand CreateCommand()
		{
			return new QuickBooksCommand();
		}

		public override DbParameter CreateParameter()
		{
			return new QuickBooksParameter();
		}

		public override DbConnectionStringBuilder CreateConnectionStringBuilder()
		{
			return new QuickBooksConnectionStringBuilder();
		}
	}
}
