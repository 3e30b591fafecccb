/*
 * Holds the provider's settings objects in static fields so they are shared across the whole
 * process. The static constructor creates one instance of each before any getter can return. Every
 * setter is private and called only from there, so each getter always hands out the same object;
 * settings change by mutating that object, and every reader sees the change. The private
 * constructor means the class is never instantiated.
 */
using System.Diagnostics;

namespace Devart.Common.Entity
{
  internal class ProviderServices
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static SqlOperatorFormatter connectionOptions;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static QueryOptions queryOptions;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static DmlSettings dmlSettings;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static GenerationOptions modelOptions;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static ToggleOptions sqlOptions;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static ConfigurationFlags valueOptions;

    private ProviderServices()
      : base()
    {
    }

    /// <summary>
    /// The SQL options must be created before the last step reads them through GetSqlOptions, or
    /// that read would find the field still null.
    /// </summary>
    static ProviderServices()
    {
      SetConnectionOptions(new SqlOperatorFormatter());
      SetQueryOptions(new QueryOptions());
      SetDmlSettings(new DmlSettings());
      SetModelOptions(new GenerationOptions());
      SetSqlOptions(new ToggleOptions());
      SetValueOptions(new ConfigurationFlags());

      // MigrationsEnvironment.IsConfigured() is evaluated only once, when the type first
      // initialises; later changes reach the flag only if code assigns UseUnversionedToken
      // directly.
      GetSqlOptions().UseUnversionedToken = MigrationsEnvironment.IsConfigured();
    }

    public static SqlOperatorFormatter GetConnectionOptions()
    {
      return ProviderServices.connectionOptions;
    }

    private static void SetConnectionOptions(SqlOperatorFormatter value)
    {
      ProviderServices.connectionOptions = value;
    }

    public static QueryOptions GetQueryOptions()
    {
      return ProviderServices.queryOptions;
    }

    private static void SetQueryOptions(QueryOptions value)
    {
      ProviderServices.queryOptions = value;
    }

    public static DmlSettings GetDmlSettings()
    {
      return ProviderServices.dmlSettings;
    }

    private static void SetDmlSettings(DmlSettings value)
    {
      ProviderServices.dmlSettings = value;
    }

    public static GenerationOptions GetModelOptions()
    {
      return ProviderServices.modelOptions;
    }

    private static void SetModelOptions(GenerationOptions value)
    {
      ProviderServices.modelOptions = value;
    }

    public static ToggleOptions GetSqlOptions()
    {
      return ProviderServices.sqlOptions;
    }

    private static void SetSqlOptions(ToggleOptions value)
    {
      ProviderServices.sqlOptions = value;
    }

    public static ConfigurationFlags GetValueOptions()
    {
      return ProviderServices.valueOptions;
    }

    private static void SetValueOptions(ConfigurationFlags value)
    {
      ProviderServices.valueOptions = value;
    }
  }
}
