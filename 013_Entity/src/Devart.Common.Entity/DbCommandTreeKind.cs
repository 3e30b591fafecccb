/*
 * Enumerates the kinds of command tree: query, three data changes, and function.
 */
namespace Devart.Common.Entity
{
  internal enum DbCommandTreeKind
  {
    Query,
    Update,
    Insert,
    Delete,
    Function
  }
}
