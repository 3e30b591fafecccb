namespace Devart.Common.Entity
{
  internal abstract partial class MappingSourceBase
  {
    /// <summary>
    /// Stays null until StringMapping first builds and caches it.
    /// </summary>
    private BaseTypeMapping stringMapping;

    /// <summary>
    /// dbType is the code returned by GetStoreTypeCode for storeType.
    /// </summary>
    protected abstract BaseTypeMapping CreateMapping(string storeType, System.Type clrType, int dbType);
  }
}
