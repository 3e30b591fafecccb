/*
 * Maps Customer and Invoice with Entity Framework 6 code-first and prints invoice number, total
 * and customer name ordered by number. The attribute on the context selects the provider's
 * services configuration. The static constructor turns off database initialization, so the
 * existing tables are used as they are.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Linq;
using Devart.Data.QuickBooks;
using Devart.Data.QuickBooks.Entity;

// A code-first Entity Framework 6 model over the Customer and Invoice tables: prints the invoices with their customers.
class Customer
{
	[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
	public string Id { get; set; }
	public string DisplayName { get; set; }
}

class Invoice
{
	public string Id { get; set; }
	public string DocNumber { get; set; }
	public decimal TotalAmt { get; set; }
	public string CustomerRefId { get; set; }
	[ForeignKey("CustomerRefId")]
	public Customer Customer { get; set; }
}

[DbConfigurationType(typeof(QuickBooksEntityProviderServicesConfiguration))]
class QuickBooksContext : DbContext
{
	static QuickBooksContext()
	{
		// A null initializer keeps EF from creating or checking the database on first use.
		Database.SetInitializer<QuickBooksContext>(null);
	}

	public QuickBooksContext(string connectionString)
		: base(new QuickBooksConnection(connectionString), true)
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

class Program
{
	static int Main(string[] args)
	{
		if (args.Length != 1)
		{
			Console.Error.WriteLine("usage: EntityFramework6 \"Company Id=...;Refresh Token=...;Client Id=...;Client Secret=...;Server=http://127.0.0.1:5055\"");
			return 2;
		}
		try
		{
			using (QuickBooksContext context = new QuickBooksContext(args[0]))
			{
				// Projecting Customer.DisplayName lets the query join the customer without loading
				// entities.
				var invoices = context.Invoices.OrderBy(i => i.DocNumber).Select(i => new { i.DocNumber, i.TotalAmt, i.Customer.DisplayName });
				foreach (var invoice in invoices)
					Console.WriteLine("{0}  {1,10:0.00}  {2}", invoice.DocNumber, invoice.TotalAmt, invoice.DisplayName);
			}
			return 0;
		}
		catch (Exception e)
		{
			// Reports the innermost exception, which holds the provider's own error rather than
			// EF's wrapper.
			e = e.GetBaseException();
			Console.Error.WriteLine("{0}: {1}", e.GetType().Name, e.Message);
			return 1;
		}
	}
}
