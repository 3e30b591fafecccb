using System.Data;
using System.IO;
using System.Linq;
using DemoCenter;
using Devart.Data.QuickBooks;
using Xunit;

namespace QuickBooks.Tests
{
	// The Demo Center's code that is not WPF: DemoContext, and what SqlPage's Execute does with it.
	public class DemoCenterTests : IClassFixture<StandIn>
	{
		private readonly StandIn standIn;

		public DemoCenterTests(StandIn standIn)
		{
			this.standIn = standIn;
		}

		[Fact]
		public void SqlPageSampleFillsATableOnTheContextsConnection()
		{
			DemoContext context = new DemoContext();
			context.ConnectionString = standIn.ConnectionString;
			QuickBooksConnection connection = context.GetConnection();
			// The adapter below calls context.GetConnection() again and gets this same, already
			// opened connection.
			connection.Open(new ConnectionContext(new QuickBooksSettings(connection.ConnectionString)));

			DataTable table = new DataTable();
			using (QuickBooksDataAdapter da = new QuickBooksDataAdapter(@"SELECT f.Id, c.Id, c.DisplayName, c.CompanyName
FROM Invoice f
JOIN Customer c ON f.CustomerRefId = c.Id", context.GetConnection()))
				da.Fill(table);
			// Pairs each invoice with its customer, sorted on both sides since row order is not
			// fixed; the join must give one row per invoice.
			Assert.Equal(standIn.Server.List("Invoice").Select(i => (string)i["Id"] + " " + (string)i.SelectToken("CustomerRef.value")).OrderBy(s => s),
				table.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1]).OrderBy(s => s));
			Assert.Contains(table.Rows.Cast<DataRow>(), r => (string)r[2] == "Amy's Bird Sanctuary");
		}

		[Fact]
		public void ContextKeepsTheConnectionStringAndTheLicenceRefusesEntityFramework()
		{
			// A fresh random folder, so SaveState has to create it; the Delete at the end would
			// throw if it did not.
			string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "DemoCenter.txt");
			DemoContext context = new DemoContext { StateFile = file };
			context.ConnectionString = standIn.ConnectionString;
			QuickBooksConnection connection = context.GetConnection();
			Assert.Same(connection, context.GetConnection());
			context.SaveState();

			DemoContext next = new DemoContext { StateFile = file };
			next.LoadState();
			Assert.Equal(standIn.ConnectionString, next.ConnectionString);
			// Setting ConnectionString later changes what GetConnection hands out.
			context.ConnectionString = "Company Id=1";
			Assert.Equal("Company Id=1", context.GetConnection().ConnectionString);
			Assert.False(context.IsProfessionalEdition());
			Directory.Delete(Path.GetDirectoryName(file), true);
		}
	}
}
