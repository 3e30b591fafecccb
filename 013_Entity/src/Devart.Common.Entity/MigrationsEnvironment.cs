/*
 * Holds process-wide settings for EF migrations support. These are fixed naming defaults for the
 * schema and the migrations history table, plus three flags that the static constructor sets to
 * true. Helpers inspect the configured connection strings and the current AppDomain to tell
 * whether a migrations tool is running.
 */
using System;
using System.Configuration;
using System.Reflection;

namespace Devart.Common.Entity
{
  internal static class MigrationsEnvironment
  {
    private static bool configured;
    private static bool designTimeTool;
    private static bool entityFrameworkActive;

    public static string ProductName;
    public static string DefaultSchema;
    public static string DefaultSchemaPrefix;
    public static string MigrationsHistoryTable;
    public static string MigrationsHistoryAlias;

    /// <summary>
    /// Field values are assigned before Initialize, so all of them are ready at the first access to
    /// any static member.
    /// </summary>
    static MigrationsEnvironment()
    {
      ProductName = "EntityFramework";
      DefaultSchema = "dbo";
      DefaultSchemaPrefix = "dbo.";
      MigrationsHistoryTable = "__EFMigrationsHistory";
      // AddTable in SchemaFilterBuilder substitutes this alias for the history table name when
      // names are case-insensitive in a design-time tool.
      MigrationsHistoryAlias = "EFMigrationsHistory__";
      Initialize();
    }

    private static void Initialize()
    {
      SetConfigured(true);
      SetDesignTimeTool(true);
      SetEntityFrameworkActive(true);
    }

    internal static bool HasEntityClientConnection()
    {
      ConnectionStringSettingsCollection connectionStrings = ConfigurationManager.ConnectionStrings;
      foreach (ConnectionStringSettings settings in connectionStrings)
      {
        // Returns on the first connection string whose provider is System.Data.EntityClient; no
        // match, or an empty collection, gives false.
        if (settings.ProviderName == "System.Data.EntityClient")
          return true;
      }

      return false;
    }

    internal static bool ScanAssemblies()
    {
      Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
      foreach (Assembly assembly in assemblies)
      {
        if (assembly.GlobalAssemblyCache)
          continue;

        AssemblyName name = assembly.GetName();
        if (name.Name.StartsWith("System") || name.Name.StartsWith("Microsoft") || name.Name.StartsWith("Devart") || name.Name.StartsWith("EntityFramework"))
          continue;
      }

      return false;
    }

    /// <summary>
    /// Requires the design-time flag first; reading the friendly name is guarded, and any failure
    /// there yields false instead of an exception.
    /// </summary>
    internal static bool IsMigrationsTool()
    {
      if (!IsDesignTimeTool())
        return false;

      string domainName;
      try
      {
        domainName = AppDomain.CurrentDomain.FriendlyName;
      }
      catch
      {
        return false;
      }

      return domainName.StartsWith("MigrationsToolingFacade");
    }

    public static bool IsConfigured()
    {
      return configured;
    }

    private static void SetConfigured(bool value)
    {
      configured = value;
    }

    public static bool IsDesignTimeTool()
    {
      return designTimeTool;
    }

    private static void SetDesignTimeTool(bool value)
    {
      designTimeTool = value;
    }

    public static bool IsEntityFrameworkActive()
    {
      return entityFrameworkActive;
    }

    private static void SetEntityFrameworkActive(bool value)
    {
      entityFrameworkActive = value;
    }
  }
}
