/*
 * Bit flags; Flag3 is 3, the same value as Flag1 | Flag2.
 */
namespace Devart.Common.Entity
{
  using System;

  [Flags]
  internal enum MappingFlags
  {
    None = 0,
    Flag1 = 1,
    Flag2 = 2,
    Flag3 = 3
  }
}
