/*
 * Registers the QuickBooks provider's EF Core services; QuickBooksOptionsExtension.ApplyServices
 * calls it. Most service slots get shared Devart.Common.Entity implementations. Type mapping, the
 * database provider and the relational connection get QuickBooks-specific ones.
 */
namespace Devart.Data.QuickBooks.Entity
{
  using Microsoft.EntityFrameworkCore.Infrastructure;
  using Microsoft.EntityFrameworkCore.Migrations;
  using Microsoft.EntityFrameworkCore.Query;
  using Microsoft.Extensions.DependencyInjection;
  using Microsoft.EntityFrameworkCore.Storage;
  using Microsoft.EntityFrameworkCore.Diagnostics;

  using Devart.Data.QuickBooks.Entity;

  using Devart.Common.Entity;
  using Devart.Common.Entity.Migrations;
  using Microsoft.EntityFrameworkCore.Update;
  using Microsoft.EntityFrameworkCore.Metadata.Conventions.Infrastructure;
  using Microsoft.EntityFrameworkCore.ValueGeneration;

  internal static class QuickBooksServiceCollectionExtensions
  {
    /// <summary>
    /// TryAdd keeps any registration that already exists for a service, so services registered
    /// earlier take precedence. The provider's own registrations are made before
    /// TryAddCoreServices, which then fills each remaining relational and core service with EF
    /// Core's defaults. In the opposite order, those defaults would occupy the slots first. The
    /// same collection is returned for chaining.
    /// </summary>
    public static IServiceCollection AddQuickBooksServices([NotNull] this IServiceCollection services)
    {
      Guard.ThrowIfNull(services, "services");

      var builder = new EntityFrameworkRelationalServicesBuilder(services)
        .TryAdd<LoggingDefinitions, CloudLoggingDefinitions>()
        .TryAdd<IMemberTranslatorProvider, Devart.Common.Entity.MemberTranslatorProvider>()
        .TryAdd<IMethodCallTranslatorProvider, Devart.Common.Entity.MethodCallTranslatorProvider>()
        .TryAdd<IProviderConventionSetBuilder, Devart.Common.Entity.ConventionSetBuilder>()
        .TryAdd<IRelationalTypeMappingSource, QuickBooksTypeMappingSource>()
        .TryAdd<IDatabaseProvider, DatabaseProvider<QuickBooksOptionsExtension>>()
        .TryAdd<IValueGeneratorSelector, Devart.Common.Entity.ValueGeneratorSelector>()
        .TryAdd<IValueGeneratorCache, ValueGeneratorCache2>()
        .TryAdd<ISqlGenerationHelper, SqlGenerationHelper2>()
        .TryAdd<IModelSource, ModelSource2>()
        .TryAdd<IMigrationsAnnotationProvider, MigrationsAnnotationProvider2>()
        .TryAdd<IModelValidator, Devart.Common.Entity.ModelValidator>()
        .TryAdd<IUpdateSqlGenerator, UpdateSqlGenerator2>()
        .TryAdd<IModificationCommandBatchFactory, Devart.Common.Entity.ModificationCommandBatchFactory>()
        .TryAdd<IRelationalConnection, QuickBooksRelationalConnection>()
        .TryAdd<IMigrationsSqlGenerator, CloudMigrationSqlGenerator>()
        .TryAdd<IRelationalDatabaseCreator, DatabaseCreator>()
        .TryAdd<IHistoryRepository, HistoryRepository2>()
        .TryAdd<IQuerySqlGeneratorFactory, Devart.Common.Entity.QuerySqlGeneratorFactory>();

      builder.TryAddCoreServices();

      return services;
    }
  }
}
