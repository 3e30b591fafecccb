/*
 * Two values: InsertNull is 0 and so the default, and Omit is set to 3.
 */
namespace Devart.Data.QuickBooks.Entity.Configuration
{
  public enum InsertNullBehaviour
  {
    InsertNull,
    Omit = 3,
  }
}
