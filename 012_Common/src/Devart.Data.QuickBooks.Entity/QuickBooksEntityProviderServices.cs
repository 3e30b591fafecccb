using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure.DependencyResolution;
using Devart.Common.Entity;
using Devart.Data;
using Devart.Data.Expressions;
using Devart.Data.QuickBooks;
using SqlExpression = Devart.Connectivity.Sql.Expressions.SqlNode;

namespace Devart.Data.QuickBooks.Entity
{
  /// <summary>
  /// Provides QuickBooks Online-specific implementation of EntityFramework provider services.
  /// </summary>
  public sealed class QuickBooksEntityProviderServices:
    CloudEntityProviderServices
  {
    /// <summary>
    /// Singleton instance of provider services.
    /// </summary>
    public static readonly QuickBooksEntityProviderServices Instance = new QuickBooksEntityProviderServices();

    #region DbProviderServices overrides

    /// <summary>
    /// Initializes custom provider manifest.
    /// </summary>
    protected override System.Type ProviderManifestType
    {
      // CreateDbCommandDefinition rejects any manifest that is neither this type nor a subclass of
      // it.
      get { return typeof(QuickBooksProviderManifest); }
    }

    internal override Devart.Data.SqlShimCommand CreateCommand(SqlExpression statement)
    {
      // Each translated statement becomes its own command, and the command text is generated in
      // its constructor.
      return new QuickBooksStatementCommand(statement);
    }

    /// <summary>
    /// Creates a default provider manifest token for store schema (SSDL) version 1.0 or connection.
    /// </summary>
    /// <param name="connection">Connection to determine provider manifest token.</param>
    protected override string GetDbProviderManifestToken(System.Data.Common.DbConnection connection)
    {
      if (connection == null)
        throw new System.ArgumentNullException("connection");

      // Any connection other than a QuickBooksConnection raises ArgumentException.
      if (!(connection is QuickBooksConnection))
        throw CreateWrongConnectionException(connection);

      // The token is constant and does not depend on the connection's server or state.
      return "QuickBooks";
    }

    protected override System.Data.Entity.Core.Common.DbProviderManifest GetDbProviderManifest(string versionHint)
    {
      // versionHint is ignored. Every manifest is built with the same token that
      // GetDbProviderManifestToken returns.
      return new QuickBooksProviderManifest("QuickBooks");
    }

    #endregion
  }
}
