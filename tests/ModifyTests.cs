using System;
using System.Data;
using System.Linq;
using Devart.Data.QuickBooks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace QuickBooks.Tests
{
	public class ModifyTests : IClassFixture<StandIn>
	{
		private readonly StandIn standIn;

		public ModifyTests(StandIn standIn)
		{
			this.standIn = standIn;
		}

		/// <summary>
		/// Parameters come as alternating name and value pairs. An odd count fails when the missing
		/// value is read.
		/// </summary>
		private static QuickBooksCommand Command(QuickBooksConnection connection, string sql, params object[] parameters)
		{
			QuickBooksCommand command = connection.CreateCommand();
			command.CommandText = sql;
			for (int i = 0; i < parameters.Length; i += 2)
				command.Parameters.AddWithValue((string)parameters[i], parameters[i + 1]);
			return command;
		}

		[Fact]
		public void InsertUpdateAndDeleteACustomer()
		{
			using (QuickBooksConnection connection = standIn.Open())
			{
				string id;
				// BillAddr_City is the flattened name of the nested BillAddr.City field.
				using (IDataReader reader = Command(connection, "INSERT INTO Customer (DisplayName, GivenName, BillAddr_City) VALUES (:name, 'Ann', :city) RETURNING Id, SyncToken",
					"name", "Ann's Flowers", "city", "Palo Alto").ExecuteReader())
				{
					Assert.True(reader.Read());
					id = reader.GetString(0);
					Assert.Equal("0", reader.GetString(1));
					// RecordsAffected can already be read while the reader is still open.
					Assert.Equal(1, reader.RecordsAffected);
				}
				Assert.Equal("Palo Alto", (string)standIn.Server.Get("Customer", id).SelectToken("BillAddr.City"));

				Assert.Equal(1, Command(connection, "UPDATE Customer SET CompanyName = 'Ann Co' WHERE Id = :id", "id", id).ExecuteNonQuery());
				object[] row = new object[3];
				using (IDataReader reader = Command(connection, "SELECT CompanyName, GivenName, SyncToken FROM Customer WHERE Id = :id", "id", id).ExecuteReader())
				{
					reader.Read();
					reader.GetValues(row);
				}
				// The update raised SyncToken from "0" to "1".
				Assert.Equal(new object[] { "Ann Co", "Ann", "1" }, row);

				// Once the update has advanced SyncToken, matching on the old token "0" is a stale
				// write. The server rejects it with code 5010.
				QuickBooksException stale = Assert.Throws<QuickBooksException>(() => Command(connection, "UPDATE Customer SET CompanyName = 'x' WHERE Id = :id AND SyncToken = '0'", "id", id).ExecuteNonQuery());
				Assert.Equal(5010, stale.Errors[0].Code);

				// The doubled quote escapes the apostrophe inside the SQL literal.
				Assert.Equal(1, Command(connection, "DELETE FROM Customer WHERE DisplayName = 'Ann''s Flowers'").ExecuteNonQuery());
				Assert.False((bool)standIn.Server.Get("Customer", id)["Active"]);

				// Setting ParentRefId stores ParentRef.value, and the server then marks the
				// customer as a Job.
				JObject job = standIn.Server.Get("Customer", (string)Command(connection, "INSERT INTO Customer (DisplayName, ParentRefId) VALUES ('Cool Cars: Job 2', '3') RETURNING Id").ExecuteScalar());
				Assert.True((bool)job["Job"]);
				Assert.Equal("3", (string)job.SelectToken("ParentRef.value"));
			}
		}

		[Fact]
		public void InsertAnInvoiceWithLinesThenDeleteIt()
		{
			using (QuickBooksConnection connection = standIn.Open())
			{
				string lines = "[{\"DetailType\":\"SalesItemLineDetail\",\"Amount\":100,\"Description\":\"Design\",\"SalesItemLineDetail_ItemRefId\":\"1\",\"SalesItemLineDetail_Qty\":2,\"SalesItemLineDetail_UnitPrice\":50}," +
					"{\"DetailType\":\"SalesItemLineDetail\",\"Amount\":30,\"SalesItemLineDetail_ItemRefId\":\"2\"}]";
				// A column name with a space and '#' must be double-quoted. It maps to the
				// invoice's first CustomField.
				object id = Command(connection, "INSERT INTO Invoice (CustomerRefId, TxnDate, Line, \"SalesCustom1_Crew #\") VALUES ('1', :date, :lines, '7') RETURNING Id",
					"date", new DateTime(2026, 7, 1), "lines", lines).ExecuteScalar();
				JObject invoice = standIn.Server.Get("Invoice", (string)id);
				// 130 is the sum of the two line amounts, 100 + 30.
				Assert.Equal(130m, (decimal)invoice["TotalAmt"]);
				Assert.Equal("7", (string)invoice.SelectToken("CustomField[0].StringValue"));
				Assert.Equal(new[] { 100m, 30m }, Command(connection, "SELECT Amount FROM InvoiceLineItem WHERE InvoiceId = :id AND DetailType = 'SalesItemLineDetail'", "id", id)
					.ExecuteReader().Cast<IDataRecord>().Select(r => r.GetDecimal(0)));

				// An invoice with no customer and no lines is rejected by the server.
				QuickBooksException missing = Assert.Throws<QuickBooksException>(() => Command(connection, "INSERT INTO Invoice (TxnDate) VALUES ('2026-07-02')").ExecuteNonQuery());
				Assert.NotEmpty(missing.Errors);

				Assert.Equal(1, Command(connection, "DELETE FROM Invoice WHERE Id = :id", "id", id).ExecuteNonQuery());
				// A deleted invoice is gone entirely, unlike a deleted customer, which stays with
				// Active false.
				Assert.Null(standIn.Server.Get("Invoice", (string)id));
			}
		}

		[Fact]
		public void FieldsWrittenThroughAnotherField()
		{
			using (QuickBooksConnection connection = standIn.Open())
			{
				// NameOf 'Vendor' with VendorRefId fills VendorRef and leaves EmployeeRef unset.
				JObject time = standIn.Server.Get("TimeActivity", (string)Command(connection, "INSERT INTO TimeActivity (NameOf, VendorRefId, TxnDate, Hours, Minutes) VALUES ('Vendor', '2', '2026-01-05', 2, 0) RETURNING Id").ExecuteScalar());
				Assert.Equal("2", (string)time.SelectToken("VendorRef.value"));
				Assert.Null(time["EmployeeRef"]);

				Assert.Equal(1, Command(connection, "UPDATE Item SET SubItem = false WHERE Id = '1'").ExecuteNonQuery());
				Assert.False((bool)standIn.Server.Get("Item", "1")["SubItem"]);

				JObject transfer = standIn.Server.Get("Transfer", (string)Command(connection, "INSERT INTO Transfer (FromAccountRefId, ToAccountRefId, Amount, TransactionLocationType) VALUES ('1', '5', 5, 'WithinFrance') RETURNING Id").ExecuteScalar());
				Assert.Equal("WithinFrance", (string)transfer["TransactionLocationType"]);
			}
		}

		[Fact]
		public void DataAdapterWithCommandBuilder()
		{
			using (QuickBooksConnection connection = standIn.Open())
			{
				QuickBooksDataAdapter adapter = new QuickBooksDataAdapter("SELECT Id, SyncToken, DisplayName, CompanyName FROM Customer", connection);
				QuickBooksCommandBuilder builder = new QuickBooksCommandBuilder(adapter);
				DataTable table = new DataTable();
				adapter.FillSchema(table, SchemaType.Source);
				Assert.Equal("Id", table.PrimaryKey.Single().ColumnName);
				adapter.Fill(table);
				Assert.Equal(5, table.Rows.Count);

				string newId = standIn.Server.Add("Customer", new JObject { { "DisplayName", "To Delete" }, { "Active", true } });
				// Clearing before the refill reloads the table, so it contains the customer just
				// added on the server.
				table.Clear();
				adapter.Fill(table);
				table.Select("DisplayName = 'Cool Cars'")[0]["CompanyName"] = "Cool Cars Inc.";
				table.Select("Id = '" + newId + "'")[0].Delete();
				table.Rows.Add("new", null, "Gina's Garden", "Gina Co");
				int updating = 0, updated = 0;
				adapter.RowUpdating += (sender, e) => updating++;
				adapter.RowUpdated += (sender, e) => { updated++; Assert.Equal(1, e.RecordsAffected); };
				// One modified, one deleted and one added row: each raises one RowUpdating and one
				// RowUpdated event, and each affects one record.
				Assert.Equal(3, adapter.Update(table));
				Assert.Equal(3, updating);
				Assert.Equal(3, updated);
				Assert.Equal("Cool Cars Inc.", (string)standIn.Server.Get("Customer", "3")["CompanyName"]);
				Assert.False((bool)standIn.Server.Get("Customer", newId)["Active"]);
				Assert.Contains(standIn.Server.List("Customer"), c => (string)c["DisplayName"] == "Gina's Garden" && (string)c["CompanyName"] == "Gina Co");
				// The generated update matches on both Id and SyncToken, so it fails on a row
				// changed elsewhere instead of overwriting it.
				Assert.Matches("WHERE \\(\\(\"Id\" = :p\\d\\) AND \\(\"SyncToken\" = :p\\d\\)\\)$", builder.GetUpdateCommand().CommandText);
			}
		}
	}
}
