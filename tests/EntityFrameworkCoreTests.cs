using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Devart.Data.QuickBooks;
using Devart.Data.QuickBooks.Entity;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Scaffolding;
using Microsoft.EntityFrameworkCore.Scaffolding.Internal;
using Microsoft.EntityFrameworkCore.Scaffolding.Metadata;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Xunit;

namespace QuickBooks.Tests
{
	public class EntityFrameworkCoreTests : IClassFixture<StandIn>
	{
		public class Customer
		{
			public string Id { get; set; }
			public string SyncToken { get; set; }
			public string DisplayName { get; set; }
			public string CompanyName { get; set; }
			public bool Active { get; set; }
			public List<Invoice> Invoices { get; set; }
		}

		public class Invoice
		{
			public string Id { get; set; }
			public string DocNumber { get; set; }
			public string CustomerRefId { get; set; }
			public decimal? TotalAmt { get; set; }
			public string PrivateNote { get; set; }
			public Customer Customer { get; set; }
			public List<InvoiceLineItem> Lines { get; set; }
		}

		public class InvoiceLineItem
		{
			public string Id { get; set; }
			public string InvoiceId { get; set; }
			public decimal Amount { get; set; }
			public string DetailType { get; set; }
		}

		public class Context : DbContext
		{
			private readonly QuickBooksConnection connection;

			public Context(QuickBooksConnection connection)
			{
				this.connection = connection;
			}

			public DbSet<Customer> Customers { get; set; }
			public DbSet<Invoice> Invoices { get; set; }

			protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
			{
				// The context is handed a connection its caller already opened and disposes.
				// ContextsLeaveTheGivenConnectionOpen checks that the context does not close it.
				optionsBuilder.UseQuickBooks(connection);
			}

			protected override void OnModelCreating(ModelBuilder modelBuilder)
			{
				modelBuilder.Entity<Customer>().ToTable("Customer");
				// The server assigns Id on insert, so EF Core must read it back instead of sending
				// one.
				modelBuilder.Entity<Customer>().Property(c => c.Id).ValueGeneratedOnAdd();
				// SyncToken changes on every write. Reading it back after each save gives "0"
				// after the insert and "1" after the update.
				modelBuilder.Entity<Customer>().Property(c => c.SyncToken).ValueGeneratedOnAddOrUpdate();
				modelBuilder.Entity<Invoice>().ToTable("Invoice");
				modelBuilder.Entity<Invoice>().HasOne(i => i.Customer).WithMany(c => c.Invoices).HasForeignKey(i => i.CustomerRefId);
				modelBuilder.Entity<InvoiceLineItem>().ToTable("InvoiceLineItem");
				// Line items have no DbSet and no back navigation; they are reachable only through
				// Invoice.Lines, as the Include test shows.
				modelBuilder.Entity<Invoice>().HasMany(i => i.Lines).WithOne().HasForeignKey(l => l.InvoiceId);
			}
		}

		private readonly StandIn standIn;

		public EntityFrameworkCoreTests(StandIn standIn)
		{
			this.standIn = standIn;
		}

		[Fact]
		public void QueryWithEachOperator()
		{
			using (QuickBooksConnection connection = standIn.Open())
			using (Context context = new Context(connection))
			{
				Assert.Equal(new[] { "Bill's Windsurf Shop", "Cool Cars" }, context.Customers.Where(c => c.DisplayName.StartsWith("B") || c.DisplayName.EndsWith("Cars"))
					.OrderBy(c => c.DisplayName).Select(c => c.DisplayName).ToArray());
				// A captured variable is sent as a parameter, while the literals on the next line
				// are inlined. Both paths are exercised.
				string part = "ird";
				Assert.Equal("1", context.Customers.Single(c => c.DisplayName.Contains(part)).Id);
				// No name contains these characters, so any match would mean '_' or '%' had acted
				// as a wildcard.
				Assert.Empty(context.Customers.Where(c => c.DisplayName.Contains("_") || c.DisplayName.EndsWith("%")));
				string underscore = "_", percent = "%";
				Assert.Empty(context.Customers.Where(c => c.DisplayName.Contains(underscore) || c.DisplayName.StartsWith(percent)));
				string[] names = context.Customers.OrderBy(c => c.DisplayName).Select(c => c.DisplayName).ToArray();
				// Skip with no Take has to return every remaining row.
				Assert.Equal(names.Skip(3), context.Customers.OrderBy(c => c.DisplayName).Skip(3).Select(c => c.DisplayName).ToArray());
				Assert.Equal(new[] { "Cool Cars", "Detailing" }, context.Customers.OrderBy(c => c.DisplayName).Skip(2).Take(2).Select(c => c.DisplayName).ToArray());
				Assert.Equal(2, context.Invoices.Count(i => i.TotalAmt >= 300 && i.CustomerRefId != "6"));
			}
		}

		[Fact]
		public void ConnectionStringOpensThroughTheLicenceCheck()
		{
			// Request count taken before the open attempt. The open must fail without sending
			// anything to the server.
			int requests = standIn.Server.Requests.Count;
			DbContextOptionsBuilder options = new DbContextOptionsBuilder();
			options.UseQuickBooks(standIn.ConnectionString);
			using (DbContext context = new DbContext(options.Options))
			{
				Assert.Equal(standIn.ConnectionString, ((IQuickBooksConnectionAdapter)context.Database.GetDbConnection()).Connection.ConnectionString);
				Assert.ThrowsAny<Exception>(() => context.Database.OpenConnection());
			}
			Assert.Equal(requests, standIn.Server.Requests.Count);
		}

		[Fact]
		public void EveryRegisteredServiceIsCreatedAndDatabaseCreatorChangesNothing()
		{
			using (QuickBooksConnection connection = standIn.Open())
			using (Context context = new Context(connection))
			{
				// Open generic service types cannot be resolved without type arguments, so they
				// are skipped.
				foreach (ServiceDescriptor service in new ServiceCollection().AddQuickBooksServices())
					if (!service.ServiceType.IsGenericTypeDefinition)
						Assert.NotNull(context.GetInfrastructure().GetService(service.ServiceType));
				// Both calls report success, yet the customer read afterwards shows the existing
				// data is untouched.
				Assert.True(context.Database.EnsureDeleted());
				Assert.True(context.Database.EnsureCreated());
				Assert.Equal("Amy's Bird Sanctuary", context.Customers.Single(c => c.Id == "1").DisplayName);
			}
		}

		[Fact]
		public void IncludeOfInvoiceLines()
		{
			using (QuickBooksConnection connection = standIn.Open())
			using (Context context = new Context(connection))
			{
				Invoice invoice = context.Invoices.Include(i => i.Lines).Include(i => i.Customer).Single(i => i.DocNumber == "1002");
				Assert.Equal("Bill's Windsurf Shop", invoice.Customer.DisplayName);
				// Only the SalesItemLineDetail lines add up to TotalAmt; lines with any other
				// DetailType are left out of the sum.
				Assert.Equal(invoice.TotalAmt, invoice.Lines.Where(l => l.DetailType == "SalesItemLineDetail").Sum(l => l.Amount));
				// Invoice 1002 has Id 3, so every included line must point back to it.
				Assert.All(invoice.Lines, l => Assert.Equal("3", l.InvoiceId));
			}
		}

		[Fact]
		public void InsertUpdateAndDelete()
		{
			using (QuickBooksConnection connection = standIn.Open())
			using (Context context = new Context(connection))
			{
				Customer customer = new Customer { DisplayName = "EF Core Garden", Active = true };
				context.Customers.Add(customer);
				context.SaveChanges();
				JObject stored = standIn.Server.Get("Customer", customer.Id);
				Assert.Equal("EF Core Garden", (string)stored["DisplayName"]);
				Assert.Equal("0", customer.SyncToken);

				customer.CompanyName = "Garden Co";
				context.SaveChanges();
				Assert.Equal("Garden Co", (string)standIn.Server.Get("Customer", customer.Id)["CompanyName"]);
				Assert.Equal("1", customer.SyncToken);

				context.Customers.Remove(customer);
				context.SaveChanges();
				Assert.False((bool)standIn.Server.Get("Customer", customer.Id)["Active"]);
			}
		}

		[Fact]
		public void StaleRowGivesConcurrencyException()
		{
			using (QuickBooksConnection connection = standIn.Open())
			using (Context context = new Context(connection))
			{
				QuickBooksCommand insert = new QuickBooksCommand("INSERT INTO Invoice (CustomerRefId, Line) VALUES ('2', '[{\"DetailType\":\"SalesItemLineDetail\",\"Amount\":10,\"SalesItemLineDetail_ItemRefId\":\"1\"}]') RETURNING Id", connection);
				string id = (string)insert.ExecuteScalar();
				Invoice invoice = context.Invoices.Single(i => i.Id == id);
				// The row is deleted behind the context's back. The following update affects no
				// rows, which EF Core reports as a concurrency exception.
				new QuickBooksCommand("DELETE FROM Invoice WHERE Id = '" + id + "'", connection).ExecuteNonQuery();

				invoice.PrivateNote = "late";
				Assert.Throws<DbUpdateConcurrencyException>(() => context.SaveChanges());
			}
		}

		[Fact]
		public void ContextsLeaveTheGivenConnectionOpen()
		{
			using (QuickBooksConnection connection = standIn.Open())
				for (int i = 0; i < 2; i++)
				{
					CountCustomers(connection);
					// Collecting and finalizing between rounds makes sure a finalizer of the
					// disposed context cannot close the shared connection before the second round
					// uses it.
					GC.Collect();
					GC.WaitForPendingFinalizers();
				}
		}

		private static void CountCustomers(QuickBooksConnection connection)
		{
			using (Context context = new Context(connection))
				Assert.NotEmpty(context.Customers.ToList());
		}

		[Fact]
		public void ScaffoldingReadsTheSysTables()
		{
			Assembly provider = typeof(QuickBooksDbContextOptionsBuilderExtensions).Assembly;
			ServiceCollection services = new ServiceCollection();
			services.AddEntityFrameworkDesignTimeServices();
			// The design-time services are found the way the EF Core tools find them: through the
			// provider assembly's DesignTimeProviderServicesAttribute.
			string typeName = provider.GetCustomAttribute<DesignTimeProviderServicesAttribute>().TypeName;
			((IDesignTimeServices)Activator.CreateInstance(provider.GetType(typeName, true))).ConfigureDesignTimeServices(services);
			ServiceProvider design = services.BuildServiceProvider();

			DatabaseModel database, keyless;
			using (QuickBooksConnection connection = standIn.Open())
			{
				database = design.GetRequiredService<IDatabaseModelFactory>().Create(connection,
					new DatabaseModelFactoryOptions(new[] { "Customer", "Invoice", "InvoiceLineItem" }, new string[0]));
				// PaymentLineItem has no key. It still scaffolds with its columns, but with a null
				// primary key.
				keyless = design.GetRequiredService<IDatabaseModelFactory>().Create(connection, new DatabaseModelFactoryOptions(new[] { "PaymentLineItem" }, new string[0]));
			}
			Assert.Null(keyless.Tables.Single().PrimaryKey);
			Assert.Contains(keyless.Tables.Single().Columns, c => c.Name == "Amount");
			IModel model = design.GetRequiredService<IScaffoldingModelFactory>().Create(database, true);

			Assert.Equal(new[] { "Customer", "Invoice", "InvoiceLineItem" }, model.GetEntityTypes().Select(e => e.Name).OrderBy(n => n));
			Assert.All(model.GetEntityTypes(), e => Assert.Equal("Id", e.FindPrimaryKey().Properties.Single().Name));
			IForeignKey line = model.FindEntityType("InvoiceLineItem").GetForeignKeys().Single();
			Assert.Equal("InvoiceId", line.Properties.Single().Name);
			Assert.Equal("Invoice", line.PrincipalEntityType.Name);
			// LinkedTxn may be absent and is nullable, while every invoice needs Line.
			Assert.True(model.FindEntityType("Invoice").FindProperty("LinkedTxn").IsNullable);
			Assert.False(model.FindEntityType("Invoice").FindProperty("Line").IsNullable);

			ScaffoldedModel code = design.GetRequiredService<IModelCodeGeneratorSelector>().Select("C#").GenerateModel(model,
				new ModelCodeGenerationOptions { ContextName = "QuickBooksContext", ConnectionString = standIn.ConnectionString, ModelNamespace = "Scaffolded", ContextNamespace = "Scaffolded" });
			Assert.Contains("optionsBuilder.UseQuickBooks(", code.ContextFile.Code);
		}
	}
}
