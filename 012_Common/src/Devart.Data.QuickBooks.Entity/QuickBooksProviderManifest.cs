/*
 * Supplies the QuickBooks provider manifest: the constructor passes the token and a reader
 * obtained from GetXmlReader for the provider namespace to the base, and NamespaceName returns
 * that namespace.
 */
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using Devart.Common.Entity;
using Devart.Data.Expressions;

namespace Devart.Data.QuickBooks.Entity
{
  class QuickBooksProviderManifest:
    StoreProviderManifest
  {
    /// <summary>
    /// The constructor's reader lookup and NamespaceName both use this value, so they stay in step.
    /// </summary>
    private const string ProviderNamespace = "Devart.Data.QuickBooks";

    public QuickBooksProviderManifest(string manifestToken)
      : base(manifestToken, GetXmlReader(ProviderNamespace))
    {
    }

    public override string NamespaceName
    {
      get { return ProviderNamespace; }
    }
  }
}
