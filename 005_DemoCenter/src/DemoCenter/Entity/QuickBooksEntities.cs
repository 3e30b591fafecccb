/*
 * An Entity Framework 6 code-first model whose provider services are set by the
 * DbConfigurationType attribute.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using System.Data.Entity;

using Devart.Data.QuickBooks.Entity;

namespace DemoCenter.Entity {
  // The Entity Framework page's model: a code-first context over the QuickBooks Customer table.
  [DbConfigurationType(typeof(QuickBooksEntityProviderServicesConfiguration))]
  public class QuickBooksEntities : DbContext {

    static QuickBooksEntities() {
      // A null initializer keeps EF from trying to create or check the database.
      Database.SetInitializer<QuickBooksEntities>(null);
    }

    public QuickBooksEntities(DbConnection connection)
      : base(connection, false) {
    }

    public DbSet<Customer> Customers { get; set; }

    protected override void OnModelCreating(DbModelBuilder modelBuilder) {
      // Maps the entity to the Customer table instead of EF's default pluralized name.
      modelBuilder.Entity<Customer>().ToTable("Customer");
    }
  }

  public class Customer {
    /// <summary>
    /// The key value comes from the data source, so EF does not send it on insert.
    /// </summary>
    [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
    public string Id { get; set; }
    public string DisplayName { get; set; }
    public string CompanyName { get; set; }
    public decimal? Balance { get; set; }
  }
}
