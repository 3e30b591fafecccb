/*
 * Shared base for the providers' EF Core options extensions. It supplies an info object whose
 * service-provider hash mixes in the connection string or the connection. EF Core's
 * service-provider caching therefore tells apart options that differ only in their connection.
 */
namespace Devart.Common.Entity
{
  using System.Collections.Generic;
  using System.Data.Common;

  using Microsoft.EntityFrameworkCore.Infrastructure;

  /// <summary>
  /// Base options extension of the entity providers.
  /// </summary>
  public abstract class EntityOptionsExtension : RelationalOptionsExtension
  {
    private EntityExtensionInfo info;

    protected EntityOptionsExtension()
    {
    }

    protected EntityOptionsExtension(EntityOptionsExtension copyFrom)
      : base(copyFrom)
    {
    }

    protected virtual EntityExtensionInfo CreateEntityExtensionInfo()
    {
      return new EntityExtensionInfo(this);
    }

    /// <summary>
    /// Created on first access and reused afterwards. Derived classes customise it by overriding
    /// CreateEntityExtensionInfo.
    /// </summary>
    public override DbContextOptionsExtensionInfo Info
    {
      get
      {
        if (info == null)
          info = CreateEntityExtensionInfo();

        return info;
      }
    }

    protected class EntityExtensionInfo : RelationalExtensionInfo
    {
      private long? serviceProviderHashCode;

      public EntityExtensionInfo(IDbContextOptionsExtension extension)
        : base(extension)
      {
      }

      /// <summary>
      /// Computed once and cached. An explicit connection's ConnectionString takes precedence over
      /// the configured string; with neither, 0 is mixed in. Example: base hash 5 and string hash 3
      /// give 5 * 397 = 1985, then 1985 ^ 3 = 1986.
      /// </summary>
      public override long GetServiceProviderHashCode()
      {
        if (!serviceProviderHashCode.HasValue)
        {
          int hashCode = 0;
          if (GetConnection() != null)
            hashCode = GetConnection().ConnectionString.GetHashCode();
          else if (!string.IsNullOrEmpty(GetConnectionString()))
            hashCode = GetConnectionString().GetHashCode();

          serviceProviderHashCode = base.GetServiceProviderHashCode() * 397L ^ hashCode;
        }

        return serviceProviderHashCode.Value;
      }

      protected DbConnection GetConnection()
      {
        return Extension.Connection;
      }

      protected string GetConnectionString()
      {
        return Extension.ConnectionString;
      }

      /// <summary>
      /// Contributes no entries to EF Core's debug info.
      /// </summary>
      public override void PopulateDebugInfo(IDictionary<string, string> debugInfo)
      {
      }
    }
  }
}
