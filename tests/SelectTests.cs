using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Devart.Data.QuickBooks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace QuickBooks.Tests
{
	public class SelectTests : IClassFixture<StandIn>
	{
		private readonly StandIn standIn;

		public SelectTests(StandIn standIn)
		{
			this.standIn = standIn;
		}

		private List<object[]> Query(string sql, params QuickBooksParameter[] parameters)
		{
			return standIn.Query(sql, parameters);
		}

		private string LastQuery()
		{
			return standIn.Server.Requests.Last(r => r.Contains("/query?"));
		}

		[Fact]
		public void ConditionQuickBooksAnswersIsSentToIt()
		{
			List<object[]> rows = Query("SELECT Id, DisplayName FROM Customer WHERE DisplayName = :name", new QuickBooksParameter("name", "Amy's Bird Sanctuary"));
			Assert.Equal(new object[] { "1", "Amy's Bird Sanctuary" }, rows.Single());
			// The apostrophe reaches QuickBooks escaped with a backslash, not doubled as in the
			// SQL text.
			Assert.Contains("WHERE DisplayName='Amy\\'s Bird Sanctuary'", LastQuery());
		}

		[Fact]
		public void ConditionOnlyTheProviderAnswersIsEvaluatedOnTheRows()
		{
			List<object[]> rows = Query("SELECT DisplayName FROM Customer WHERE (BillAddr_City = 'Half Moon Bay' OR UPPER(DisplayName) LIKE 'AMY%') AND ParentRefId IS NULL ORDER BY DisplayName");
			Assert.Equal(new[] { "Amy's Bird Sanctuary", "Bill's Windsurf Shop", "Cool Cars" }, rows.Select(r => r[0]));
			// The whole condition stays local because of the OR with UPPER and LIKE, so nothing is
			// sent as WHERE and the rows are filtered after they arrive.
			Assert.DoesNotContain("WHERE", LastQuery());
		}

		[Fact]
		public void OrderAndLimitAreSentToQuickBooks()
		{
			List<object[]> rows = Query("SELECT DisplayName AS Name FROM Customer ORDER BY DisplayName DESC LIMIT 2 OFFSET 1");
			Assert.Equal(new[] { "Detailing", "Cool Cars" }, rows.Select(r => r[0]));
			// OFFSET 1 becomes STARTPOSITION 2, since QuickBooks counts positions from 1, and
			// LIMIT 2 becomes MAXRESULTS 2.
			Assert.Contains("ORDER BY DisplayName DESC STARTPOSITION 2 MAXRESULTS 2", LastQuery());
			// Quoted identifiers, a table alias, a bare boolean column and LIMIT or OFFSET given
			// as parameters must all work; parameter names are given here with their colon.
			rows = Query("SELECT \"c\".\"Id\", \"c\".\"DisplayName\" FROM \"Customer\" AS \"c\" WHERE \"c\".\"Active\" AND (\"c\".\"DisplayName\" LIKE :p0) ORDER BY \"c\".\"DisplayName\" LIMIT :p1 OFFSET :p2",
				new QuickBooksParameter(":p0", "%o%"), new QuickBooksParameter(":p1", 2), new QuickBooksParameter(":p2", 1));
			Assert.Equal(new[] { "Cool Cars", "Diego Rodriguez" }, rows.Select(r => r[1]));
		}

		[Fact]
		public void JoinGroupByAndAggregates()
		{
			List<object[]> rows = Query("SELECT i.DocNumber, c.DisplayName FROM Invoice i JOIN Customer c ON i.CustomerRefId = c.Id WHERE c.Id <> '2' ORDER BY i.DocNumber");
			Assert.Equal(new[] { "1001 Amy's Bird Sanctuary", "1003 Cool Cars", "1004 Detailing" }, rows.Select(r => r[0] + " " + r[1]));
			rows = Query("SELECT CustomerRefId, COUNT(*) AS n, SUM(TotalAmt) AS total FROM Invoice GROUP BY CustomerRefId HAVING SUM(TotalAmt) >= 300 ORDER BY 1");
			// The {2:0} format rounds the sum to a whole number so the decimal scale of TotalAmt
			// does not matter.
			Assert.Equal(new[] { "1 1 400", "3 1 300", "6 1 300" }, rows.Select(r => string.Format("{0} {1} {2:0}", r[0], r[1], r[2])));
			// Scalar subqueries in HAVING and ORDER BY run as separate queries; ordering by a
			// constant subquery leaves column 1 to decide the order.
			rows = Query("SELECT CustomerRefId FROM Invoice GROUP BY CustomerRefId HAVING SUM(TotalAmt) >= (SELECT MAX(TotalAmt) FROM Invoice WHERE CustomerRefId = '3') ORDER BY (SELECT COUNT(*) FROM Vendor), 1");
			Assert.Equal(new[] { "1", "3", "6" }, rows.Select(r => r[0]));
			// A correlated EXISTS that refers to the outer row, partly through the unqualified
			// DisplayName.
			rows = Query("SELECT c.Id FROM Customer c WHERE EXISTS (SELECT * FROM Invoice i WHERE i.CustomerRefId = c.Id AND i.CustomerRefName = DisplayName AND i.TotalAmt >= 300) ORDER BY 1");
			Assert.Equal(new[] { "1", "3" }, rows.Select(r => r[0]));
		}

		[Fact]
		public void LineItemsOfAnInvoice()
		{
			List<object[]> rows = Query("SELECT Id, InvoiceId, DetailType, Amount, SalesItemLineDetail_ItemRefId FROM InvoiceLineItem WHERE InvoiceId = '2'");
			Assert.Equal(3, rows.Count);
			// Line item Ids join the invoice Id and the line number, as "2_1".
			Assert.Equal(new object[] { "2_1", "2", "SalesItemLineDetail" }, rows[0].Take(3));
			Assert.Equal(400m, rows.Where(r => (string)r[2] == "SalesItemLineDetail").Sum(r => (decimal)r[3]));
			// Line items come from reading their parent invoice by Id.
			Assert.Contains("SELECT * FROM Invoice WHERE Id='2'", LastQuery());
		}

		[Fact]
		public void CountCustomFieldAndInactiveRows()
		{
			// The count is compared with a boxed Int32, so it has to come back as int, not long.
			Assert.Equal(5, Query("SELECT COUNT(*) FROM Customer").Single()[0]);
			Assert.Contains("SELECT count(*) FROM Customer", LastQuery());
			// The custom field name holds a space and '#', so it has to be double-quoted.
			Assert.Equal("102", Query("SELECT \"SalesCustom1_Crew #\" FROM Invoice WHERE DocNumber = '1001'").Single()[0]);
			List<object[]> rows = Query("SELECT DisplayName FROM Customer WHERE Active = false OR DisplayName = 'x'");
			Assert.Equal("Kookies by Kathy", rows.Single()[0]);
			// A condition on Active = false has to ask for inactive rows too, because QuickBooks
			// returns only active ones unless told otherwise.
			Assert.Contains("Active IN (true,false)", LastQuery());
		}

		[Fact]
		public void UnknownTableColumnOrSyntaxFail()
		{
			// Each failure names the unknown table, column or parameter in its message.
			Assert.Contains("Nothing", Assert.Throws<QuickBooksException>(() => Query("SELECT * FROM Nothing")).Message);
			Assert.Contains("Nmae", Assert.Throws<QuickBooksException>(() => Query("SELECT Nmae FROM Customer WHERE Id = '1' OR Id = '2'")).Message);
			Assert.Throws<QuickBooksException>(() => Query("SELECT FROM Customer"));
			Assert.Contains(":missing", Assert.Throws<QuickBooksException>(() => Query("SELECT * FROM Customer WHERE Id = :missing")).Message);
		}
	}

	public class PagingTests : IClassFixture<StandIn>
	{
		private readonly StandIn standIn;

		public PagingTests(StandIn standIn)
		{
			this.standIn = standIn;
		}

		[Fact]
		public void MoreRowsThanOnePage()
		{
			for (int i = 0; i < 1000; i++)
				standIn.Server.Add("Customer", new JObject { { "DisplayName", "Customer " + i }, { "Active", true } });
			using (QuickBooksConnection connection = standIn.Open())
			{
				QuickBooksCommand command = connection.CreateCommand();
				command.CommandText = "SELECT Id FROM Customer";
				int rows = 0;
				using (IDataReader reader = command.ExecuteReader())
					while (reader.Read())
						rows++;
				Assert.Equal(1005, rows);
				// Pages hold 1000 rows, and the second page starts at position 1001.
				Assert.Contains(standIn.Server.Requests, r => r.Contains("STARTPOSITION 1001 MAXRESULTS 1000"));
			}
		}
	}
}
