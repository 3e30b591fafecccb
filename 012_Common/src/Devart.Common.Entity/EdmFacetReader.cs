/*
 * Static helpers that read EDM metadata. Function-level lookups search MetadataProperties by name,
 * ignoring case. Type-level lookups first confirm the TypeUsage is a primitive of a suitable kind
 * with IsPrimitiveKind, and then read the named facet case-sensitively. Each Try method puts a
 * neutral value (false or 0) in its out parameter before it can return false, so callers may use
 * that value without checking the result.
 */
using System;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Resources;

namespace Devart.Common.Entity
{
    internal class EdmFacetReader
    {
        internal static string GetSchemaName(System.Data.Entity.Core.Metadata.Edm.EdmFunction function)
        {
            return GetMetadataValue<string>(function, "Schema");
        }

        internal static string GetCommandText(System.Data.Entity.Core.Metadata.Edm.EdmFunction function)
        {
            return GetMetadataValue<string>(function, "CommandTextAttribute");
        }

        /// <summary>
        /// Matches BuiltInAttribute ignoring case. The result is false when the property is missing
        /// or holds anything other than a boxed bool, and otherwise it is the stored value.
        /// </summary>
        internal static bool HasBuiltInAttribute(System.Data.Entity.Core.Metadata.Edm.EdmFunction function)
        {
            System.Data.Entity.Core.Metadata.Edm.MetadataProperty property;
            if (function.MetadataProperties.TryGetValue("BuiltInAttribute", true, out property) &&
                property.Value is bool)
            {
                bool? value = property.Value as bool?;

                if (value.HasValue)
                    return value.Value;
            }
            return false;
        }

        internal static string GetStoreFunctionName(System.Data.Entity.Core.Metadata.Edm.EdmFunction function)
        {
            return GetMetadataValue<string>(function, "StoreFunctionNameAttribute");
        }

        /// <summary>
        /// Unlike HasBuiltInAttribute, this does not read metadata here but defers to
        /// FunctionFlagReader.
        /// </summary>
        internal static bool IsBuiltInFunction(System.Data.Entity.Core.Metadata.Edm.EdmFunction function)
        {
            return FunctionFlagReader.IsBuiltIn(function);
        }

        /// <summary>
        /// Follows the same rules as HasBuiltInAttribute, applied to AggregateAttribute.
        /// </summary>
        internal static bool HasAggregateAttribute(System.Data.Entity.Core.Metadata.Edm.EdmFunction function)
        {
            System.Data.Entity.Core.Metadata.Edm.MetadataProperty property;
            if (function.MetadataProperties.TryGetValue("AggregateAttribute", true, out property) &&
                property.Value is bool)
            {
                bool? value = property.Value as bool?;

                if (value.HasValue)
                    return value.Value;
            }
            return false;
        }

        /// <summary>
        /// Returns default(T) when the property is absent or its value is not a T. For example,
        /// GetSchemaName on a function with no Schema property yields null rather than throwing.
        /// </summary>
        internal static T GetMetadataValue<T>(MetadataItem item, string attributeName)
        {
            System.Data.Entity.Core.Metadata.Edm.MetadataProperty property;
            if (item.MetadataProperties.TryGetValue(attributeName, true, out property) && (property.Value is T))
                return (T)property.Value;
            return default(T);
        }

        internal static bool IsPrimitiveKind(System.Data.Entity.Core.Metadata.Edm.TypeUsage storeType, System.Data.Entity.Core.Metadata.Edm.PrimitiveTypeKind primitiveTypeKind)
        {
            System.Data.Entity.Core.Metadata.Edm.PrimitiveTypeKind actualPrimitiveTypeKind;
            return
                TryGetPrimitiveKind(storeType, out actualPrimitiveTypeKind) &&
                (actualPrimitiveTypeKind == primitiveTypeKind);
        }

        /// <summary>
        /// Returns false with the default kind when storeType is null, its EdmType is null, or the
        /// type is not primitive (for example a collection or row type). Every other helper here
        /// relies on that guard.
        /// </summary>
        internal static bool TryGetPrimitiveKind(System.Data.Entity.Core.Metadata.Edm.TypeUsage storeType, out System.Data.Entity.Core.Metadata.Edm.PrimitiveTypeKind primitiveTypeKind)
        {
            if ((null != storeType) &&
                (null != storeType.EdmType) &&
                (BuiltInTypeKind.PrimitiveType == storeType.EdmType.BuiltInTypeKind))
            {
                primitiveTypeKind = ((System.Data.Entity.Core.Metadata.Edm.PrimitiveType)storeType.EdmType).PrimitiveTypeKind;
                return true;
            }
            else
            {
                primitiveTypeKind = default(System.Data.Entity.Core.Metadata.Edm.PrimitiveTypeKind);
                return false;
            }
        }

        /// <summary>
        /// A missing Nullable facet is treated as not nullable. The facet name is matched
        /// case-sensitively.
        /// </summary>
        internal static bool IsNullable(System.Data.Entity.Core.Metadata.Edm.TypeUsage storeType)
        {
            System.Data.Entity.Core.Metadata.Edm.Facet facet;
            return storeType.Facets.TryGetValue(FacetNameConstants.Nullable, false, out facet) && (bool)facet.Value;
        }

        /// <summary>
        /// Applies only to String and Binary. Any other kind returns false with 0, and so does a
        /// string or binary whose MaxLength facet is null or unbounded. The return value alone
        /// therefore cannot tell "not applicable" apart from "unbounded".
        /// </summary>
        internal static bool TryGetMaxLength(System.Data.Entity.Core.Metadata.Edm.TypeUsage storeType, out int maximumLength)
        {
            if (!IsPrimitiveKind(storeType, System.Data.Entity.Core.Metadata.Edm.PrimitiveTypeKind.String) && !IsPrimitiveKind(storeType, System.Data.Entity.Core.Metadata.Edm.PrimitiveTypeKind.Binary))
            {
                maximumLength = 0;
                return false;
            }
            return EdmFacetReader.TryGetMaxLengthFacetValue(storeType, FacetNameConstants.MaxLength, out maximumLength);
        }

        /// <summary>
        /// Like TryGetMaxLength, this is limited to String and Binary. It returns true whenever the
        /// FixedLength facet exists, even if the facet's value is null.
        /// </summary>
        internal static bool TryGetFixedLengthFlag(System.Data.Entity.Core.Metadata.Edm.TypeUsage storeType, out bool isFixedLength)
        {
            if (!IsPrimitiveKind(storeType, System.Data.Entity.Core.Metadata.Edm.PrimitiveTypeKind.String) && !IsPrimitiveKind(storeType, System.Data.Entity.Core.Metadata.Edm.PrimitiveTypeKind.Binary))
            {
                isFixedLength = false;
                return false;
            }
            return EdmFacetReader.TryGetBooleanFacetValue(storeType, FacetNameConstants.FixedLength, out isFixedLength);
        }

        /// <summary>
        /// Only String types carry a Unicode facet here, so Binary returns false.
        /// </summary>
        internal static bool TryGetUnicodeFlag(System.Data.Entity.Core.Metadata.Edm.TypeUsage storeType, out bool isUnicode)
        {
            if (!IsPrimitiveKind(storeType, System.Data.Entity.Core.Metadata.Edm.PrimitiveTypeKind.String))
            {
                isUnicode = false;
                return false;
            }

            return EdmFacetReader.TryGetBooleanFacetValue(storeType, FacetNameConstants.Unicode, out isUnicode);
        }

        /// <summary>
        /// Precision is read for Decimal, DateTime, DateTimeOffset and Time. Scale, below, is read
        /// for Decimal only.
        /// </summary>
        internal static bool TryGetPrecision(System.Data.Entity.Core.Metadata.Edm.TypeUsage storeType, out byte precision)
        {
            if (!IsPrimitiveKind(storeType, System.Data.Entity.Core.Metadata.Edm.PrimitiveTypeKind.Decimal) &&
                !IsPrimitiveKind(storeType, System.Data.Entity.Core.Metadata.Edm.PrimitiveTypeKind.DateTime) &&
                !IsPrimitiveKind(storeType, System.Data.Entity.Core.Metadata.Edm.PrimitiveTypeKind.DateTimeOffset) &&
                !IsPrimitiveKind(storeType, System.Data.Entity.Core.Metadata.Edm.PrimitiveTypeKind.Time))
            {
                precision = 0;
                return false;
            }
            return EdmFacetReader.TryGetByteFacetValue(storeType, FacetNameConstants.Precision, out precision);
        }

        internal static bool TryGetScale(System.Data.Entity.Core.Metadata.Edm.TypeUsage storeType, out byte scale)
        {
            if (!IsPrimitiveKind(storeType, System.Data.Entity.Core.Metadata.Edm.PrimitiveTypeKind.Decimal))
            {
                scale = 0;
                return false;
            }
            return EdmFacetReader.TryGetByteFacetValue(storeType, FacetNameConstants.Scale, out scale);
        }

        /// <summary>
        /// Unlike the byte and int readers, this returns true for a facet that exists with a null
        /// value, and leaves value false in that case.
        /// </summary>
        private static bool TryGetBooleanFacetValue(System.Data.Entity.Core.Metadata.Edm.TypeUsage storeType, string facetName, out bool value)
        {
            value = false;
            System.Data.Entity.Core.Metadata.Edm.Facet facet;
            if (storeType.Facets.TryGetValue(facetName, false, out facet))
            {
                if (facet.Value != null)
                    value = (bool)facet.Value;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true only for a present, non-null, bounded facet. The unboxing cast needs the
        /// value to be boxed as exactly byte, and any other boxed type throws InvalidCastException.
        /// </summary>
        private static bool TryGetByteFacetValue(System.Data.Entity.Core.Metadata.Edm.TypeUsage storeType, string facetName, out byte value)
        {
            value = 0;
            System.Data.Entity.Core.Metadata.Edm.Facet facet;
            if (storeType.Facets.TryGetValue(facetName, false, out facet) && facet.Value != null && !facet.IsUnbounded)
            {
                value = (byte)facet.Value;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Follows the same rules as the byte reader, but unboxes as int. A MaxLength of 0 still
        /// returns true with 0, and StoreProviderManifest treats that 0 like an unbounded length.
        /// </summary>
        private static bool TryGetMaxLengthFacetValue(System.Data.Entity.Core.Metadata.Edm.TypeUsage storeType, string facetName, out int value)
        {
            value = 0;
            System.Data.Entity.Core.Metadata.Edm.Facet facet;
            if (storeType.Facets.TryGetValue(facetName, false, out facet) && facet.Value != null && !facet.IsUnbounded)
            {
                value = (int)facet.Value;
                return true;
            }
            return false;
        }
    }
}
