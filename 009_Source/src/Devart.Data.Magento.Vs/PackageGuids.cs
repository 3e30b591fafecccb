/*
 * The provider GUID, kept as a string constant usable in attributes and as a parsed Guid.
 */
using System;

namespace Devart.Data.Magento.Vs
{
  internal static class PackageGuids
  {
    public const string ProviderGuidString = "2BF5A141-9FAD-45B7-92B8-8BC7ACCF5B3E";
    public static readonly Guid ProviderGuid = new Guid(ProviderGuidString);
  }
}
