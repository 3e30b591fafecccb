/*
 * Reads facts about EDM functions and type usages from their metadata. Function attributes such as
 * store name, schema, command text, and the built-in and aggregate flags come from
 * MetadataProperties, while type details such as length, fixed length, Unicode, precision and
 * scale come from facets. Each facet getter first checks that the type is a primitive of a kind
 * the facet applies to, then defers to a TryGetFacetValue overload typed for the value it reads.
 */
using System;
using System.Data.Common;
using System.Data.Common.CommandTrees;
using System.Data.Metadata.Edm;
namespace Devart.Common.Entity
{
	internal class EdmFunctionMetadata
	{
		internal static string GetStoreFunctionName(EdmFunction A_0)
		{
			return EdmFunctionMetadata.GetMetadataValue<string>(A_0, "StoreFunctionNameAttribute");
		}
		internal static string GetSchema(EdmFunction A_0)
		{
			return EdmFunctionMetadata.GetMetadataValue<string>(A_0, "Schema");
		}
		internal static string GetCommandText(EdmFunction A_0)
		{
			return EdmFunctionMetadata.GetMetadataValue<string>(A_0, "CommandTextAttribute");
		}
		internal static bool IsBuiltIn(EdmFunction A_0)
		{
			MetadataProperty g;
			// The flag counts only when the property exists, matched ignoring case, and holds a
			// boolean; a missing or non-boolean value reads as false.
			if (A_0.MetadataProperties.TryGetValue("BuiltInAttribute", true, out g) && g.Value is bool && (g.Value as bool?).HasValue)
			{
				return (g.Value as bool?).Value;
			}
			return false;
		}
		internal static bool IsKnownFunction(EdmFunction A_0)
		{
			return FunctionFlags.a(A_0);
		}
		internal static bool IsAggregate(EdmFunction A_0)
		{
			MetadataProperty g;
			if (A_0.MetadataProperties.TryGetValue("AggregateAttribute", true, out g) && g.Value is bool && (g.Value as bool?).HasValue)
			{
				return (g.Value as bool?).Value;
			}
			return false;
		}
		/// <summary>
		/// Returns default(T) when the property is absent or holds a value of another type, so a
		/// string lookup yields null rather than throwing.
		/// </summary>
		internal static T GetMetadataValue<T>(MetadataItem A_0, string A_1)
		{
			MetadataProperty g;
			if (!A_0.MetadataProperties.TryGetValue(A_1, true, out g) || !(g.Value is T))
			{
				return default(T);
			}
			return (T)((object)g.Value);
		}
		internal static bool IsPrimitiveOfKind(TypeUsage A_0, PrimitiveTypeKind A_1)
		{
			PrimitiveTypeKind g;
			return EdmFunctionMetadata.TryGetPrimitiveKind(A_0, out g) && g == A_1;
		}
		internal static bool TryGetPrimitiveKind(TypeUsage A_0, out PrimitiveTypeKind A_1)
		{
			if (A_0 != null && A_0.EdmType != null && A_0.EdmType.BuiltInTypeKind == BuiltInTypeKind.PrimitiveType)
			{
				A_1 = ((PrimitiveType)A_0.EdmType).PrimitiveTypeKind;
				return true;
			}
			// The out value means nothing when false is returned; IsPrimitiveOfKind checks the
			// result first, so a null or non-primitive type never matches Binary.
			A_1 = PrimitiveTypeKind.Binary;
			return false;
		}
		internal static bool IsFlagFacetSet(TypeUsage A_0)
		{
			Facet g;
			// The facet is matched by exact name, and a present facet must hold a boolean because
			// its value is cast directly.
			return A_0.Facets.TryGetValue(FacetNames.c, false, out g) && (bool)g.Value;
		}
		internal static bool TryGetLength(TypeUsage A_0, out int A_1)
		{
			// Length applies only to string and binary types; a decimal type, for example, returns
			// false with a length of 0 without reading any facet.
			if (!EdmFunctionMetadata.IsPrimitiveOfKind(A_0, PrimitiveTypeKind.String) && !EdmFunctionMetadata.IsPrimitiveOfKind(A_0, PrimitiveTypeKind.Binary))
			{
				A_1 = 0;
				return false;
			}
			return EdmFunctionMetadata.TryGetFacetValue(A_0, FacetNames.b, out A_1);
		}
		internal static bool TryGetFixedLength(TypeUsage A_0, out bool A_1)
		{
			if (!EdmFunctionMetadata.IsPrimitiveOfKind(A_0, PrimitiveTypeKind.String) && !EdmFunctionMetadata.IsPrimitiveOfKind(A_0, PrimitiveTypeKind.Binary))
			{
				A_1 = false;
				return false;
			}
			return EdmFunctionMetadata.TryGetFacetValue(A_0, FacetNames.a, out A_1);
		}
		internal static bool TryGetUnicode(TypeUsage A_0, out bool A_1)
		{
			if (!EdmFunctionMetadata.IsPrimitiveOfKind(A_0, PrimitiveTypeKind.String))
			{
				A_1 = false;
				return false;
			}
			return EdmFunctionMetadata.TryGetFacetValue(A_0, FacetNames.f, out A_1);
		}
		internal static bool TryGetPrecision(TypeUsage A_0, out byte A_1)
		{
			// Precision is read for decimal, date-time, date-time-offset and time types only,
			// while scale below is read for decimal alone.
			if (!EdmFunctionMetadata.IsPrimitiveOfKind(A_0, PrimitiveTypeKind.Decimal) && !EdmFunctionMetadata.IsPrimitiveOfKind(A_0, PrimitiveTypeKind.DateTime) && !EdmFunctionMetadata.IsPrimitiveOfKind(A_0, PrimitiveTypeKind.DateTimeOffset) && !EdmFunctionMetadata.IsPrimitiveOfKind(A_0, PrimitiveTypeKind.Time))
			{
				A_1 = 0;
				return false;
			}
			return EdmFunctionMetadata.TryGetFacetValue(A_0, FacetNames.d, out A_1);
		}
		internal static bool TryGetScale(TypeUsage A_0, out byte A_1)
		{
			if (!EdmFunctionMetadata.IsPrimitiveOfKind(A_0, PrimitiveTypeKind.Decimal))
			{
				A_1 = 0;
				return false;
			}
			return EdmFunctionMetadata.TryGetFacetValue(A_0, FacetNames.e, out A_1);
		}
		private static bool TryGetFacetValue(TypeUsage A_0, string A_1, out bool A_2)
		{
			A_2 = false;
			Facet g;
			// A present facet whose value is null still returns true, with false as the value,
			// unlike the numeric overloads.
			if (A_0.Facets.TryGetValue(A_1, false, out g))
			{
				if (g.Value != null)
				{
					A_2 = (bool)g.Value;
				}
				return true;
			}
			return false;
		}
		private static bool TryGetFacetValue(TypeUsage A_0, string A_1, out byte A_2)
		{
			A_2 = 0;
			Facet g;
			// Null or unbounded values return false with 0, so a caller cannot tell an unbounded
			// facet from a missing one.
			if (A_0.Facets.TryGetValue(A_1, false, out g) && g.Value != null && !g.IsUnbounded)
			{
				A_2 = (byte)g.Value;
				return true;
			}
			return false;
		}
		private static bool TryGetFacetValue(TypeUsage A_0, string A_1, out int A_2)
		{
			A_2 = 0;
			Facet g;
			if (A_0.Facets.TryGetValue(A_1, false, out g) && g.Value != null && !g.IsUnbounded)
			{
				A_2 = (int)g.Value;
				return true;
			}
			return false;
		}
	}
}
