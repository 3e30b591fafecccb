/*
 * Specializes the shared store manifest for one provider namespace. Its constructor loads and
 * rewrites that namespace's embedded manifest, and NamespaceName prefixes every schema resource
 * name.
 */
using Devart.Common.Entity;
using System.Data.Common;
using System.Data.Metadata.Edm;

namespace Devart.Data.QuickBooks.Entity
{
  internal class QuickBooksProviderManifest : Devart.Common.Entity.StoreProviderManifest
  {
    private const string ProviderNamespace = "Devart.Data.QuickBooks";

    public QuickBooksProviderManifest(string manifestToken)
      : base(manifestToken, Devart.Common.Entity.StoreProviderManifest.CreateUnsupportedTypeException("Devart.Data.QuickBooks"))
    {
    }

    public override string NamespaceName => "Devart.Data.QuickBooks";
  }
}
