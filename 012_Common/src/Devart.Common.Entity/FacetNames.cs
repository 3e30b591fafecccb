using System.Data.Entity.Core.Common;

namespace Devart.Common.Entity
{
  internal static class FacetNames
  {
    public const string MaxLength = DbProviderManifest.MaxLengthFacetName;
    public const string Precision = DbProviderManifest.PrecisionFacetName;
    public const string Scale = DbProviderManifest.ScaleFacetName;
  }

  internal static class FacetNameConstants
  {
    public const string a = DbProviderManifest.FixedLengthFacetName;
    public const string b = DbProviderManifest.MaxLengthFacetName;
    public const string c = DbProviderManifest.NullableFacetName;
    public const string d = DbProviderManifest.PrecisionFacetName;
    public const string e = DbProviderManifest.ScaleFacetName;
    public const string f = DbProviderManifest.UnicodeFacetName;
  }
}
