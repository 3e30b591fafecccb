using System.Data.Entity.Core.Common;

namespace Devart.Common.Entity
{
  /// <summary>
  /// These alias the Entity Framework facet name constants. Being const, the values are copied into
  /// each assembly that uses them at compile time.
  /// </summary>
  internal static class FacetNames
  {
    public const string MaxLength = DbProviderManifest.MaxLengthFacetName;
    public const string Precision = DbProviderManifest.PrecisionFacetName;
    public const string Scale = DbProviderManifest.ScaleFacetName;
  }

  internal static class FacetNameConstants
  {
    public const string FixedLength = DbProviderManifest.FixedLengthFacetName;
    public const string MaxLength = DbProviderManifest.MaxLengthFacetName;
    public const string Nullable = DbProviderManifest.NullableFacetName;
    public const string Precision = DbProviderManifest.PrecisionFacetName;
    public const string Scale = DbProviderManifest.ScaleFacetName;
    public const string Unicode = DbProviderManifest.UnicodeFacetName;
  }
}
