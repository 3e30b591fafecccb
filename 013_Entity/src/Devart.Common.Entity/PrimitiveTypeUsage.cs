/*
 * Mutable pair of primitive type kind and size that implements IPrimitiveTypeMapping. The
 * constructor stores both through the setters, the getters return them unchanged, and
 * ExceptionFactory.UnexpectedTypeUsage reads them.
 */
namespace Devart.Common.Entity
{
  internal class PrimitiveTypeUsage : IPrimitiveTypeMapping
  {
    private PrimitiveTypeKind primitiveTypeKind;
    private int primitiveTypeSize;

    public PrimitiveTypeUsage(PrimitiveTypeKind kind, int size)
    {
      SetPrimitiveTypeKind(kind);
      SetPrimitiveTypeSize(size);
    }

    public PrimitiveTypeKind GetPrimitiveTypeKind()
    {
      return primitiveTypeKind;
    }

    public void SetPrimitiveTypeKind(PrimitiveTypeKind value)
    {
      primitiveTypeKind = value;
    }

    public int GetPrimitiveTypeSize()
    {
      return primitiveTypeSize;
    }

    public void SetPrimitiveTypeSize(int value)
    {
      primitiveTypeSize = value;
    }
  }
}
