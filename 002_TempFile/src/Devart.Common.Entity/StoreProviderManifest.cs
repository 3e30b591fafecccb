/*
 * Provides the entity-framework provider manifest for this data source. StoreProviderManifest maps
 * store type names to EDM types and back. DbProviderManifestBase serves schema and mapping XML
 * from embedded resources. The store schema definition is loaded into an XmlDocument, stamped with
 * the manifest token, provider and namespace, saved to a rewound MemoryStream and returned as a
 * fresh XmlReader. The token comes from the ProviderVersion held by the base, which computes it on
 * first use and then caches it. TokenProviderVersion returns the string it was built with, and
 * derived classes supply the namespace that prefixes every resource name.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Data.Metadata.Edm;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace Devart.Common.Entity
{
  /// <summary>
  /// Both type-name dictionaries come from the manifest XML passed to the base. GetEdmType and
  /// GetStoreTypeUsage look up lowercase keys such as "string" and "decimal" in them, so the
  /// manifest must declare its types under exactly those names.
  /// </summary>
  internal abstract class StoreProviderManifest : DbProviderManifestBase
  {
    /// <summary>
    /// Wraps the token in a TokenProviderVersion, so GetManifestToken later returns this exact
    /// string whatever the unversioned-token workaround setting is.
    /// </summary>
    public StoreProviderManifest(string manifestToken, XmlReader manifestReader)
      : base(new TokenProviderVersion(manifestToken), manifestReader)
    {
    }

    public override TypeUsage GetEdmType(TypeUsage storeType)
    {
      // The store name is lowercased first, so "String" and "STRING" both match the lowercase
      // cases below. A null storeType throws ArgumentNullException before any lookup.
      string typeName = storeType != null ? storeType.EdmType.Name.ToLowerInvariant() : throw new ArgumentNullException("storeType");
      // A name absent from the manifest fails here with NotSupportedException rather than with a
      // KeyNotFoundException from the indexer on the next line.
      if (!this.StoreTypeNameToEdmPrimitiveType.ContainsKey(typeName))
        throw new NotSupportedException(string.Format("The underlying provider does not support the type '{0}'.", (object) typeName));
      PrimitiveType primitiveType = this.StoreTypeNameToEdmPrimitiveType[typeName];
      int length = 0;
      bool isUnicode = true;
      bool isFixedLength = false;
      switch (typeName)
      {
        case "boolean":
        case "byte":
        case "double":
        case "guid":
        case "int":
        case "long":
        case "sbyte":
        case "short":
        case "single":
          // These fixed-size types take default facets, and nothing from storeType is carried
          // over.
          return TypeUsage.CreateDefaultTypeUsage((EdmType) primitiveType);
        case "string":
          // A length of 0 is handled like a missing length and gives an unbounded, Unicode,
          // variable-length string. A length of 40 gives a usage with MaxLength 40.
          bool noStringLength = !EdmFunctionMetadata.TryGetLength(storeType, out length);
          isUnicode = true;
          isFixedLength = false;
          return noStringLength || length == 0 ? TypeUsage.CreateStringTypeUsage(primitiveType, isUnicode, isFixedLength) : TypeUsage.CreateStringTypeUsage(primitiveType, isUnicode, isFixedLength, length);
        case "time":
          // Precision is passed as null, so any precision on the store type is not carried into
          // the time usage.
          return TypeUsage.CreateTimeTypeUsage(primitiveType, new byte?());
        case "date":
        // "date" has no separate EDM target here and becomes a DateTime usage with unspecified
        // precision.
        case "datetime":
          return TypeUsage.CreateDateTimeTypeUsage(primitiveType, new byte?());
        case "datetimeoffset":
          return TypeUsage.CreateDateTimeOffsetTypeUsage(primitiveType, new byte?());
        case "decimal":
          byte precision;
          // Precision and scale are read from the facets of storeType and passed straight to the
          // decimal usage.
          EdmFunctionMetadata.TryGetPrecision(storeType, out precision);
          byte scale;
          EdmFunctionMetadata.TryGetScale(storeType, out scale);
          return TypeUsage.CreateDecimalTypeUsage(primitiveType, precision, scale);
        case "binary":
          // This follows the same rule as string: a missing or zero length gives an unbounded,
          // variable-length binary usage.
          bool noBinaryLength = !EdmFunctionMetadata.TryGetLength(storeType, out length);
          isFixedLength = false;
          return noBinaryLength || length == 0 ? TypeUsage.CreateBinaryTypeUsage(primitiveType, isFixedLength) : TypeUsage.CreateBinaryTypeUsage(primitiveType, isFixedLength, length);
        default:
          throw new NotSupportedException(string.Format("The underlying provider does not support the type '{0}'.", (object) typeName));
      }
    }

    /// <summary>
    /// Each EDM primitive kind maps to exactly one store type, for example Int16 to "short", Single
    /// to "single" and String to "string".
    /// </summary>
    internal override TypeUsage GetStoreTypeUsage(TypeUsage edmTypeUsage, PrimitiveTypeKind primitiveTypeKind, string storeTypeName)
    {
      switch (primitiveTypeKind)
      {
        case PrimitiveTypeKind.Binary:
          int binaryLength;
          // Binary keeps the EDM length facet when there is one and is otherwise unbounded. It is
          // always variable-length.
          return !EdmFunctionMetadata.TryGetLength(edmTypeUsage, out binaryLength) ? TypeUsage.CreateBinaryTypeUsage(this.StoreTypeNameToStorePrimitiveType["binary"], false) : TypeUsage.CreateBinaryTypeUsage(this.StoreTypeNameToStorePrimitiveType["binary"], false, binaryLength);
        case PrimitiveTypeKind.Boolean:
          return TypeUsage.CreateDefaultTypeUsage((EdmType) this.StoreTypeNameToStorePrimitiveType["boolean"]);
        case PrimitiveTypeKind.Byte:
          return TypeUsage.CreateDefaultTypeUsage((EdmType) this.StoreTypeNameToStorePrimitiveType["byte"]);
        case PrimitiveTypeKind.DateTime:
          // DateTime, DateTimeOffset and Time use default facets, so any precision on the EDM
          // usage is dropped.
          return TypeUsage.CreateDefaultTypeUsage((EdmType) this.StoreTypeNameToStorePrimitiveType["datetime"]);
        case PrimitiveTypeKind.DateTimeOffset:
          return TypeUsage.CreateDefaultTypeUsage((EdmType) this.StoreTypeNameToStorePrimitiveType["datetimeoffset"]);
        case PrimitiveTypeKind.Time:
          return TypeUsage.CreateDefaultTypeUsage((EdmType) this.StoreTypeNameToStorePrimitiveType["time"]);
        case PrimitiveTypeKind.Decimal:
          byte precision;
          // Missing facets default to precision 18 and scale 0, so an EDM decimal with no facets
          // becomes a store decimal(18,0).
          if (!EdmFunctionMetadata.TryGetPrecision(edmTypeUsage, out precision))
            precision = (byte) 18;
          byte scale;
          if (!EdmFunctionMetadata.TryGetScale(edmTypeUsage, out scale))
            scale = (byte) 0;
          return TypeUsage.CreateDecimalTypeUsage(this.StoreTypeNameToStorePrimitiveType["decimal"], precision, scale);
        case PrimitiveTypeKind.Double:
          return TypeUsage.CreateDefaultTypeUsage((EdmType) this.StoreTypeNameToStorePrimitiveType["double"]);
        case PrimitiveTypeKind.Single:
          return TypeUsage.CreateDefaultTypeUsage((EdmType) this.StoreTypeNameToStorePrimitiveType["single"]);
        case PrimitiveTypeKind.Guid:
          return TypeUsage.CreateDefaultTypeUsage((EdmType) this.StoreTypeNameToStorePrimitiveType["guid"]);
        case PrimitiveTypeKind.Int16:
          return TypeUsage.CreateDefaultTypeUsage((EdmType) this.StoreTypeNameToStorePrimitiveType["short"]);
        case PrimitiveTypeKind.Int32:
          return TypeUsage.CreateDefaultTypeUsage((EdmType) this.StoreTypeNameToStorePrimitiveType["int"]);
        case PrimitiveTypeKind.Int64:
          return TypeUsage.CreateDefaultTypeUsage((EdmType) this.StoreTypeNameToStorePrimitiveType["long"]);
        case PrimitiveTypeKind.SByte:
          return TypeUsage.CreateDefaultTypeUsage((EdmType) this.StoreTypeNameToStorePrimitiveType["sbyte"]);
        case PrimitiveTypeKind.String:
          // Unlike GetEdmType, a length of 0 here is kept as MaxLength 0 rather than treated as
          // unbounded. Strings are always Unicode and variable-length.
          int? maxLength = new int?();
          int stringLength;
          if (EdmFunctionMetadata.TryGetLength(edmTypeUsage, out stringLength))
            maxLength = new int?(stringLength);
          return this.CreateStringType("string", true, false, maxLength, 0);
        default:
          // Any kind not listed above throws NotSupportedException, naming both the EDM usage and
          // the kind.
          throw DbProviderManifestBase.CreateNoStoreTypeException(edmTypeUsage, primitiveTypeKind);
      }
    }

    /// <summary>
    /// A backslash replaces the base class's slash in both EscapeLikeArgument and
    /// SupportsEscapingLikeArgument, because both call this virtual.
    /// </summary>
    protected override char EscapeCharacter() => '\\';

    /// <summary>
    /// Loads the embedded resource
    /// &lt;providerNamespace&gt;.Entity.ProviderManifest.ProviderManifest.xml and rewrites the
    /// Namespace attribute on its root to providerNamespace. The new modifier hides the base static
    /// method of the same name, which returns an exception instead.
    /// </summary>
    protected static new XmlReader CreateUnsupportedTypeException(string providerNamespace)
    {
      XmlReader xmlReader = DbProviderManifestBase.CreateResourceReader(providerNamespace + ".Entity.ProviderManifest.ProviderManifest.xml");
      return new StoreProviderManifest.NamespaceManifestRewriter(providerNamespace).Rewrite(xmlReader);
    }

    protected override void SetProviderManifestToken(XmlDocument document)
    {
      // The base runs first and stamps ProviderManifestToken on the root Schema element; the lines
      // after it then set Provider and Namespace on that same element.
      base.SetProviderManifestToken(document);
      XmlElement xmlElement = document["Schema"];
      xmlElement.Attributes["Provider"].Value = this.NamespaceName;
      // For a NamespaceName of "X", Provider becomes "X" and Namespace becomes "X provider".
      xmlElement.Attributes["Namespace"].Value = this.NamespaceName + " provider";
    }

    /// <summary>
    /// Matching is case-sensitive on lowercase names and covers the same sixteen names GetEdmType
    /// accepts. Any other name throws InvalidOperationException instead of falling back to the
    /// base's 0.
    /// </summary>
    internal override int GetStoreTypeId(string storeTypeName)
    {
      int num;
      switch (storeTypeName)
      {
        case "binary":
          num = 1;
          break;
        case "boolean":
          num = 3;
          break;
        case "byte":
          num = 2;
          break;
        case "date":
          num = 5;
          break;
        case "datetime":
          num = 6;
          break;
        case "datetimeoffset":
          num = 27;
          break;
        case "decimal":
          num = 7;
          break;
        case "double":
          num = 8;
          break;
        case "guid":
          num = 9;
          break;
        case "int":
          num = 11;
          break;
        case "long":
          num = 12;
          break;
        case "sbyte":
          num = 14;
          break;
        case "short":
          num = 10;
          break;
        case "single":
          num = 15;
          break;
        case "string":
          num = 16;
          break;
        case "time":
          num = 17;
          break;
        default:
          throw new InvalidOperationException(string.Format("Unexpected store type '{0}'.", (object) storeTypeName));
      }
      return num;
    }

    /// <summary>
    /// Used by ManifestRewriterBase.Rewrite to set the Namespace attribute of the root
    /// ProviderManifest element to the given namespace.
    /// </summary>
    protected class NamespaceManifestRewriter : DbProviderManifestBase.ManifestRewriterBase
    {
      private string namespaceName;

      public NamespaceManifestRewriter(string namespaceName) => this.namespaceName = namespaceName;

      protected override void SetNamespaceAttribute(XmlAttribute attribute) => attribute.Value = this.namespaceName;

      /// <summary>
      /// This is only the initial MemoryStream capacity; the stream grows if the rewritten manifest
      /// is larger.
      /// </summary>
      protected override int GetBufferSize() => 2500;
    }
  }
  /// <summary>
  /// Holds the ProviderVersion that supplies the manifest token and routes schema requests to
  /// embedded resources named from NamespaceName and GetManifestName. GetStoreType and
  /// GetStoreTypeString both go through the abstract GetStoreTypeUsage.
  /// </summary>
  internal abstract class DbProviderManifestBase : DbXmlEnabledProviderManifest
  {
    private const string StoreSchemaDefinitionVersion3Name = "StoreSchemaDefinitionVersion3";
    private const string StoreSchemaMappingVersion3Name = "StoreSchemaMappingVersion3";
    private const string ConceptualSchemaDefinitionVersion3Name = "ConceptualSchemaDefinitionVersion3";
    private ProviderVersion storage;

    internal abstract TypeUsage GetStoreTypeUsage(
      TypeUsage edmTypeUsage,
      PrimitiveTypeKind primitiveTypeKind,
      string storeTypeName);

    public DbProviderManifestBase(ProviderVersion storage, XmlReader manifestReader)
      : base(manifestReader)
    {
      Guard.NotNull((object) storage, "storage");
      this.SetStorage(storage);
    }

    /// <summary>
    /// Resources are looked up in the assembly that defines DbProviderManifestBase, whatever the
    /// derived type is. A missing name yields a null stream, which XmlReader.Create rejects with
    /// ArgumentNullException.
    /// </summary>
    protected static XmlReader CreateResourceReader(string resourceName) => XmlReader.Create(typeof (DbProviderManifestBase).Assembly.GetManifestResourceStream(resourceName));

    /// <summary>
    /// Version 3 names load the *Version3 resources and the plain DbProviderManifest names load
    /// version 1. Conceptual schema requests return null in both versions, and any other string
    /// throws ArgumentException. Only the store schema definition has the manifest token stamped
    /// in; mappings are returned as stored.
    /// </summary>
    protected override XmlReader GetDbInformation(string informationType) => informationType == StoreSchemaDefinitionVersion3Name ? this.LoadStoreSchemaDefinition(3) : (informationType == StoreSchemaMappingVersion3Name ? this.GetStoreSchemaMappingReader(3) : (informationType == ConceptualSchemaDefinitionVersion3Name ? (XmlReader) null : (!(informationType == DbProviderManifest.StoreSchemaDefinition) ? (!(informationType == DbProviderManifest.StoreSchemaMapping) ? (!(informationType == DbProviderManifest.ConceptualSchemaDefinition) ? throw new ArgumentException(string.Format("Unexpected InformationType '{0}'.", (object) informationType)) : (XmlReader) null) : this.GetStoreSchemaMappingReader(1)) : this.LoadStoreSchemaDefinition(1))));

    private XmlReader LoadStoreSchemaDefinition(int version) => this.ApplyManifestToken(this.GetStoreSchemaDefinitionReader(version));

    protected virtual XmlReader GetStoreSchemaDefinitionReader(int version)
    {
      switch (version)
      {
        case 1:
          // For NamespaceName "A.B" and the default manifest name, this resolves to
          // "A.B.Entity.ProviderManifest.StoreSchemaDefinition.ssdl".
          return DbProviderManifestBase.CreateResourceReader(this.NamespaceName + ".Entity." + this.GetManifestName() + ".StoreSchemaDefinition.ssdl");
        case 3:
          return DbProviderManifestBase.CreateResourceReader(this.NamespaceName + ".Entity." + this.GetManifestName() + ".StoreSchemaDefinitionVersion3.ssdl");
        default:
          // GetDbInformation passes only 1 or 3, so this branch is reached only through a direct
          // call from a subclass.
          throw new InvalidOperationException(string.Format("Unexpected version '{0}' of StoreSchemaDefinition.", (object) version));
      }
    }

    private XmlReader ApplyManifestToken(XmlReader reader)
    {
      // The whole SSDL is loaded into a DOM so the token attribute can be rewritten before a
      // reader is handed out.
      XmlDocument doc = new XmlDocument();
      doc.Load(reader);
      this.SetProviderManifestToken(doc);
      System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(65536);
      doc.Save((Stream) memoryStream);
      // The stream must be rewound, or the new reader would start at the end of the saved data and
      // see no content. 65536 is only the initial capacity.
      memoryStream.Seek(0L, SeekOrigin.Begin);
      return XmlReader.Create((Stream) memoryStream);
    }

    /// <summary>
    /// Overwrites ProviderManifestToken on the root Schema element with the cached token from the
    /// storage ProviderVersion.
    /// </summary>
    protected virtual void SetProviderManifestToken(XmlDocument document) => document["Schema"].Attributes["ProviderManifestToken"].Value = this.GetManifestToken();

    protected virtual XmlReader GetStoreSchemaMappingReader(int version)
    {
      switch (version)
      {
        case 1:
          return DbProviderManifestBase.CreateResourceReader(this.NamespaceName + ".Entity." + this.GetManifestName() + ".StoreSchemaMapping.msl");
        case 3:
          return DbProviderManifestBase.CreateResourceReader(this.NamespaceName + ".Entity." + this.GetManifestName() + ".StoreSchemaMappingVersion3.msl");
        default:
          throw new InvalidOperationException(string.Format("Unexpected version '{0}' of StoreSchemaMapping.", (object) version));
      }
    }

    /// <summary>
    /// This is the middle segment of every resource name; overriding it switches the whole set of
    /// embedded schema files.
    /// </summary>
    protected virtual string GetManifestName() => "ProviderManifest";

    public override ReadOnlyCollection<PrimitiveType> GetStoreTypes() => base.GetStoreTypes();

    public override ReadOnlyCollection<FacetDescription> GetFacetDescriptions(
      EdmType edmType)
    {
      return base.GetFacetDescriptions(edmType);
    }

    public override ReadOnlyCollection<EdmFunction> GetStoreFunctions() => base.GetStoreFunctions();

    /// <summary>
    /// No explicit store name is passed, so the result depends only on the EDM usage and its
    /// primitive kind.
    /// </summary>
    public override TypeUsage GetStoreType(TypeUsage edmTypeUsage) => this.GetStoreTypeUsage(edmTypeUsage, DbProviderManifestBase.GetPrimitiveTypeKind(edmTypeUsage), (string) null);

    internal string GetStoreTypeString(
      TypeUsage edmTypeUsage,
      bool isFullName,
      string storeTypeName)
    {
      // The EDM usage is first mapped to a store usage and then rendered. An EDM string with a
      // non-constant MaxLength of 50 becomes "string(50)".
      return this.GetStoreTypeName(this.GetStoreTypeUsage(edmTypeUsage, DbProviderManifestBase.GetPrimitiveTypeKind(edmTypeUsage), storeTypeName), isFullName, storeTypeName);
    }

    private static PrimitiveTypeKind GetPrimitiveTypeKind(TypeUsage edmTypeUsage)
    {
      Guard.NotNull((object) edmTypeUsage, "edmTypeUsage");
      // Non-primitive EDM types are rejected with NotSupportedException, whose message is built
      // from the usage's ToString.
      return edmTypeUsage.EdmType is PrimitiveType primitiveType ? primitiveType.PrimitiveTypeKind : throw DbProviderManifestBase.CreateUnsupportedTypeException(edmTypeUsage.ToString());
    }

    protected static NotSupportedException CreateNoStoreTypeException(
      TypeUsage edmTypeUsage,
      PrimitiveTypeKind primitiveTypeKind)
    {
      return new NotSupportedException(string.Format("There is no store type corresponding to the EDM type '{0}' of primitive type '{1}'.", (object) edmTypeUsage, (object) primitiveTypeKind));
    }

    public override string EscapeLikeArgument(string text)
    {
      // When escaping is disabled, the text is returned untouched.
      if (ProviderSettings.GetQueryOptions().IsLikeEscapingDisabled())
        return text;
      char escapeCharacter = this.EscapeCharacter();
      // Text with no %, _ or escape character is returned as the same instance, with nothing
      // allocated.
      if (!text.Contains("%") && !text.Contains("_") && !text.Contains(escapeCharacter.ToString()))
        return text;
      // The capacity covers the worst case, where every character is escaped. With a backslash
      // escape, a%b_c becomes a\%b\_c and a\b becomes a\\b.
      StringBuilder stringBuilder = new StringBuilder(text.Length * 2);
      foreach (char ch in text)
      {
        if (ch == '%' || ch == '_' || ch == escapeCharacter)
          stringBuilder.Append(escapeCharacter);
        stringBuilder.Append(ch);
      }
      return stringBuilder.ToString();
    }

    public override bool SupportsEscapingLikeArgument(out char escapeCharacter)
    {
      // Support is always reported, and the character comes from the virtual EscapeCharacter, so
      // it matches what EscapeLikeArgument inserts.
      escapeCharacter = this.EscapeCharacter();
      return true;
    }

    /// <summary>
    /// The default is a slash; StoreProviderManifest overrides it with a backslash.
    /// </summary>
    protected virtual char EscapeCharacter() => '/';

    protected virtual string GetStoreTypeName(TypeUsage storeTypeUsage, bool isFullName, string storeTypeName)
    {
      string name = string.Empty;
      // A null usage or a null type yields an empty string, and a non-primitive type returns its
      // bare EDM name.
      if (storeTypeUsage == null || storeTypeUsage.EdmType == null)
        return name;
      name = storeTypeUsage.EdmType.Name;
      if (!(storeTypeUsage.EdmType is PrimitiveType edmType))
        return name;
      PrimitiveTypeKind primitiveTypeKind = edmType.PrimitiveTypeKind;
      // A caller-supplied name replaces the EDM name, but the facets are still read from
      // storeTypeUsage.
      if (!string.IsNullOrEmpty(storeTypeName))
        name = storeTypeName;
      switch (primitiveTypeKind)
      {
        case PrimitiveTypeKind.Binary:
        case PrimitiveTypeKind.String:
          Facet maxLengthFacet = (Facet) null;
          // A length fixed by the manifest (a constant facet) is not printed. An unbounded facet
          // prints the description's MaxValue, or else its DefaultValue; if neither exists, the
          // bare name is returned.
          if (storeTypeUsage.Facets.TryGetValue(FacetNames.MaxLength, false, out maxLengthFacet) && maxLengthFacet != null && !maxLengthFacet.Description.IsConstant)
          {
            string str;
            if (!maxLengthFacet.IsUnbounded)
              str = maxLengthFacet.Value.ToString();
            else if (maxLengthFacet.Description.MaxValue.HasValue)
              str = maxLengthFacet.Description.MaxValue.Value.ToString((IFormatProvider) CultureInfo.InvariantCulture);
            else if (maxLengthFacet.Description.DefaultValue != null)
              str = maxLengthFacet.Description.DefaultValue.ToString();
            else
              return name;
            return name + "(" + str + ")";
          }
          break;
        case PrimitiveTypeKind.Decimal:
          Facet precisionFacet = (Facet) null;
          Facet scaleFacet = (Facet) null;
          // Both facets must exist and precision must not be constant. Precision 18 with scale 2
          // then renders as decimal(18,2).
          if (storeTypeUsage.Facets.TryGetValue(FacetNames.Precision, false, out precisionFacet) && storeTypeUsage.Facets.TryGetValue(FacetNames.Scale, false, out scaleFacet) && scaleFacet != null && precisionFacet != null && !precisionFacet.Description.IsConstant)
          {
            StringBuilder stringBuilder = new StringBuilder(name.Length + 8);
            stringBuilder.Append(name);
            stringBuilder.Append('(');
            stringBuilder.Append(precisionFacet.Value.ToString());
            stringBuilder.Append(',');
            stringBuilder.Append(scaleFacet.Value.ToString());
            stringBuilder.Append(')');
            return stringBuilder.ToString();
          }
          break;
      }
      return name;
    }

    protected TypeUsage CreateStringType(
      string typeName,
      bool isUnicode,
      bool isFixedLength,
      int? maxLength,
      int reserved)
    {
      // With no maxLength the usage is unbounded. typeName must be a key of
      // StoreTypeNameToStorePrimitiveType, or the indexer throws.
      return maxLength.HasValue ? TypeUsage.CreateStringTypeUsage(this.StoreTypeNameToStorePrimitiveType[typeName], isUnicode, isFixedLength, maxLength.Value) : TypeUsage.CreateStringTypeUsage(this.StoreTypeNameToStorePrimitiveType[typeName], isUnicode, isFixedLength);
    }

    protected TypeUsage CreateDateTimeType(string typeName, byte? precision, int reserved) => TypeUsage.CreateDateTimeTypeUsage(this.StoreTypeNameToStorePrimitiveType[typeName], precision);

    protected TypeUsage CreateDateTimeOffsetType(string typeName, byte? precision, int reserved) => TypeUsage.CreateDateTimeOffsetTypeUsage(this.StoreTypeNameToStorePrimitiveType[typeName], precision);

    protected TypeUsage CreateBinaryType(
      string typeName,
      bool isFixedLength,
      int? maxLength,
      int reserved)
    {
      return maxLength.HasValue ? TypeUsage.CreateBinaryTypeUsage(this.StoreTypeNameToStorePrimitiveType[typeName], isFixedLength, maxLength.Value) : TypeUsage.CreateBinaryTypeUsage(this.StoreTypeNameToStorePrimitiveType[typeName], isFixedLength);
    }

    protected TypeUsage CreateDecimalType(
      string typeName,
      byte? precision,
      byte? scale,
      int reserved)
    {
      // Precision without scale uses scale 0, so (10, null) becomes (10,0). With no precision, the
      // default decimal usage is returned and any scale is ignored, so (null, 4) also gives the
      // default.
      return precision.HasValue ? (scale.HasValue ? TypeUsage.CreateDecimalTypeUsage(this.StoreTypeNameToStorePrimitiveType[typeName], precision.Value, scale.Value) : TypeUsage.CreateDecimalTypeUsage(this.StoreTypeNameToStorePrimitiveType[typeName], precision.Value, (byte) 0)) : TypeUsage.CreateDecimalTypeUsage(this.StoreTypeNameToStorePrimitiveType[typeName]);
    }

    /// <summary>
    /// The base returns 0 for every name; StoreProviderManifest overrides this with an id per name.
    /// </summary>
    internal virtual int GetStoreTypeId(string storeTypeName) => 0;

    internal virtual int GetStoreTypeIdAndKind(
      string storeTypeName,
      out PrimitiveTypeKind primitiveTypeKind)
    {
      // The kind is never resolved here and is always left as default(PrimitiveTypeKind); only the
      // id is computed.
      primitiveTypeKind = default (PrimitiveTypeKind);
      return this.GetStoreTypeId(storeTypeName);
    }

    protected static NotSupportedException CreateUnsupportedTypeException(string typeName) => new NotSupportedException(string.Format("The underlying provider does not support the type '{0}'.", (object) typeName));

    internal ProviderVersion GetStorage() => this.storage;

    private void SetStorage(ProviderVersion value) => this.storage = value;

    /// <summary>
    /// The token is computed on first use and then reused for the life of the ProviderVersion.
    /// </summary>
    internal string GetManifestToken() => this.GetStorage().GetCachedToken();

    protected abstract class ManifestRewriterBase
    {
      /// <summary>
      /// Loads the manifest into a DOM and lets the subclass change the Namespace attribute of the
      /// root ProviderManifest element. It then saves and rewinds, so the returned reader starts at
      /// the beginning of the document. A null reader throws ArgumentNullException.
      /// </summary>
      public XmlReader Rewrite(XmlReader reader)
      {
        XmlDocument xmlDocument = reader != null ? new XmlDocument() : throw new ArgumentNullException("reader");
        xmlDocument.Load(reader);
        XmlAttribute namespaceAttribute = xmlDocument["ProviderManifest"].Attributes["Namespace"];
        this.SetNamespaceAttribute(namespaceAttribute);
        System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(this.GetBufferSize());
        xmlDocument.Save((Stream) memoryStream);
        memoryStream.Seek(0L, SeekOrigin.Begin);
        return XmlReader.Create((Stream) memoryStream);
      }

      protected abstract void SetNamespaceAttribute(XmlAttribute attribute);

      /// <summary>
      /// This is only the initial stream capacity, which subclasses can lower for small manifests.
      /// </summary>
      protected virtual int GetBufferSize() => 160000;
    }
  }
  /// <summary>
  /// Carries a fixed token with version 0.0. Both token getters return the same string, so the
  /// unversioned-token workaround makes no difference, every version passes validation, and
  /// GetSupportedVersionText gives "0.0".
  /// </summary>
  internal class TokenProviderVersion : ProviderVersion
  {
    private string token;

    public TokenProviderVersion(string token)
      : base(new Version(0, 0))
    {
      Guard.NotNullOrEmpty(token, "token");
      this.token = token;
    }

    protected override string GetToken() => this.token;

    protected override string GetTokenForVersion(Version version) => this.token;

    protected override void ValidateVersion(Version version)
    {
    }
  }
  /// <summary>
  /// Derived classes define how a version is validated and which token text it yields. The token is
  /// computed lazily and kept in the token field.
  /// </summary>
  internal abstract class ProviderVersion
  {
    private string token;
    private Version version;
    /// <summary>
    /// A major version at or above this value makes GetSupportedVersionText return an empty string.
    /// </summary>
    internal const int MaxMajorVersion = 999;

    protected abstract void ValidateVersion(Version version);

    protected abstract string GetTokenForVersion(Version version);

    protected abstract string GetToken();

    protected ProviderVersion(Version version)
    {
      Guard.NotNull((object) version, "version");
      this.SetVersion(version);
    }

    private string ComputeToken(Version version)
    {
      this.ValidateVersion(version);
      // Validation happens on the first GetCachedToken call, not at construction. The workaround
      // setting chooses between the generic token and the version-specific one.
      return ProviderSettings.GetWorkarounds().UseUnversionedManifestToken() ? this.GetToken() : this.GetTokenForVersion(version);
    }

    public Version GetVersion() => this.version;

    private void SetVersion(Version value) => this.version = value;

    /// <summary>
    /// The workaround setting is read only once, so later changes do not alter a token that is
    /// already cached.
    /// </summary>
    public string GetCachedToken() => this.token == null ? (this.token = this.ComputeToken(this.GetVersion())) : this.token;

    /// <summary>
    /// Version 5.1 gives "5.1", while 999.0 or higher gives an empty string.
    /// </summary>
    public string GetSupportedVersionText() => this.GetVersion().Major >= MaxMajorVersion ? string.Empty : this.GetVersion().ToString();

    /// <summary>
    /// With "5.1" the message reads "ADO.NET Entity Framework is supported for 5.1.".
    /// </summary>
    protected static NotSupportedException CreateUnsupportedException(string versionText) => new NotSupportedException("ADO.NET Entity Framework is supported for " + versionText + ".");
  }
}
