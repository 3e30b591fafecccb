/*
 * Four kinds numbered 0 to 3; First, being 0, is the default.
 */
namespace Devart.Common.Entity
{
  internal enum MappingKind
  {
    First,
    Second,
    Third,
    Fourth,
  }
}
