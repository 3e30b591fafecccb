/*
 * UseQuickBooks overloads that put a QuickBooksOptionsExtension into a DbContextOptionsBuilder.
 * The extension carries either a connection string or an existing QuickBooks connection wrapped in
 * QuickBooksEntityAdapter. Each call copies any extension already present, changes the copy and
 * replaces the registered one. It then returns a QuickBooksDbContextOptionsBuilder for further
 * settings.
 */
namespace Microsoft.EntityFrameworkCore
{
  using Devart.Common.Entity;
  using Devart.Data.QuickBooks.Entity;
  using Microsoft.Extensions.DependencyInjection;
  using Microsoft.EntityFrameworkCore.Infrastructure;
  using System.Data.Common;
  using System;

  /// <summary>
  /// Extension methods for <see cref="DbContextOptionsBuilder"/> for the QuickBooks database provider.
  /// </summary>
  public static class QuickBooksDbContextOptionsBuilderExtensions
  {
    public static QuickBooksDbContextOptionsBuilder UseQuickBooks(
      [NotNull] this DbContextOptionsBuilder options, [NotNull] string connectionString)
    {
      Guard.ThrowIfNull(options, "options");
      // ThrowIfEmpty rejects a zero-length string with ArgumentException.
      Guard.ThrowIfEmpty(connectionString, "connectionString");

      var extension = GetOrCreateExtension(options);
      
      // WithConnectionString returns a new extension, so the result must be reassigned and cast
      // back to the QuickBooks type.
      extension = (QuickBooksOptionsExtension)extension.WithConnectionString(connectionString);

      return ApplyExtension(options, extension);
    }

    public static QuickBooksDbContextOptionsBuilder UseQuickBooks(
      [NotNull] this DbContextOptionsBuilder options, [NotNull] DbConnection connection)
    {
      Guard.ThrowIfNull(options, "options");
      Guard.ThrowIfNull(connection, "connection");

      var extension = GetOrCreateExtension(options);
      // Once the extension holds a Connection, RelationalConnectionBase treats that connection as
      // external and does not dispose it.
      extension = (QuickBooksOptionsExtension)extension.WithConnection(GetWrappedConnection(connection));

      return ApplyExtension(options, extension);
    }

    #region Helpers
    /// <summary>
    /// Copying keeps settings from earlier calls and leaves the registered instance unchanged.
    /// </summary>
    private static QuickBooksOptionsExtension GetOrCreateExtension(DbContextOptionsBuilder optionsBuilder)
    {
      QuickBooksOptionsExtension existing = optionsBuilder.Options.FindExtension<QuickBooksOptionsExtension>();
      if(existing != null)
        return new QuickBooksOptionsExtension(existing);

      return new QuickBooksOptionsExtension();
    }

    private static DbConnection GetWrappedConnection(DbConnection connection)
    {
      // Any other DbConnection type throws InvalidOperationException naming its full type name.
      if(!(connection is Devart.Data.QuickBooks.QuickBooksConnection))
        throw new InvalidOperationException($"Unexpected connection type '{connection.GetType().FullName}'.");

      return new QuickBooksEntityAdapter(connection);
    }

    private static QuickBooksDbContextOptionsBuilder ApplyExtension(
      DbContextOptionsBuilder optionsBuilder, QuickBooksOptionsExtension extension)
    {
      ((IDbContextOptionsBuilderInfrastructure)optionsBuilder).AddOrUpdateExtension(extension);

      return new QuickBooksDbContextOptionsBuilder(optionsBuilder);
    }
    #endregion
  }
}
