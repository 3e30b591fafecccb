using System;
using System.Data;
using System.Linq;
using Devart.Data.QuickBooks;
using Xunit;

namespace QuickBooks.Tests
{
	/// <summary>
	/// IClassFixture gives every test in this class the same StandIn, so its Requests list still
	/// holds requests from tests run earlier. Contains checks can match those, while counts compare
	/// before and after.
	/// </summary>
	public class ConnectionTests : IClassFixture<StandIn>
	{
		private readonly StandIn standIn;

		public ConnectionTests(StandIn standIn)
		{
			this.standIn = standIn;
		}

		[Fact]
		public void OpenReadsTablesColumnsAndCustomFields()
		{
			using (QuickBooksConnection connection = standIn.Open())
			{
				Assert.Equal(ConnectionState.Open, connection.State);
				string[] tables = connection.GetSchema("Tables").Rows.Cast<DataRow>().Select(r => (string)r["Name"]).ToArray();
				Assert.Contains("Invoice", tables);
				Assert.Contains("InvoiceLineItem", tables);
				Assert.Contains("InvoiceRecurringTransaction", tables);
				Assert.DoesNotContain("InvoiceLineItemType", tables);
				Assert.DoesNotContain("LinkedTxn", tables);

				DataRow[] invoice = connection.GetSchema("Columns", new[] { "Invoice" }).Rows.Cast<DataRow>().ToArray();
				Assert.Contains(invoice, r => (string)r["Name"] == "Id" && (bool)r["Key"]);
				Assert.Contains(invoice, r => (string)r["Name"] == "CustomerRefId");
				Assert.Contains(invoice, r => (string)r["Name"] == "SalesCustom1_Crew #" && (string)r["DataType"] == "String");
				string[] lines = connection.GetSchema("Columns", new[] { "InvoiceLineItem" }).Rows.Cast<DataRow>().Select(r => (string)r["Name"]).ToArray();
				Assert.Contains("InvoiceId", lines);
				Assert.Contains("SalesItemLineDetail_ItemRefId", lines);
				// A restriction array with a trailing null must give the same columns as one that
				// names only the table.
				Assert.Contains("PurchaseCustom1_Project", connection.GetSchema("Columns", new[] { "PurchaseOrder", null }).Rows.Cast<DataRow>().Select(r => (string)r["Name"]));
				// Sales custom fields appear on Invoice (above) but must not appear on Customer.
				Assert.DoesNotContain(connection.GetSchema("Columns", new[] { "Customer" }).Rows.Cast<DataRow>(), r => ((string)r["Name"]).StartsWith("SalesCustom"));
				// GetSchema with no name lists the schema collections, so exactly three are
				// offered. Procedures is not one of them.
				Assert.Equal(3, connection.GetSchema().Rows.Count);
				Assert.Throws<ArgumentException>(() => connection.GetSchema("Procedures"));
			}
			Assert.Contains(standIn.Server.Requests, r => r.StartsWith("GET /v3/company/" + standIn.Server.RealmId + "/preferences"));
		}

		[Fact]
		public void OpenRefusesWithoutLicence()
		{
			// The count taken before lets the last check show that the refused Open never reached
			// the server.
			int requests = standIn.Server.Requests.Count;
			QuickBooksConnection connection = new QuickBooksConnection(standIn.ConnectionString);
			Assert.ThrowsAny<Exception>(() => connection.Open());
			// A failed Open leaves the connection Closed.
			Assert.Equal(ConnectionState.Closed, connection.State);
			Assert.Throws<QuickBooksException>(() => quickbookslv.ch(1));
			Assert.Equal(requests, standIn.Server.Requests.Count);
		}

		[Fact]
		public void WrongRefreshTokenOrClientFails()
		{
			// A leading x spoils the value. The OAuth error code comes back as Message and the
			// HTTP status as Code.
			QuickBooksException e = Assert.Throws<QuickBooksException>(() => standIn.Open(standIn.ConnectionString.Replace("Refresh Token=", "Refresh Token=x")));
			Assert.Equal("invalid_grant", e.Errors[0].Message);
			Assert.Equal(400, e.Errors[0].Code);
			e = Assert.Throws<QuickBooksException>(() => standIn.Open(standIn.ConnectionString.Replace("Client Secret=", "Client Secret=x")));
			Assert.Equal("invalid_client", e.Errors[0].Message);
			Assert.Equal(401, e.Errors[0].Code);
		}

		[Fact]
		public void ExpiredAccessTokenIsRefreshed()
		{
			standIn.Open().Close();
			standIn.Server.ExpireAccessTokens();
			using (QuickBooksConnection connection = standIn.Open())
				Assert.Equal(ConnectionState.Open, connection.State);
			Assert.Contains(standIn.Server.Requests, r => r.StartsWith("POST /oauth2/v1/tokens/bearer"));
		}

		[Fact]
		public void ConnectionStringKeys()
		{
			// Keys match with or without spaces and in any case, and yes is read as true for
			// Sandbox.
			QuickBooksSettings settings = new QuickBooksSettings("CompanyId=1;sandbox=yes;RefreshToken=r;ClientId=c;ClientSecret=s;Proxy Host=h;Proxy Port=3128");
			Assert.Equal("1", settings.GetCompanyId());
			Assert.True(settings.IsSandbox());
			Assert.Equal("r", settings.GetRefreshToken());
			Assert.Equal("h", settings.GetProxyHost());
			Assert.Equal(3128, settings.GetProxyPort());
			// An unknown key (Password) and a Sandbox value such as maybe are both refused.
			Assert.Throws<ArgumentException>(() => new QuickBooksConnection("Company Id=1;Password=x"));
			Assert.Throws<ArgumentException>(() => new QuickBooksSettings("Sandbox=maybe"));

			// The builder keeps values parsed from its string alongside those set later, and its
			// ConnectionString reads back through QuickBooksSettings.
			QuickBooksConnectionStringBuilder builder = new QuickBooksConnectionStringBuilder("Company Id=1;Sandbox=true");
			builder.RefreshToken = "r";
			Assert.True(builder.Sandbox);
			Assert.Equal("1", new QuickBooksSettings(builder.ConnectionString).GetCompanyId());
		}
	}
}
