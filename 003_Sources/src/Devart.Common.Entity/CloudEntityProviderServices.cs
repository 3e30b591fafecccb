/*
 * Each relational provider service that Entity Framework Core asks this class for is answered with
 * a Cloud-prefixed implementation resolved from the service provider given to the constructor.
 * Every property getter only calls GetService with a concrete type, so the container's
 * registration decides lifetime and sharing. Derived classes such as
 * FreshBooksEntityProviderServices add the invariant name, type mapper, annotation provider and
 * connection.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Conventions.Internal;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Sql.Internal;
using Microsoft.EntityFrameworkCore.Query.ExpressionTranslators;
using Microsoft.EntityFrameworkCore.Query.ExpressionTranslators.Internal;
using Microsoft.EntityFrameworkCore.Query.Sql;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Update;
using Microsoft.EntityFrameworkCore.Update.Internal;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Devart.Common.Entity.Migrations;

namespace Devart.Common.Entity
{
    /// <summary>
    /// Abstract, so a data-source-specific subclass must be used; it supplies the members this
    /// class does not override, such as InvariantName.
    /// </summary>
    public abstract class CloudEntityProviderServices : RelationalDatabaseProviderServices
    {
        /// <summary>
        /// The service provider goes to the base class, and every getter below resolves its
        /// implementation from it through GetService.
        /// </summary>
        public CloudEntityProviderServices(IServiceProvider services)
            : base(services)
        { }

        public override IModelSource ModelSource
        {
            get { return GetService<CloudModelSource>(); }
        }

        public override IModelValidator ModelValidator
        {
            get { return GetService<CloudModelValidator>(); }
        }

        /// <summary>
        /// Creator and RelationalDatabaseCreator both resolve CloudDatabaseCreator, which must
        /// therefore implement both interfaces; whether they share one instance depends on how that
        /// type is registered.
        /// </summary>
        public override IDatabaseCreator Creator
        {
            get { return GetService<CloudDatabaseCreator>(); }
        }

        public override IRelationalDatabaseCreator RelationalDatabaseCreator
        {
            get { return GetService<CloudDatabaseCreator>(); }
        }

        public override IMigrationsSqlGenerator MigrationsSqlGenerator
        {
            get { return GetService<CloudMigrationSqlGenerator>(); }
        }

        public override IHistoryRepository HistoryRepository
        {
            get { return GetService<CloudHistoryRepository>(); }
        }

        public override IConventionSetBuilder ConventionSetBuilder
        {
            get { return GetService<CloudConventionSetBuilder>(); }
        }

        public override IMigrationsAnnotationProvider MigrationsAnnotationProvider
        {
            get { return GetService<CloudMigrationsAnnotationProvider>(); }
        }

        public override ISqlGenerationHelper SqlGenerationHelper
        {
            get { return GetService<CloudSqlGenerationHelper>(); }
        }

        public override IUpdateSqlGenerator UpdateSqlGenerator
        {
            get { return GetService<CloudUpdateSqlGenerator>(); }
        }

        /// <summary>
        /// The composite translator slots are filled directly by CloudMethodCallTranslator and
        /// CloudMemberTranslator, so any further translators have to be combined inside those
        /// types.
        /// </summary>
        public override IMethodCallTranslator CompositeMethodCallTranslator
        {
            get { return GetService<CloudMethodCallTranslator>(); }
        }

        public override IMemberTranslator CompositeMemberTranslator
        {
            get { return GetService<CloudMemberTranslator>(); }
        }

        public override IQuerySqlGeneratorFactory QuerySqlGeneratorFactory
        {
            get { return GetService<CloudQuerySqlGeneratorFactory>(); }
        }

        public override IValueGeneratorCache ValueGeneratorCache
        {
            get { return GetService<CloudValueGeneratorCache>(); }
        }

        public override IValueGeneratorSelector ValueGeneratorSelector
        {
            get { return GetService<CloudValueGeneratorSelector>(); }
        }

        /// <summary>
        /// Batching of insert, update and delete commands is set by
        /// CloudModificationCommandBatchFactory, resolved the same way as the other services.
        /// </summary>
        public override IModificationCommandBatchFactory ModificationCommandBatchFactory
        {
            get { return GetService<CloudModificationCommandBatchFactory>(); }
        }
    }
}
