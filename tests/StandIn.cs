using System;
using System.Collections.Generic;
using System.Data;
using Devart.Data.QuickBooks;
using QuickBooksOnline;

// One test at a time: WinForms and System.Drawing on Mono (libgdiplus) crash the test host when tests use them from two threads.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace QuickBooks.Tests
{
	// One QuickBooks Online stand-in per test class, on a free loopback port.
	public sealed class StandIn : IDisposable
	{
		public readonly QuickBooksOnlineServer Server = new QuickBooksOnlineServer();

		public StandIn()
		{
			// Port 0 lets the system pick a free port, which is why tests read the address from
			// Server.Url.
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
			// The settings come from connection.ConnectionString, the value the connection holds.
			connection.Open(new ConnectionContext(new QuickBooksSettings(connection.ConnectionString)));
			return connection;
		}

		// The rows of a command, as arrays of values.
		public static List<object[]> Rows(QuickBooksCommand command)
		{
			List<object[]> rows = new List<object[]>();
			// Values are copied out here because the reader and its connection are closed once the
			// caller returns.
			using (IDataReader reader = command.ExecuteReader())
				while (reader.Read())
				{
					object[] values = new object[reader.FieldCount];
					reader.GetValues(values);
					rows.Add(values);
				}
			return rows;
		}

		public List<object[]> Query(string sql, params QuickBooksParameter[] parameters)
		{
			// Each query opens and disposes its own connection.
			using (QuickBooksConnection connection = Open())
			{
				QuickBooksCommand command = new QuickBooksCommand(sql, connection);
				foreach (QuickBooksParameter parameter in parameters)
					command.Parameters.Add(parameter);
				return Rows(command);
			}
		}

		public void Dispose()
		{
			Server.Dispose();
		}
	}
}
