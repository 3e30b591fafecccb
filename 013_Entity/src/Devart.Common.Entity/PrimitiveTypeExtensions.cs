/*
 * Classifies PrimitiveTypeKind values: IsIntegerType is true for Byte, SByte, Int16, Int32 and
 * Int64, and IsSpecialType is false for every kind.
 */
namespace Devart.Common.Entity
{
  internal static class PrimitiveTypeExtensions
  {
    public static bool IsIntegerType(this PrimitiveTypeKind kind)
    {
      switch (kind)
      {
        case PrimitiveTypeKind.Int32:
        case PrimitiveTypeKind.Int64:
        case PrimitiveTypeKind.Int16:
        case PrimitiveTypeKind.Byte:
          return true;
      }

      return kind == PrimitiveTypeKind.SByte;
    }

    public static bool IsSpecialType(this PrimitiveTypeKind kind)
    {
      return false;
    }
  }
}
