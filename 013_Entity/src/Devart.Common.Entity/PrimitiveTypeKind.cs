/*
 * Primitive type kinds used to choose CLR types and SQL literal forms. Scalar kinds are numbered 0
 * to 17, and the structural and special kinds start at 1001.
 */
namespace Devart.Common.Entity
{
  internal enum PrimitiveTypeKind
  {
    Default = 0,
    Binary = 1,
    Boolean = 2,
    Byte = 3,
    DateTime = 4,
    Decimal = 5,
    Double = 6,
    Guid = 7,
    Single = 8,
    SByte = 9,
    Int16 = 10,
    Int32 = 11,
    Int64 = 12,
    String = 13,
    Time = 14,
    DateTimeOffset = 15,
    Geometry = 16,
    Geography = 17,
    CollectionType = 1001,
    Enum = 1002,
    EnumAsString = 1003,
    Dictionary = 1004,
    ProviderSpecific = 1005,
  }
}
