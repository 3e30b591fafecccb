using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.DependencyResolution;
using System.Data.Entity.Migrations.Sql;
using System.Data.Entity.Spatial;
using System.Data.Common;

namespace Devart.Common.Entity
{
    /// <summary>
    /// Represents DbConfiguration for database provider.
    /// </summary>
    public abstract class DbEntityProviderServicesConfiguration : DbConfiguration
    {
        public abstract string InvariantName { get; }

        /// <summary>
        /// Creates a new instance of the provider's implementation of <see cref="T:DbProviderServices"/>.
        /// </summary>
        /// <returns>An instance of the provider's implementation of <see cref="T:DbProviderServices"/>.</returns>
        public abstract DbProviderServices CreateProviderServices();

        /// <summary>
        /// Creates a new instance of the provider's implementation of <see cref="T:MigrationSqlGenerator"/>.
        /// </summary>
        /// <returns>An instance of the provider's implementation of <see cref="T:MigrationSqlGenerator"/>.</returns>
        public abstract MigrationSqlGenerator CreateMigrationSqlGenerator();

        public abstract DbProviderFactory CreateProviderFactory();

        /// <summary>
        /// Registration runs in the base constructor, before any derived constructor body, so
        /// overrides used here must not depend on state a derived constructor sets.
        /// </summary>
        protected DbEntityProviderServicesConfiguration()
            : base()
        {
            SetProviderFactory(InvariantName, CreateProviderFactory());
            SetProviderServices(InvariantName, CreateProviderServices());

            // The generator is registered as a factory delegate, so CreateMigrationSqlGenerator is
            // only called when Entity Framework asks for one, not during construction.
            if (IsMigrationSupported)
                SetMigrationSqlGenerator(InvariantName, () => CreateMigrationSqlGenerator());
        }

        /// <summary>
        /// Returning false skips generator registration, so a provider whose
        /// CreateMigrationSqlGenerator throws must override this.
        /// </summary>
        public virtual bool IsMigrationSupported { get { return true; } }
    }
}
