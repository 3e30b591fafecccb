using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Windows.Forms;
using Devart.Data.QuickBooks;
using Devart.Data.QuickBooks.Vs.DDEX;
using Microsoft.VisualStudio.Data;
using Xunit;

namespace QuickBooks.Tests
{
	// The Visual Studio DDEX provider (001), driven as Visual Studio drives it, on the DDEX stand-in (stubs/VisualStudioData).
	public class VsTests : IClassFixture<StandIn>
	{
		private readonly StandIn standIn;

		public VsTests(StandIn standIn)
		{
			this.standIn = standIn;
		}

		private static List<string> Names(IDataReader reader)
		{
			List<string> names = new List<string>();
			// Disposes the reader it is given, even when reading fails.
			using (reader)
				while (reader.Read())
					names.Add((string)reader["Name"]);
			return names;
		}

		[Fact]
		public void PropertiesParseAndBuildThroughTheRegisteredFactory()
		{
			Assert.Same(QuickBooksProviderFactory.Instance, DbProviderFactories.GetFactory("Devart.Data.QuickBooks"));
			DataConnectionProperties properties = (DataConnectionProperties)new QuickBooksProviderObjectFactory().CreateObject(typeof(DataConnectionProperties));
			// Keys are matched without regard to case: "company id" is read back as "Company Id".
			properties.Parse("company id=9130;Sandbox=true");
			Assert.Equal("9130", properties["Company Id"]);
			// Properties are incomplete until both Company Id and Refresh Token are set, and an
			// empty value counts as unset.
			Assert.False(properties.IsComplete);
			properties["Refresh Token"] = "AB11token";
			Assert.True(properties.IsComplete);
			QuickBooksConnectionStringBuilder built = new QuickBooksConnectionStringBuilder(properties.ToFullString());
			Assert.Equal("AB11token", built.RefreshToken);
			Assert.True(built.Sandbox);
			properties["Company Id"] = "";
			Assert.False(properties.IsComplete);
		}

		[Fact]
		public void UIControlEditsTheProperties()
		{
			QuickBooksConnectionProperties properties = new QuickBooksConnectionProperties(standIn.ConnectionString);
			// Changes made on the control reach the properties object while it lives, without an
			// explicit save.
			using (DataConnectionUIControl control = (DataConnectionUIControl)new QuickBooksProviderObjectFactory().CreateObject(typeof(DataConnectionUIControl)))
			{
				control.Initialize(properties);
				control.LoadProperties();
				Assert.Equal(standIn.Server.RealmId, control.Controls.Find("tbCompanyId", true).Single().Text);
				((CheckBox)control.Controls.Find("ckbSandbox", true).Single()).Checked = true;
			}
			QuickBooksConnectionStringBuilder built = new QuickBooksConnectionStringBuilder(properties.ToFullString());
			Assert.True(built.Sandbox);
			Assert.Equal(standIn.Server.Url, built.Server);
			Assert.Equal(standIn.Server.RefreshToken, built.RefreshToken);
		}

		[Fact]
		public void SupportOpensThroughTheFactoryBehindTheLicenceCheck()
		{
			int requests = standIn.Server.Requests.Count;
			DataConnectionSupport support = (DataConnectionSupport)new QuickBooksProviderObjectFactory().CreateObject(typeof(DataConnectionSupport));
			support.Initialize(null);
			Assert.IsType<QuickBooksConnection>(support.ProviderObject);
			support.ConnectionString = standIn.ConnectionString;
			Assert.ThrowsAny<Exception>(() => support.Open(false));
			Assert.Equal(DataConnectionState.Closed, support.State);
			Assert.Equal(requests, standIn.Server.Requests.Count);
		}

		[Fact]
		public void SupportAnswersFromTheSchema()
		{
			QuickBooksConnectionSupport support = new QuickBooksConnectionSupport();
			// Starts from a connection already opened by StandIn.Open, past the licence check.
			support.Initialize(standIn.Open());
			DataConnection connection = new DataConnection(support);
			Assert.Equal(DataConnectionState.Open, support.State);

			DataSourceInformation information = (DataSourceInformation)connection.GetService(typeof(DataSourceInformation));
			Assert.Equal("QuickBooks", information[DataSourceInformation.DataSourceProduct]);
			Assert.Equal("\"", information[DataSourceInformation.IdentifierOpenQuote]);

			Assert.IsType<QuickBooksDataViewSupport>(connection.GetService(typeof(DataViewSupport)));
			List<string> tables = Names(connection.EnumerateObjects("Table", null));
			Assert.Contains("Invoice", tables);
			Assert.Contains("InvoiceLineItem", tables);
			List<string> columns = Names(connection.EnumerateObjects("Column", new object[] { "Invoice" }));
			Assert.Contains("CustomerRefId", columns);
			Assert.Contains("SalesCustom1_Crew #", columns);

			DataObjectIdentifierConverter converter = (DataObjectIdentifierConverter)connection.GetService(typeof(DataObjectIdentifierConverter));
			// Only the part that needs it is quoted.
			Assert.Equal("Invoice.\"SalesCustom1_Crew #\"", converter.ConvertToString("Column", new object[] { "Invoice", "SalesCustom1_Crew #" }));
			// Brackets are accepted on input, a doubled quote stands for one quote, and a dot
			// inside quotes stays part of the name.
			Assert.Equal(new object[] { "Invoice", "a\"b.c" }, converter.ConvertToArray("Column", "[Invoice].\"a\"\"b.c\""));
			DataObjectIdentifierResolver resolver = (DataObjectIdentifierResolver)connection.GetService(typeof(DataObjectIdentifierResolver));
			// A column given without its table gets null for the table part.
			Assert.Equal(new object[] { null, "Id" }, resolver.ExpandIdentifier("Column", new object[] { "Id" }));

			support.Close();
			Assert.Equal(DataConnectionState.Closed, support.State);
		}
	}
}
