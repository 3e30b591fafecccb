/*
 * Gives access to the typed QuickBooksConnection behind an adapter, for code that needs members
 * specific to that provider.
 */
namespace Devart.Data.QuickBooks.Entity
{
  public interface IQuickBooksConnectionAdapter
  {
    QuickBooksConnection Connection { get; }
  }
}
