/*
 * Type mapping source that passes the provider name "QuickBooks" to the shared base. It takes
 * store type names from the column type recorded in each property's metadata.
 */
namespace Devart.Data.QuickBooks.Entity
{
  using System.Collections.Concurrent;

  using Microsoft.EntityFrameworkCore;
  using Microsoft.EntityFrameworkCore.Metadata;
  using Microsoft.EntityFrameworkCore.Storage;

  using Devart.Common.Entity;

  internal class QuickBooksTypeMappingSource : ProviderTypeMappingSource
  {
    public QuickBooksTypeMappingSource(TypeMappingSourceDependencies dependencies, RelationalTypeMappingSourceDependencies relationalDependencies)
      : base(dependencies, relationalDependencies, "QuickBooks")
    {
    }

    /// <summary>
    /// Yields the type set with ForQuickBooksHasColumnType or HasColumnType, if one was set.
    /// </summary>
    protected override string GetStoreTypeName(IProperty property)
    {
      return RelationalPropertyExtensions.GetColumnType(property);
    }
  }
}
