namespace Devart.Data.QuickBooks.Entity
{
  using Devart.Common.Entity;
  using System.Security;
  using System.Data.Common;

  /// <summary>
  /// Allows QuickBooks-specific configuration of a <see cref="Microsoft.EntityFrameworkCore.DbContextOptionsBuilder"/>.
  /// </summary>
  public class QuickBooksDbContextOptionsBuilder : Microsoft.EntityFrameworkCore.Infrastructure.RelationalDbContextOptionsBuilder<QuickBooksDbContextOptionsBuilder, QuickBooksOptionsExtension>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="QuickBooksDbContextOptionsBuilder"/> class.
    /// </summary>
    /// <param name="optionsBuilder">The options builder.</param>
    public QuickBooksDbContextOptionsBuilder(Microsoft.EntityFrameworkCore.DbContextOptionsBuilder optionsBuilder)
        : base(optionsBuilder)
    {
    }
  }
}
