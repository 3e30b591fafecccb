/*
 * A process-wide registry of six provider option objects held in static fields. The static
 * constructor creates each object once, before the first access to any member. The setters are
 * private, so outside code can only fetch the shared instances and mutate them. A change made
 * through one getter is therefore seen by every later reader, such as the insert-null behaviour
 * that QuickBooksEntityProviderDmlConfig reads and writes through GetDmlConfig.
 */
namespace Devart.Common.Entity
{
    internal class ProviderConfigRegistry
    {
        static SqlSyntaxSettings sqlConfig;
        static QueryOptions typeConfig;
        static ProviderConfigSettings dmlConfig;
        static ProviderFunctionConfig functionConfig;
        static ProviderDatabaseConfig databaseConfig;
        static UpdateOptions featureConfig;

        /// <summary>
        /// The private instance constructor means the class is never instantiated, and all state is
        /// static.
        /// </summary>
        ProviderConfigRegistry()
        {
        }

        static ProviderConfigRegistry()
        {
            SetSqlConfig(new SqlSyntaxSettings());
            SetTypeConfig(new QueryOptions());
            SetDmlConfig(new ProviderConfigSettings());
            SetFunctionConfig(new ProviderFunctionConfig());
            SetDatabaseConfig(new ProviderDatabaseConfig());
            SetFeatureConfig(new UpdateOptions());

            // This must run after SetDatabaseConfig, because it writes into that object.
            // ProviderManifestBase later reads the flag to decide whether the manifest token
            // depends on the version.
            GetDatabaseConfig().SetUseUnversionedToken(ProviderVersionInfo.UsesUnversionedToken());
        }

        public static SqlSyntaxSettings GetSqlConfig()
        {
            return sqlConfig;
        }

        static void SetSqlConfig(SqlSyntaxSettings value)
        {
            sqlConfig = value;
        }

        public static QueryOptions GetTypeConfig()
        {
            return typeConfig;
        }

        static void SetTypeConfig(QueryOptions value)
        {
            typeConfig = value;
        }

        public static ProviderConfigSettings GetDmlConfig()
        {
            return dmlConfig;
        }

        static void SetDmlConfig(ProviderConfigSettings value)
        {
            dmlConfig = value;
        }

        public static ProviderFunctionConfig GetFunctionConfig()
        {
            return functionConfig;
        }

        static void SetFunctionConfig(ProviderFunctionConfig value)
        {
            functionConfig = value;
        }

        public static ProviderDatabaseConfig GetDatabaseConfig()
        {
            return databaseConfig;
        }

        static void SetDatabaseConfig(ProviderDatabaseConfig value)
        {
            databaseConfig = value;
        }

        public static UpdateOptions GetFeatureConfig()
        {
            return featureConfig;
        }

        static void SetFeatureConfig(UpdateOptions value)
        {
            featureConfig = value;
        }
    }
}
