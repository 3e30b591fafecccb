using System.Data.Entity.Core.Common;
using System.Data.Entity.Migrations.Sql;
using System.Data.Common;
using System;
using Devart.Common.Entity;

namespace Devart.Data.QuickBooks.Entity
{
    /// <summary>
    /// Represents DbConfiguration for QuickBooks Entity Framework Provider.
    /// </summary>
    public class QuickBooksEntityProviderServicesConfiguration : DbEntityProviderServicesConfiguration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:QuickBooksEntityProviderServicesConfiguration"/>.
        /// </summary>
        public QuickBooksEntityProviderServicesConfiguration()
            : base()
        {
        }

        /// <summary>
        /// The base constructor reads this, so it must be a constant that needs no instance state.
        /// </summary>
        public override string InvariantName
        {
            get { return "Devart.Data.QuickBooks"; }
        }

        /// <summary>
        /// Creates a new instance of the provider's implementation of <see cref="T:DbProviderServices"/>.
        /// </summary>
        /// <returns>An instance of the provider's implementation of <see cref="T:DbProviderServices"/>.</returns>
        public override DbProviderServices CreateProviderServices()
        {
            return new QuickBooksEntityProviderServices();
        }

        /// <summary>
        /// Creates a new instance of the provider's implementation of <see cref="T:MigrationSqlGenerator"/>.
        /// </summary>
        /// <returns>An instance of the provider's implementation of <see cref="T:MigrationSqlGenerator"/>.</returns>
        public override MigrationSqlGenerator CreateMigrationSqlGenerator()
        {
            // Never reached through the base configuration, because IsMigrationSupported is false
            // and the generator is not registered.
            throw new System.NotSupportedException();
        }

        public override DbProviderFactory CreateProviderFactory()
        {
            // Every configuration instance registers the same shared factory.
            return QuickBooksProviderFactory.Instance;
        }

        public override bool IsMigrationSupported
        {
            get { return false; }
        }
    }
}
