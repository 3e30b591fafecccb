/*
 * A mutable pair of a primitive kind and a maximum length that implements IPrimitiveType through
 * get/set methods. The constructor routes both values through the public setters. The length is
 * stored as given, with no range check.
 */
using Devart.Data;

namespace Devart.Common.Entity
{
    internal class PrimitiveTypeLength : IPrimitiveType
    {
        private PrimitiveTypeKind kind;
        private int maxLength;

        public PrimitiveTypeLength(PrimitiveTypeKind kind, int maxLength)
        {
            SetKind(kind);
            SetMaxLength(maxLength);
        }

        public PrimitiveTypeKind GetKind()
        {
            return kind;
        }

        public void SetKind(PrimitiveTypeKind value)
        {
            kind = value;
        }

        public int GetMaxLength()
        {
            return maxLength;
        }

        public void SetMaxLength(int value)
        {
            maxLength = value;
        }
    }
}
