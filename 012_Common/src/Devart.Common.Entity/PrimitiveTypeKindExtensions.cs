/*
 * Classifies EDM primitive kinds. IsIntegerKind is true for Int16, Int32, Int64, Byte and SByte
 * only, so Decimal, Double and Single count as non-integer.
 */
using System;
using System.Data.Entity.Core.Metadata.Edm;

namespace Devart.Common.Entity
{
    static class PrimitiveTypeKindExtensions
    {
        public static bool IsIntegerKind(this PrimitiveTypeKind primitiveType)
        {
            return
                primitiveType == PrimitiveTypeKind.Int32 ||
                primitiveType == PrimitiveTypeKind.Int64 ||
                primitiveType == PrimitiveTypeKind.Int16 ||
                primitiveType == PrimitiveTypeKind.Byte ||
                primitiveType == PrimitiveTypeKind.SByte;
        }

        /// <summary>
        /// Reports no kind as unsupported, because it returns false for every input.
        /// </summary>
        public static bool IsUnsupportedKind(this PrimitiveTypeKind primitiveType)
        {
            return false;
        }
    }
}
