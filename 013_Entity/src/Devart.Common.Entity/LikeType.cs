/*
 * LIKE match kinds: none, prefix, substring or suffix.
 */
namespace Devart.Common.Entity
{
  internal enum LikeType
  {
    None,
    StartsWith,
    Contains,
    EndsWith
  }
}
