// 012 and 013 hold the same public configuration classes (built from one source); the tests reference both.
extern alias ef6;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Linq;
using Devart.Data.QuickBooks;
using ef6::Devart.Data.QuickBooks.Entity;
using ef6::Devart.Data.QuickBooks.Entity.Configuration;
using Newtonsoft.Json.Linq;
using Xunit;

namespace QuickBooks.Tests
{
	public class EntityFramework6Tests : IClassFixture<StandIn>
	{
		public class Customer
		{
			/// <summary>
			/// Identity makes EF6 read the Id back after the insert, so customer.Id is set once
			/// SaveChanges returns.
			/// </summary>
			[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
			public string Id { get; set; }
			public string DisplayName { get; set; }
			public string CompanyName { get; set; }
			public string GivenName { get; set; }
			/// <summary>
			/// Computed makes EF6 re-read SyncToken after every save, which is why the test sees
			/// "0" after the insert and "1" after the update.
			/// </summary>
			[DatabaseGenerated(DatabaseGeneratedOption.Computed)]
			public string SyncToken { get; set; }
		}

		public class Invoice
		{
			public string Id { get; set; }
			public string DocNumber { get; set; }
			public decimal TotalAmt { get; set; }
			public string CustomerRefId { get; set; }
			[ForeignKey("CustomerRefId")]
			public Customer Customer { get; set; }
		}

		[DbConfigurationType(typeof(QuickBooksEntityProviderServicesConfiguration))]
		public class Context : DbContext
		{
			/// <summary>
			/// EF6 otherwise runs its default database initializer on first use; a null initializer
			/// stops it from checking or creating the schema.
			/// </summary>
			static Context()
			{
				Database.SetInitializer<Context>(null);
			}

			/// <summary>
			/// The true argument lets the context own the connection, so disposing the context also
			/// disposes the connection opened for it.
			/// </summary>
			public Context(QuickBooksConnection connection)
				: base(connection, true)
			{
			}

			public DbSet<Customer> Customers { get; set; }
			public DbSet<Invoice> Invoices { get; set; }

			protected override void OnModelCreating(DbModelBuilder modelBuilder)
			{
				modelBuilder.Entity<Customer>().ToTable("Customer");
				modelBuilder.Entity<Invoice>().ToTable("Invoice");
			}
		}

		private readonly StandIn standIn;

		public EntityFramework6Tests(StandIn standIn)
		{
			this.standIn = standIn;
		}

		// The active customers of the stand-in, by name.
		private List<string> CustomerNames()
		{
			return standIn.Server.List("Customer").Where(c => (bool)c["Active"]).Select(c => (string)c["DisplayName"]).OrderBy(n => n, StringComparer.Ordinal).ToList();
		}

		[Fact]
		public void FilteredOrderedAndPagedQueries()
		{
			using (Context context = new Context(standIn.Open()))
			{
				// The in-memory side compares ordinally and then reverses to mirror the descending
				// order requested from the server.
				Assert.Equal(CustomerNames().Where(n => string.CompareOrdinal(n, "C") > 0).Reverse(),
					context.Customers.Where(c => c.DisplayName.CompareTo("C") > 0).OrderByDescending(c => c.DisplayName).Select(c => c.DisplayName).ToList());

				Assert.Equal(CustomerNames().Skip(1).Take(2), context.Customers.OrderBy(c => c.DisplayName).Skip(1).Take(2).ToList().Select(c => c.DisplayName));
				// Skip(1) becomes STARTPOSITION 2 because start positions count from 1, and
				// Take(2) becomes MAXRESULTS 2.
				Assert.Contains("ORDER BY DisplayName ASC STARTPOSITION 2 MAXRESULTS 2", standIn.Server.Requests.Last(r => r.Contains("/query?")));

				Assert.Equal(CustomerNames().Count(n => n.StartsWith("C")), context.Customers.Count(c => c.DisplayName.StartsWith("C")));
				// The count must match the in-memory count, so a '%' in the search text is matched
				// as a literal character, not as a wildcard.
				Assert.Equal(CustomerNames().Count(n => n.Contains("%")), context.Customers.Count(c => c.DisplayName.Contains("%")));
			}
		}

		[Fact]
		public void QueryAcrossTheInvoiceToCustomerRelation()
		{
			using (Context context = new Context(standIn.Open()))
			{
				var rows = context.Invoices.Where(i => i.Customer.DisplayName.StartsWith("C") || i.TotalAmt > 350).OrderBy(i => i.DocNumber)
					.Select(i => new { i.DocNumber, DisplayName = i.Customer.DisplayName.ToUpper() }).ToList();
				Assert.Equal(new[] { "1001 AMY'S BIRD SANCTUARY", "1003 COOL CARS" }, rows.Select(r => r.DocNumber + " " + r.DisplayName));

				Invoice invoice = context.Invoices.Include(i => i.Customer).Single(i => i.DocNumber == "1004");
				Assert.Equal((string)standIn.Server.Get("Customer", "6")["DisplayName"], invoice.Customer.DisplayName);
			}
		}

		[Fact]
		public void SaveChangesInsertsUpdatesAndDeletes()
		{
			using (Context context = new Context(standIn.Open()))
			{
				Customer customer = new Customer { DisplayName = "EF Flowers", GivenName = "Eve" };
				context.Customers.Add(customer);
				context.SaveChanges();
				JObject stored = standIn.Server.Get("Customer", customer.Id);
				Assert.Equal("EF Flowers", (string)stored["DisplayName"]);
				Assert.Equal("0", customer.SyncToken);

				customer.CompanyName = "EF Co";
				context.SaveChanges();
				Assert.Equal("EF Co", (string)standIn.Server.Get("Customer", customer.Id)["CompanyName"]);
				Assert.Equal("1", customer.SyncToken);

				context.Customers.Remove(customer);
				context.SaveChanges();
				Assert.False((bool)standIn.Server.Get("Customer", customer.Id)["Active"]);
			}
		}

		[Fact]
		public void InsertNullBehaviourDecidesWhetherNullIsWritten()
		{
			// DmlOptions belongs to the shared Instance, so any change made here affects every
			// context; the finally block puts back Omit.
			QuickBooksEntityProviderDmlConfig options = QuickBooksEntityProviderConfig.Instance.DmlOptions;
			using (Context context = new Context(standIn.Open()))
			{
				Customer customer = context.Customers.Single(c => c.DisplayName == "Diego Rodriguez");
				customer.GivenName = null;
				Assert.Equal(InsertNullBehaviour.Omit, options.InsertNullBehaviour);
				context.SaveChanges();
				Assert.Null(standIn.Server.Get("Customer", customer.Id)["GivenName"]);

				// This save stores a value first, so that setting null again is a real change for
				// the next save to send.
				customer.GivenName = "Dee";
				context.SaveChanges();
				customer.GivenName = null;
				options.InsertNullBehaviour = InsertNullBehaviour.InsertNull;
				try
				{
					context.SaveChanges();
				}
				finally
				{
					options.InsertNullBehaviour = InsertNullBehaviour.Omit;
				}
				Assert.Null(standIn.Server.Get("Customer", customer.Id)["GivenName"]);
			}
		}

		[Fact]
		public void OperatorTheTranslatorRefusesIsNotSupported()
		{
			using (Context context = new Context(standIn.Open()))
			{
				// Unary negation is not translated. EF6 wraps the provider's NotSupportedException
				// in an EntityCommandCompilationException.
				EntityCommandCompilationException e = Assert.Throws<EntityCommandCompilationException>(() => context.Invoices.Select(i => -i.TotalAmt).ToList());
				Assert.IsType<NotSupportedException>(e.InnerException);
			}
		}
	}
}
