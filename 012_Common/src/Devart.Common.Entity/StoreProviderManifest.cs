/*
 * Maps between store types and EDM types for a provider whose store type names mirror the EDM
 * primitives. GetEdmType goes from a store TypeUsage to an EDM TypeUsage, GetStoreTypeUsage goes
 * back from an EDM primitive kind, and GetStoreTypeCode turns a store type name into a DbType
 * number. Facets such as length, precision and scale are read through EdmFacetReader. Fixed
 * defaults stand in where a facet is missing, and names outside the known set throw. GetXmlReader
 * loads the embedded manifest XML and rewrites its namespace to the given assembly name.
 */
using System;
using System.Data;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core;
using System.Globalization;
using System.Xml;

namespace Devart.Common.Entity
{
    internal abstract class StoreProviderManifest : CloudProviderManifest
    {
        /// <summary>
        /// The token goes into a TokenProviderManifest, which throws when the token is null or
        /// empty. The manifest version is therefore fixed at 0.0.
        /// </summary>
        public StoreProviderManifest(string manifestToken, XmlReader manifestReader)
            : base(new TokenProviderManifest(manifestToken), manifestReader)
        {
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            if (null == storeType)
            {
                throw new ArgumentNullException("storeType");
            }
            // The name is lowercased with the invariant culture, so "String" and "STRING" both
            // match the "string" key and the switch case below.
            string storeTypeName = storeType.EdmType.Name.ToLowerInvariant();
            if (!StoreTypeNameToEdmPrimitiveType.ContainsKey(storeTypeName))
            {
                throw new NotSupportedException(String.Format(CultureInfo.InvariantCulture, "The underlying provider does not support the type '{0}'.", storeTypeName));
            }

            PrimitiveType edmPrimitiveType = StoreTypeNameToEdmPrimitiveType[storeTypeName];
            int length = 0;
            bool fixedLength = true;
            bool unicode = false;
            // The switch decides which facets carry over. Fixed-size types keep none, while
            // string, binary and decimal copy length, precision and scale from the store type.
            switch (storeTypeName)
            {
                case "int":
                case "long":
                case "short":
                case "byte":
                case "sbyte":
                case "double":
                case "single":
                case "boolean":
                case "guid":
                    return TypeUsage.CreateDefaultTypeUsage(edmPrimitiveType);
                case "string":
                    // The result ignores the store type's FixedLength and Unicode facets: it is
                    // always fixed-length and non-Unicode.
                    bool isUnbounded = !EdmFacetReader.TryGetMaxLength(storeType, out length);
                    fixedLength = true;
                    unicode = false;
                    // A length of 0 is treated like an unbounded one. For example, MaxLength 50
                    // yields a string usage with length 50, while MaxLength 0 or an unbounded
                    // facet yields no length facet.
                    if (isUnbounded || length == 0)
                        return TypeUsage.CreateStringTypeUsage(edmPrimitiveType, fixedLength, unicode);
                    return TypeUsage.CreateStringTypeUsage(edmPrimitiveType, fixedLength, unicode, length);
                case "time":
                    // A null precision is passed, so any precision on the store time type is not
                    // carried over. The same holds for date, datetime and datetimeoffset below.
                    return TypeUsage.CreateTimeTypeUsage(edmPrimitiveType, null);
                case "date":
                case "datetime":
                    return TypeUsage.CreateDateTimeTypeUsage(edmPrimitiveType, null);
                case "datetimeoffset":
                    return TypeUsage.CreateDateTimeOffsetTypeUsage(edmPrimitiveType, null);
                case "decimal":
                    byte precision;
                    byte scale;
                    // The return values are not checked. When a facet is missing or unbounded, the
                    // reader leaves 0 in the out parameter, and that 0 is what gets passed on.
                    EdmFacetReader.TryGetPrecision(storeType, out precision);
                    EdmFacetReader.TryGetScale(storeType, out scale);
                    return TypeUsage.CreateDecimalTypeUsage(edmPrimitiveType, precision, scale);
                case "binary":
                    isUnbounded = !EdmFacetReader.TryGetMaxLength(storeType, out length);
                    // Binary is always variable-length here and follows the same rule as string,
                    // where 0 or unbounded means no length.
                    fixedLength = false;
                    if (isUnbounded || length == 0)
                        return TypeUsage.CreateBinaryTypeUsage(edmPrimitiveType, fixedLength);
                    return TypeUsage.CreateBinaryTypeUsage(edmPrimitiveType, fixedLength, length);
                // This is reached by names that are in the mapping dictionary but have no case
                // above.
                default:
                    throw new NotSupportedException(String.Format(CultureInfo.InvariantCulture, "The underlying provider does not support the type '{0}'.", storeTypeName));
            }
        }

        /// <summary>
        /// Picks the store type for an EDM primitive kind. Most kinds map one-to-one and take
        /// default facets, so any precision on DateTime, DateTimeOffset or Time is dropped.
        /// </summary>
        internal override TypeUsage GetStoreTypeUsage(TypeUsage edmType, PrimitiveTypeKind primitiveTypeKind, string typeName)
        {
            switch (primitiveTypeKind)
            {
                case PrimitiveTypeKind.Binary:
                    int maxLength;
                    if (EdmFacetReader.TryGetMaxLength(edmType, out maxLength))
                    {
                        return TypeUsage.CreateBinaryTypeUsage(StoreTypeNameToStorePrimitiveType["binary"], false, maxLength);
                    }
                    return TypeUsage.CreateBinaryTypeUsage(StoreTypeNameToStorePrimitiveType["binary"], false);
                case PrimitiveTypeKind.Boolean:
                    return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["boolean"]);
                case PrimitiveTypeKind.Byte:
                    return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["byte"]);
                case PrimitiveTypeKind.DateTime:
                    return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["datetime"]);
                case PrimitiveTypeKind.DateTimeOffset:
                    return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["datetimeoffset"]);
                case PrimitiveTypeKind.Time:
                    return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["time"]);
                case PrimitiveTypeKind.Decimal:
                    byte precision;
                    // The fallbacks are precision 18 and scale 0, so a decimal with no facets
                    // becomes decimal(18,0). A decimal with only precision 10 becomes
                    // decimal(10,0).
                    if (!EdmFacetReader.TryGetPrecision(edmType, out precision)) precision = 18;
                    byte scale;
                    if (!EdmFacetReader.TryGetScale(edmType, out scale)) scale = 0;
                    return TypeUsage.CreateDecimalTypeUsage(StoreTypeNameToStorePrimitiveType["decimal"], precision, scale);
                case PrimitiveTypeKind.Double:
                    return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["double"]);
                case PrimitiveTypeKind.Single:
                    return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["single"]);
                case PrimitiveTypeKind.Guid:
                    return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["guid"]);
                case PrimitiveTypeKind.Int16:
                    return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["short"]);
                case PrimitiveTypeKind.Int32:
                    return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["int"]);
                case PrimitiveTypeKind.Int64:
                    return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["long"]);
                case PrimitiveTypeKind.SByte:
                    return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["sbyte"]);
                case PrimitiveTypeKind.String:
                    // A null length means unbounded. With MaxLength 100 the call gets length 100,
                    // and with MaxLength 0 it gets 0.
                    int? length = new int?();

                    if (EdmFacetReader.TryGetMaxLength(edmType, out maxLength))
                    {
                        length = new int?(maxLength);
                    }
                    return this.CreateStringType("string", true, false, length, 0);
                default:
                    // Kinds with no case, such as Geography, Geometry or HierarchyId, end up here.
                    throw CloudProviderManifest.CreateUnsupportedStoreTypeException(edmType, primitiveTypeKind);
            }
        }

        protected override char GetEscapeCharacter()
        {
            return '\\';
        }

        /// <summary>
        /// Builds the resource name from the assembly name. For example, "A.B" becomes
        /// "A.B.Entity.ProviderManifest.ProviderManifest.xml". The reader is then passed through
        /// the rewriter so its namespace attribute carries the assembly name.
        /// </summary>
        protected static XmlReader GetXmlReader(string assemblyName)
        {
            XmlReader manifestReader = CloudProviderManifest.CreateManifestReader(assemblyName + ".Entity.ProviderManifest.ProviderManifest.xml");
            NamespaceManifestRewriter rewriter = new NamespaceManifestRewriter(assemblyName);
            return rewriter.RewriteNamespace(manifestReader);
        }

        /// <summary>
        /// Plugs into the base rewriter by replacing the namespace attribute's value with the
        /// assembly name given to the constructor.
        /// </summary>
        protected class NamespaceManifestRewriter : CloudProviderManifest.NamespaceRewriter
        {
            private string assemblyName;

            public NamespaceManifestRewriter(string assemblyName)
            {
                this.assemblyName = assemblyName;
            }

            protected override void SetNamespaceAttribute(XmlAttribute attribute)
            {
                attribute.Value = assemblyName;
            }

            protected override int GetBufferSize()
            {
                return 2500;
            }
        }

        /// <summary>
        /// The base step runs first, and then the root Schema element's Provider and Namespace
        /// attributes are overwritten. With NamespaceName "X", Provider becomes "X" and Namespace
        /// becomes "X provider".
        /// </summary>
        protected override void SetProviderManifestToken(System.Xml.XmlDocument document)
        {
            base.SetProviderManifestToken(document);
            XmlElement schemaElement = document["Schema"];
            schemaElement.Attributes["Provider"].Value = NamespaceName;
            schemaElement.Attributes["Namespace"].Value = String.Format(CultureInfo.InvariantCulture, "{0} provider", NamespaceName);
        }

        /// <summary>
        /// The names are matched exactly and case-sensitively, unlike GetEdmType, which lowercases
        /// first. The result is the numeric value of the DbType member.
        /// </summary>
        internal override int GetStoreTypeCode(string edmTypeName)
        {
            int ret;

            switch (edmTypeName)
            {
                case "string":
                    ret = (int)DbType.String;
                    break;
                case "int":
                    ret = (int)DbType.Int32;
                    break;
                case "long":
                    ret = (int)DbType.Int64;
                    break;
                case "short":
                    ret = (int)DbType.Int16;
                    break;
                case "byte":
                    ret = (int)DbType.Byte;
                    break;
                case "sbyte":
                    ret = (int)DbType.SByte;
                    break;
                case "decimal":
                    ret = (int)DbType.Decimal;
                    break;
                case "double":
                    ret = (int)DbType.Double;
                    break;
                case "single":
                    ret = (int)DbType.Single;
                    break;
                case "time":
                    ret = (int)DbType.Time;
                    break;
                case "date":
                    ret = (int)DbType.Date;
                    break;
                case "datetime":
                    ret = (int)DbType.DateTime;
                    break;
                case "datetimeoffset":
                    ret = (int)DbType.DateTimeOffset;
                    break;
                case "guid":
                    ret = (int)DbType.Guid;
                    break;
                case "boolean":
                    ret = (int)DbType.Boolean;
                    break;
                case "binary":
                    ret = (int)DbType.Binary;
                    break;
                // Any name outside the sixteen listed, including wrongly-cased ones such as "Int",
                // throws here.
                default:
                    throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture, "Unexpected store type '{0}'.", edmTypeName));
            }
            return ret;
        }
    }
}
