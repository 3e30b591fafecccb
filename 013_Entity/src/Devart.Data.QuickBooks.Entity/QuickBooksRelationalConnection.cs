/*
 * QuickBooks form of RelationalConnectionBase. It builds its connection from the configured
 * connection string and reads its settings from QuickBooksOptionsExtension.
 */
namespace Devart.Data.QuickBooks.Entity
{
  using System.Data.Common;
  using System.Linq;

  using Microsoft.EntityFrameworkCore.Infrastructure;
  using Microsoft.EntityFrameworkCore.Storage;

  using Devart.Common.Entity;

  internal class QuickBooksRelationalConnection : RelationalConnectionBase
  {
    public QuickBooksRelationalConnection(RelationalConnectionDependencies dependencies)
      : base(dependencies)
    {
    }

    /// <summary>
    /// EF Core calls this when the options supplied no existing connection.
    /// </summary>
    protected override DbConnection CreateDbConnection() => new QuickBooksEntityAdapter(ConnectionString);

    /// <summary>
    /// Returns null when the options hold no QuickBooks extension; the base then applies no
    /// settings.
    /// </summary>
    protected override RelationalOptionsExtension FindOptionsExtension(IDbContextOptions options)
    {
      return options.Extensions.OfType<QuickBooksOptionsExtension>().FirstOrDefault();
    }
  }
}
