/*
 * Holds the package's GUID and its identifier string.
 */
namespace Devart.Data.QuickBooks.Vs
{
  using System;

  static class PackageIdentifiers
  {
    /// <summary>
    /// Kept as both a Guid value and a string constant.
    /// </summary>
    public static readonly Guid PackageGuid = new Guid("CC92644D-7804-494A-874D-AEAF3B95695F");
    public const string PackageIdString = "ED8861D5-F1FE-4F8E-B682-F9C7CF51DF41";
  } //PackageIdentifiers
}
