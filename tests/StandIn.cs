using System;
using Devart.Data.QuickBooks;
using QuickBooksOnline;

namespace QuickBooks.Tests
{
	// One QuickBooks Online stand-in per test class, on a free loopback port.
	public sealed class StandIn : IDisposable
	{
		public readonly QuickBooksOnlineServer Server = new QuickBooksOnlineServer();

		public StandIn()
		{
			Server.Start(0);
		}

		public string ConnectionString
		{
			get
			{
				return string.Format("Company Id={0};Refresh Token={1};Client Id={2};Client Secret={3};Server={4}",
					Server.RealmId, Server.RefreshToken, Server.ClientId, Server.ClientSecret, Server.Url);
			}
		}

		// Opens a connection behind the licence check: the internal connection that Open() creates after it.
		public QuickBooksConnection Open(string connectionString = null)
		{
			QuickBooksConnection connection = new QuickBooksConnection(connectionString ?? ConnectionString);
			connection.Open(new ConnectionContext(new QuickBooksSettings(connection.ConnectionString)));
			return connection;
		}

		public void Dispose()
		{
			Server.Dispose();
		}
	}
}
