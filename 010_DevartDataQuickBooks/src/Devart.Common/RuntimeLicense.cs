/*
 * Holds license details fixed at construction and exposes them through the License key property
 * and three read-only accessors; the constructor is the only code that sets them.
 */
using System.ComponentModel;
using System.Drawing.Design;

namespace Devart.Common
{
  internal class RuntimeLicense : License
  {
    private string FLicenseKey;
    private string FName;
    private string FDescription;
    private bool FClr;
    internal int EditionId;
    internal string EditionName;

    public RuntimeLicense(string licenseKey, string name, bool clr, int majorVersion, string minorVersion)
    {
      // An empty key is stored as null, so LicenseKey returns null both when the key is empty and
      // when it is missing.
      if (licenseKey == "")
        licenseKey = null;
      FLicenseKey = licenseKey;
      FName = name;
      FClr = clr;
      EditionId = majorVersion;
      EditionName = minorVersion;
      // The extra text is fetched once, here, and GetGeneratedKey returns this cached value.
      FDescription = LicenseManager2.GetInstance().GetExtraInfo(majorVersion, minorVersion);
    }

    /// <summary>
    /// No resources are held, so there is nothing to release.
    /// </summary>
    public override void Dispose()
    {
    }

    public override string LicenseKey
    {
      get { return FLicenseKey; }
    }

    public string GetLicenseData()
    {
      return FName;
    }

    public string GetGeneratedKey()
    {
      return FDescription;
    }

    public bool AllowsRedistribution()
    {
      return FClr;
    }
  }
}
