/*
 * Declares shared enumerations used across the entity layer: command-tree kinds, primitive type
 * kinds, database modes, LIKE pattern kinds, and insert-null and delete behaviours. It also
 * declares an interface for a type's kind and maximum length. None of these carries logic.
 * TypeNames supplies lowercase string names for primitive types.
 */
using System;
using System.Runtime.CompilerServices;

namespace Devart.Common.Entity
{
  enum DbCommandTreeKind
  {
    Query = 0,
    Update = 1,
    Insert = 2,
    Delete = 3,
    Function = 4
  }

}

namespace Devart.Data
{
  enum PrimitiveTypeKind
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
    /// <summary>
    /// Stands apart from the contiguous 0 to 17 range of the other primitive kinds.
    /// </summary>
    CollectionType = 1001
  }
}

namespace Devart.Common.Entity
{

  interface IPrimitiveType
  {
    [SpecialName]
    Data.PrimitiveTypeKind GetKind();
    [SpecialName]
    void SetKind(Data.PrimitiveTypeKind value);

    [SpecialName]
    int GetMaxLength();
    [SpecialName]
    void SetMaxLength(int value);
  }

  enum DatabaseMode
  {
    Unspecified = 0,
    Primary = 1,
    Secondary = 2,
    Archive = 3
  }

  enum LikeType
  {
    None = 0,
    StartsWith = 1,
    Contains = 2,
    EndsWith = 3
  }

  /// <summary>
  /// EditorBrowsable Never hides the enum from editor completion lists while keeping it public.
  /// </summary>
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public enum InsertNullBehaviour
  {
    InsertNull,
    /// <summary>
    /// InsertNull is 0 and Omit is 3. Values 1 and 2 have no name, so a cast of either falls
    /// outside both members.
    /// </summary>
    Omit = 3
  }

  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public enum DeleteDatabaseBehaviour
  {
    ModelObjectsOnly,
    AllSchemaObjects,
    Schema,
    Database
  }

  static class TypeNames
  {
    public const string Binary = "binary";
    public const string Boolean = "boolean";
    public const string Byte = "byte";
    public const string Date = "date";
    public const string DateTime = "datetime";
    public const string DateTimeOffset = "datetimeoffset";
    public const string Decimal = "decimal";
    public const string Double = "double";
    public const string Guid = "guid";
    public const string Int = "int";
    public const string Long = "long";
    public const string SByte = "sbyte";
    public const string Short = "short";
    public const string Single = "single";
    public const string String = "string";
    public const string Time = "time";
  }
}
