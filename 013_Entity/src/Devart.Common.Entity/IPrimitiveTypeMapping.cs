/*
 * Get and set pairs for a mapping's primitive kind and integer size.
 */
namespace Devart.Common.Entity
{
  internal interface IPrimitiveTypeMapping
  {
    PrimitiveTypeKind GetPrimitiveTypeKind();

    void SetPrimitiveTypeKind(PrimitiveTypeKind value);

    int GetPrimitiveTypeSize();

    void SetPrimitiveTypeSize(int value);
  }
}
