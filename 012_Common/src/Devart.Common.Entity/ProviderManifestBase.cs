/*
 * Resolves the provider manifest token string for a version. On the first GetResolvedToken call,
 * ProviderManifestBase runs PrepareVersion and then picks GetToken or ResolveTokenForVersion
 * according to the registry's unversioned-token flag. It caches that string for later calls.
 * TokenProviderManifest wraps one fixed, non-empty token and returns it on both paths.
 */
using System;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Common;

namespace Devart.Common.Entity
{
    #region TokenProviderManifest

    internal class TokenProviderManifest : ProviderManifestBase
    {
        private string token;

        /// <summary>
        /// The base receives version 0.0, so GetVersionText returns "0.0". Because both token paths
        /// return the same string, the registry flag has no effect on this class.
        /// </summary>
        public TokenProviderManifest(string token)
            : base(new Version(0, 0))
        {
            ArgumentValidator.AssertArgumentNotNullOrEmpty(token, "token");
            this.token = token;
        }

        protected override string GetToken()
        {
            return token;
        }

        protected override string ResolveTokenForVersion(System.Version version)
        {
            return token;
        }

        protected override void PrepareVersion(System.Version version)
        {
        }

    }

    #endregion

    internal abstract class ProviderManifestBase
    {
        protected abstract void PrepareVersion(Version version);
        protected abstract string ResolveTokenForVersion(System.Version version);
        protected abstract string GetToken();

        private string providerManifestString;
        private Version version;
        internal const int MaxMajorVersion = 999;

        protected ProviderManifestBase(Version version)
        {
            ArgumentValidator.AssertArgumentNotNull(version, "version");

            SetVersion(version);
        }

        /// <summary>
        /// PrepareVersion always runs first, even when the unversioned path then ignores the
        /// version.
        /// </summary>
        private string InternalGetProviderManifest(Version version)
        {
            PrepareVersion(version);

            if (ProviderConfigRegistry.GetDatabaseConfig().GetUseUnversionedToken())
                return GetToken();
            return ResolveTokenForVersion(version);
        }

        /// <summary>
        /// Gets the version of the provider manifest which uniquely identifies the data store metadata returned by the provider. 
        /// </summary>
        public Version GetVersion()
        {
            return version;
        }

        private void SetVersion(Version value)
        {
            version = value;
        }

        /// <summary>
        /// Gets and returns value from provider.
        /// </summary>
        public string GetResolvedToken()
        {
            // The cache is checked only for null. The first resolved token is kept even if the
            // registry flag changes afterwards, and a subclass that returns null is asked again on
            // every call.
            if (providerManifestString == null)
            {
                providerManifestString = InternalGetProviderManifest(this.GetVersion());
            }
            return providerManifestString;
        }

        public string GetVersionText()
        {
            // Versions with Major 999 or higher give an empty string. For example, 8.1 gives "8.1"
            // and 999.0 gives "".
            return GetVersion().Major < MaxMajorVersion ? GetVersion().ToString() : String.Empty;
        }

        protected static NotSupportedException CreateNotSupportedException(string provider)
        {
            return new NotSupportedException("ADO.NET Entity Framework is supported for " + provider + ".");
        }
    }
}
