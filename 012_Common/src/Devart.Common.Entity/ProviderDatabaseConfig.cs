namespace Devart.Common.Entity
{
  // Database workarounds: GetUseUnversionedToken() tells whether the unversioned manifest token is used.
  internal class ProviderDatabaseConfig
  {
    /// <summary>
    /// False until the registry's static constructor sets it from ProviderVersionInfo.
    /// </summary>
    private bool unversionedToken;

    public bool GetUseUnversionedToken()
    {
      return unversionedToken;
    }

    public void SetUseUnversionedToken(bool value)
    {
      unversionedToken = value;
    }
  }

  /// <summary>
  /// Has no members; the registry still holds one instance of it.
  /// </summary>
  internal class ProviderFunctionConfig
  {
  }

  internal static class ProviderVersionInfo
  {
    // The EF6 provider has one manifest token for every server version.
    public static bool UsesUnversionedToken()
    {
      return true;
    }
  }
}
