using System.Linq;
using Devart.Data;
using Devart.Data.QuickBooks;
using Xunit;

namespace QuickBooks.Tests
{
	public class LoaderTests : IClassFixture<StandIn>
	{
		private readonly StandIn standIn;

		public LoaderTests(StandIn standIn)
		{
			this.standIn = standIn;
		}

		[Fact]
		public void LoadUpdateAndDeleteCustomersInBatches()
		{
			using (QuickBooksConnection connection = standIn.Open())
			{
				QuickBooksLoader loader = new QuickBooksLoader("Customer", connection);
				loader.Columns.Add("DisplayName");
				loader.Columns.Add("CompanyName");
				// Open() is rejected for the loader; loading starts with OpenLoader().
				Assert.Throws<QuickBooksException>(() => loader.Open());
				// Batch requests already sent are counted first, so the check below counts only
				// this loader's requests.
				int batches = standIn.Server.Requests.Count(r => r.StartsWith("POST") && r.Contains("/batch"));
				loader.OpenLoader();
				for (int i = 0; i < 32; i++)
				{
					loader.SetValue("DisplayName", "Loaded " + i);
					// Index 1 is CompanyName, because columns are indexed in the order they were
					// added.
					loader.SetValue(1, "Company " + i);
					loader.NextRow();
				}
				// A duplicate DisplayName. Close throws for this single row, but Results still
				// holds all 33 rows and the other 32 succeed.
				loader.SetValue(0, "Amy's Bird Sanctuary");
				loader.NextRow();
				SqlShimLoaderException error = Assert.Throws<SqlShimLoaderException>(() => loader.Close());
				Assert.Equal(33, loader.Results.Count);
				Assert.Contains("already exists", error.Errors.Single().ErrorText);
				// All 33 rows go out in exactly two batch requests.
				Assert.Equal(2, standIn.Server.Requests.Count(r => r.StartsWith("POST") && r.Contains("/batch")) - batches);
				string[] ids = loader.Results.Where(r => r.Success).Select(r => r.Id).ToArray();
				Assert.Equal(32, ids.Length);
				Assert.Equal("Company 31", (string)standIn.Server.Get("Customer", ids[31])["CompanyName"]);

				loader = new QuickBooksLoader("Customer", connection) { Mode = LoaderMode.Update };
				loader.Columns.Add("Id");
				loader.Columns.Add("CompanyName");
				loader.OpenLoader();
				for (int i = 0; i < 3; i++)
				{
					loader.SetValue(0, ids[i]);
					loader.SetValue(1, "Updated " + i);
					loader.NextRow();
				}
				loader.Close();
				Assert.Equal("Updated 2", (string)standIn.Server.Get("Customer", ids[2])["CompanyName"]);
				// Update mode writes only the listed columns, so DisplayName keeps its loaded
				// value.
				Assert.Equal("Loaded 2", (string)standIn.Server.Get("Customer", ids[2])["DisplayName"]);

				loader = new QuickBooksLoader("Customer", connection) { Mode = LoaderMode.Delete };
				// In Delete mode the generated column set is just Id.
				loader.CreateColumns();
				Assert.Equal("Id", loader.Columns.Single().Name);
				loader.OpenLoader();
				loader.SetValue(0, ids[5]);
				loader.NextRow();
				loader.Close();
				Assert.False((bool)standIn.Server.Get("Customer", ids[5])["Active"]);
				Assert.True(loader.Results.Single().Success);
			}
		}
	}
}
