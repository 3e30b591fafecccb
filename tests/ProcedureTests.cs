using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Devart.Data.QuickBooks;
using Xunit;

namespace QuickBooks.Tests
{
	public class ProcedureTests : IClassFixture<StandIn>
	{
		private readonly StandIn standIn;

		public ProcedureTests(StandIn standIn)
		{
			this.standIn = standIn;
		}

		private List<object[]> Query(string sql)
		{
			return standIn.Query(sql);
		}

		[Fact]
		public void ReportTotalsFollowFromTheTransactions()
		{
			List<object[]> rows = Query("CALL runreport('ProfitAndLoss', '{\"ReportPeriod\":\"All\",\"AccountingMethod\":\"Accrual\"}')");
			Assert.Equal("-195.00", rows.Single(r => (string)r[0] == "Net Income")[1]);
			Assert.Contains(rows, r => (string)r[0] == "Total Income" && (string)r[1] == "1375.00");
			Assert.Contains(Query("CALL getreportcolumns('GeneralLedger')"), r => (string)r[0] == "tx_date");
		}

		[Fact]
		public void EntityNamesOfTheListedEntities()
		{
			List<object[]> rows = Query("EXEC getentitynames 'Term,Vendor'");
			Assert.Equal(Query("SELECT Id, Name FROM Term").Concat(Query("SELECT Id, DisplayName FROM Vendor")).Select(r => r[0] + " " + r[1]).OrderBy(s => s),
				rows.Select(r => r[0] + " " + r[1]).OrderBy(s => s));
			Assert.Throws<QuickBooksException>(() => Query("CALL runreport()"));
			Assert.Throws<QuickBooksException>(() => Query("CALL nothing(1)"));
		}

		[Fact]
		public void DemoCenterMetadataQueries()
		{
			Assert.Contains(Query("SELECT TABLE_NAME, TABLE_TYPE, CUSTOM, CAN_QUERY, API_NAME FROM SYS_TABLES"), r => (string)r[0] == "InvoiceLineItem");
			Assert.Contains(Query("SELECT TABLE_NAME, COLUMN_NAME, DATA_TYPE, IS_NULLABLE FROM SYS_COLUMNS"), r => r[0] + "." + r[1] + " " + r[2] == "Invoice.TotalAmt decimal");
			Assert.Contains(Query("SELECT TABLE_NAME, CONSTRAINT_NAME, CONSTRAINT_TYPE FROM SYS_TABLE_CONSTRAINTS"), r => (string)r[0] == "Invoice" && (string)r[2] == "PRIMARY KEY");
			Assert.Contains(Query(@"SELECT tc.TABLE_NAME, rc.CONSTRAINT_NAME, rc.UNIQUE_CONSTRAINT_NAME, rc.DELETE_RULE
FROM SYS_REFERENTIAL_CONSTRAINTS rc
JOIN SYS_TABLE_CONSTRAINTS tc ON rc.unique_constraint_name = tc.constraint_name"), r => (string)r[0] == "Invoice" && ((string)r[1]).StartsWith("FK_InvoiceLineItem_"));
			Assert.Contains(Query(@"SELECT tc.TABLE_NAME, rc.CONSTRAINT_NAME, kcu.COLUMN_NAME
FROM SYS_REFERENTIAL_CONSTRAINTS rc
JOIN SYS_TABLE_CONSTRAINTS tc ON rc.unique_constraint_name = tc.constraint_name
JOIN SYS_KEY_COLUMN_USAGE kcu ON rc.constraint_name =  kcu.constraint_name"), r => (string)r[0] == "Invoice" && (string)r[2] == "InvoiceId");
		}
	}

	public class GetDeletedTests : IClassFixture<StandIn>
	{
		private readonly StandIn standIn;

		public GetDeletedTests(StandIn standIn)
		{
			this.standIn = standIn;
		}

		[Fact]
		public void GetDeletedListsAnEntityDeletedNow()
		{
			using (QuickBooksConnection connection = standIn.Open())
			{
				new QuickBooksCommand("DELETE FROM Invoice WHERE DocNumber = '1003'", connection).ExecuteNonQuery();
				QuickBooksCommand command = new QuickBooksCommand("getdeleted", connection) { CommandType = CommandType.StoredProcedure };
				command.Parameters.AddWithValue("entity", "Invoice");
				command.Parameters.AddWithValue("from", DateTime.UtcNow.AddDays(-1));
				command.Parameters.AddWithValue("to", DateTime.UtcNow.AddDays(1));
				using (IDataReader reader = command.ExecuteReader())
				{
					Assert.True(reader.Read());
					Assert.Equal("4", reader.GetString(0));
				}
				command.Parameters["to"].Value = DateTime.UtcNow.AddDays(-1);
				using (IDataReader reader = command.ExecuteReader())
					Assert.False(((System.Data.Common.DbDataReader)reader).HasRows);
				new QuickBooksCommand("CALL disconnect()", connection).ExecuteNonQuery();
				Assert.Equal("1", new QuickBooksCommand("SELECT Id FROM Customer WHERE Id = '1'", connection).ExecuteScalar());
			}
		}
	}
}
