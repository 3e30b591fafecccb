/*
 * Maps customers, invoices and invoice lines with EF Core and prints each invoice, ordered by
 * number, with its customer and sales lines. OnModelCreating names the tables and wires invoices
 * to customers by CustomerRefId and lines to invoices by InvoiceId. Main loads invoices with both
 * navigations included in one query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;

// An EF Core context over QuickBooks customers, invoices and invoice lines: lists the invoices with their lines.
public class Customer
{
	public string Id { get; set; }
	public string DisplayName { get; set; }
	public List<Invoice> Invoices { get; set; }
}

public class Invoice
{
	public string Id { get; set; }
	public string DocNumber { get; set; }
	public DateTime? TxnDate { get; set; }
	public decimal? TotalAmt { get; set; }
	public string CustomerRefId { get; set; }
	public Customer Customer { get; set; }
	public List<InvoiceLineItem> Lines { get; set; }
}

public class InvoiceLineItem
{
	public string Id { get; set; }
	/// <summary>
	/// Foreign key to Invoice.Id; the line has no navigation back to its invoice.
	/// </summary>
	public string InvoiceId { get; set; }
	public decimal Amount { get; set; }
	public string Description { get; set; }
	public string DetailType { get; set; }
}

public class QuickBooksContext : DbContext
{
	private readonly string connectionString;

	public QuickBooksContext(string connectionString)
	{
		this.connectionString = connectionString;
	}

	public DbSet<Customer> Customers { get; set; }
	public DbSet<Invoice> Invoices { get; set; }

	protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
	{
		// The provider's options extension takes the connection string given on the command line.
		optionsBuilder.UseQuickBooks(connectionString);
	}

	protected override void OnModelCreating(ModelBuilder modelBuilder)
	{
		// ValueGeneratedOnAdd leaves the key to the store when a row is inserted.
		modelBuilder.Entity<Customer>().ToTable("Customer").Property(c => c.Id).ValueGeneratedOnAdd();
		modelBuilder.Entity<Invoice>().ToTable("Invoice").Property(i => i.Id).ValueGeneratedOnAdd();
		modelBuilder.Entity<Invoice>().HasOne(i => i.Customer).WithMany(c => c.Invoices).HasForeignKey(i => i.CustomerRefId);
		// WithOne() has no argument because the line type has no navigation property.
		modelBuilder.Entity<Invoice>().HasMany(i => i.Lines).WithOne().HasForeignKey(l => l.InvoiceId);
		modelBuilder.Entity<InvoiceLineItem>().ToTable("InvoiceLineItem");
	}
}

class Program
{
	static int Main(string[] args)
	{
		if (args.Length != 1)
		{
			Console.Error.WriteLine("usage: EFCore \"Company Id=...;Refresh Token=...;Client Id=...;Client Secret=...;Server=http://127.0.0.1:5055\"");
			return 2;
		}
		try
		{
			using (QuickBooksContext context = new QuickBooksContext(args[0]))
			{
				// Both Include calls make the query load each invoice's customer and lines, so the
				// loops below need no lazy loading.
				foreach (Invoice invoice in context.Invoices.Include(i => i.Customer).Include(i => i.Lines).OrderBy(i => i.DocNumber))
				{
					Console.WriteLine("{0} {1:yyyy-MM-dd} {2} {3}", invoice.DocNumber, invoice.TxnDate, invoice.Customer.DisplayName, invoice.TotalAmt);
					// Filters lines already in memory, so only lines of this detail type are
					// printed.
					foreach (InvoiceLineItem line in invoice.Lines.Where(l => l.DetailType == "SalesItemLineDetail"))
						Console.WriteLine("    {0,10} {1}", line.Amount, line.Description);
				}
			}
			return 0;
		}
		catch (Exception e)
		{
			Console.Error.WriteLine("{0}: {1}", e.GetType().Name, e.Message);
			return 1;
		}
	}
}
