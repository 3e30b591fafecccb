/*
 * Maps CLR types to PrimitiveTypeKind values and back, and sorts types into integral or numeric.
 * The classification methods and GetPrimitiveKind first strip a Nullable<T> wrapper through
 * UnwrapNullable and then branch on the TypeCode, so int? and int give the same answer.
 * Type.GetTypeCode reports an enum's underlying code, so enums pass the integral and numeric
 * tests, and GetPrimitiveKind needs a separate check to tell them apart. ToClrType maps back the
 * other way for a subset of the kinds.
 */
using System;
using System.Reflection;
using System.Collections.Generic;

namespace Devart.Common.Entity
{
  internal static class ClrTypeHelper
  {
    /// <summary>
    /// Returns T for a closed Nullable&lt;T&gt; and the type itself otherwise; for example int?
    /// gives int and string gives string.
    /// </summary>
    public static Type UnwrapNullable(Type type)
    {
      Type ret = Nullable.GetUnderlyingType(type);
      if (ret != null)
        return ret;
      return type;
    }

    public static bool IsEnumType(Type type)
    {
      return type.IsEnum;
    }

    /// <summary>
    /// Replaces an enum with its underlying integral type. It does not unwrap Nullable, so an enum?
    /// comes back unchanged, because the wrapper itself is not an enum.
    /// </summary>
    public static Type ToUnderlyingType(Type type)
    {
      if (IsEnumType(type))
      {
        return type.GetEnumUnderlyingType();
      }
      return type;
    }

    public static TypeCode GetTypeCodeOf(Type type)
    {
      return Type.GetTypeCode(type);
    }

    /// <summary>
    /// Char and Boolean are excluded even though they hold integer data. An enum with an int
    /// underlying type reports Int32 here, so it counts as integral.
    /// </summary>
    public static bool IsIntegralType(Type type)
    {
      Type unwrappedType = UnwrapNullable(type);
      TypeCode typeCode = GetTypeCodeOf(unwrappedType);
      switch (typeCode)
      {
        case TypeCode.SByte:
        case TypeCode.Byte:
        case TypeCode.Int16:
        case TypeCode.UInt16:
        case TypeCode.Int32:
        case TypeCode.UInt32:
        case TypeCode.Int64:
        case TypeCode.UInt64:
          return true;
        default:
          break;
      }

      return false;
    }

    /// <summary>
    /// Accepts the same codes as IsIntegralType plus Single, Double and Decimal.
    /// </summary>
    public static bool IsNumericType(Type type)
    {
      Type unwrappedType = UnwrapNullable(type);
      TypeCode typeCode = GetTypeCodeOf(unwrappedType);
      switch (typeCode)
      {
        case TypeCode.SByte:
        case TypeCode.Byte:
        case TypeCode.Int16:
        case TypeCode.UInt16:
        case TypeCode.Int32:
        case TypeCode.UInt32:
        case TypeCode.Int64:
        case TypeCode.UInt64:
        case TypeCode.Single:
        case TypeCode.Double:
        case TypeCode.Decimal:
          return true;
        default:
          break;
      }

      return false;
    }

    public static PrimitiveTypeKind GetPrimitiveKind(Type type)
    {
      Type unwrappedType = UnwrapNullable(type);
      TypeCode typeCode = Type.GetTypeCode(unwrappedType);

      // Enums are caught before the main switch because their TypeCode is that of the underlying
      // type and would otherwise map to a plain integer kind. Only signed and byte-sized
      // underlying types are checked, so an enum over ushort, uint or ulong falls to the default
      // branch and yields Default.
      switch (typeCode)
      {
        case TypeCode.SByte:
        case TypeCode.Byte:
        case TypeCode.Int16:
        case TypeCode.Int32:
        case TypeCode.Int64:
          if (unwrappedType.GetTypeInfo().IsEnum)
            return PrimitiveTypeKind.Enum;
          break;
      }

      switch (typeCode)
      {
        case TypeCode.String:
          return PrimitiveTypeKind.String;
        case TypeCode.SByte:
          return PrimitiveTypeKind.SByte;
        case TypeCode.Byte:
          return PrimitiveTypeKind.Byte;
        case TypeCode.Int16:
          return PrimitiveTypeKind.Int16;
        case TypeCode.Int32:
          return PrimitiveTypeKind.Int32;
        case TypeCode.Int64:
          return PrimitiveTypeKind.Int64;
        case TypeCode.Single:
          return PrimitiveTypeKind.Single;
        case TypeCode.Double:
          return PrimitiveTypeKind.Double;
        case TypeCode.Decimal:
          return PrimitiveTypeKind.Decimal;
        case TypeCode.DateTime:
          return PrimitiveTypeKind.DateTime;
        case TypeCode.Boolean:
          return PrimitiveTypeKind.Boolean;
        // Char maps to String, so the mapping does not round-trip: ToClrType(String) gives string,
        // not char.
        case TypeCode.Char:
          return PrimitiveTypeKind.String;
        // Types with TypeCode Object end here, and so do UInt16, UInt32 and UInt64, which have no
        // case of their own; the structs and byte[] are matched by exact type identity.
        default:

          if(unwrappedType == typeof(TimeSpan))
            return PrimitiveTypeKind.Time;
          if(unwrappedType == typeof(DateTimeOffset))
            return PrimitiveTypeKind.DateTimeOffset;
          if(unwrappedType == typeof(Guid))
            return PrimitiveTypeKind.Guid;
          if(unwrappedType == typeof(byte[]))
            return PrimitiveTypeKind.Binary;
          // Only the generic definition is compared, so any key and value types qualify;
          // Dictionary<string,int> yields Dictionary. A class derived from Dictionary has a
          // different definition and yields Default.
          if(unwrappedType.IsGenericType)
          {
            Type genericTypeDefinition = unwrappedType.GetGenericTypeDefinition();
            if(genericTypeDefinition == typeof(System.Collections.Generic.Dictionary<,>) ||
                genericTypeDefinition == typeof(System.Collections.Generic.SortedDictionary<,>) ||
                genericTypeDefinition == typeof(System.Collections.Immutable.ImmutableDictionary<,>) ||
                genericTypeDefinition == typeof(System.Collections.Immutable.ImmutableSortedDictionary<,>))
              return PrimitiveTypeKind.Dictionary;
          }

          return PrimitiveTypeKind.Default;
      }
    }

    /// <summary>
    /// Inverse mapping for the listed kinds; Enum, Dictionary, Default and any other kind fall
    /// through the switch to the throw.
    /// </summary>
    public static Type ToClrType(PrimitiveTypeKind typeKind)
    {
      switch(typeKind)
      {
        case PrimitiveTypeKind.String:
          return typeof(string);
        case PrimitiveTypeKind.Int32:
          return typeof(Int32);
        case PrimitiveTypeKind.Int64:
          return typeof(Int64);
        case PrimitiveTypeKind.Double:
          return typeof(Double);
        case PrimitiveTypeKind.Decimal:
          return typeof(Decimal);
        case PrimitiveTypeKind.DateTime:
          return typeof(DateTime);
        case PrimitiveTypeKind.Int16:
          return typeof(Int16);
        case PrimitiveTypeKind.SByte:
          return typeof(SByte);
        case PrimitiveTypeKind.Byte:
          return typeof(Byte);
        case PrimitiveTypeKind.Single:
          return typeof(Single);
        case PrimitiveTypeKind.DateTimeOffset:
          return typeof(DateTimeOffset);
        case PrimitiveTypeKind.Time:
          return typeof(TimeSpan);
        case PrimitiveTypeKind.Binary:
          return typeof(byte[]);
        case PrimitiveTypeKind.Boolean:
          return typeof(Boolean);
        case PrimitiveTypeKind.Guid:
          return typeof(Guid);
      }
      throw ExceptionFactory.UnexpectedPrimitiveTypeKind(typeKind);
    }
  }
}
