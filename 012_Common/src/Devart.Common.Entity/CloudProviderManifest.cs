using System;
using System.Collections.ObjectModel;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

namespace Devart.Common.Entity
{
  /// <summary>
  /// Base manifest that loads its SSDL and MSL from embedded resources and stamps the SSDL with the
  /// token read from the storage object. Subclasses supply the EDM-to-store type mapping.
  /// </summary>
  abstract class CloudProviderManifest:
    DbXmlEnabledProviderManifest
  {
    #region Consts

    private const string StoreSchemaDefinition_Version3 = "StoreSchemaDefinitionVersion3";

    private const string StoreSchemaMapping_Version3 = "StoreSchemaMappingVersion3";

    private const string ConceptualSchemaDefinition_Version3 = "ConceptualSchemaDefinitionVersion3";

    private const int StoreSchema_Version1 = 1;

    private const int StoreSchema_Version3 = 3;

    #endregion Consts

    #region Fields and Properties

    /// <summary>
    /// Assigned once in the constructor and never null afterwards; GetProviderManifestToken
    /// dereferences it without a null check.
    /// </summary>
    private ProviderManifestBase _storage;

    #endregion Fields and Properties

    #region Constructors

    public CloudProviderManifest(
      ProviderManifestBase storage,
      XmlReader reader)
      : base(reader)
    {
      // The base constructor has already consumed reader by the time this check runs.
      ArgumentValidator.AssertArgumentNotNull(storage, "storage");

      this.SetStorage(storage);
    }

    #endregion Constructors

    /// <summary>
    /// GetStoreType always passes a null hint; GetStoreTypeName passes whatever its caller
    /// supplied.
    /// </summary>
    internal abstract TypeUsage GetStoreTypeUsage(TypeUsage edmTypeUsage, PrimitiveTypeKind primitiveTypeKind, string storeTypeNameHint);

    #region Helper methods

    /// <summary>
    /// Gets an <see cref="XmlReader"/> for the embedded resource in the calling assembly with the given resource name.
    /// </summary>
    /// <param name="resourceName">A string containing the name of the resource in dot notation to be returned in a reader.</param>
    /// <returns>An XmlReader for the given resource name.</returns>
    protected static XmlReader CreateManifestReader(string resourceName)
    {
      // Resources are looked up in the assembly that defines this base class, not a subclass's
      // assembly, so every manifest resource must be embedded there.
      Assembly providerAssembly = typeof(CloudProviderManifest).Assembly;

      // For an unknown resource name GetManifestResourceStream returns null, so the failure
      // surfaces as an exception from XmlReader.Create.
      return XmlReader.Create(providerAssembly.GetManifestResourceStream(resourceName));
    }

    #endregion Helper methods

    #region DbProviderManifest members

    #region GetDbInformation

    /// <summary>
    /// Gets version information that applies to the underlying data source.
    /// </summary>
    /// <param name="informationType">A string that contains the names of the requested information.</param>
    /// <returns>An <see cref="T:System.Xml.XmlReader"/> that contains the schema information that is retrieved. </returns>
    /// <exception cref="System.ArgumentException">The exception that is thrown when informationType is neither "StoreSchemaDefinition" nor "StoreSchemaMapping" nor "ConceptualSchemaDefinition".</exception>
    protected override XmlReader GetDbInformation(string informationType)
    {
      // Matching is ordinal and case-sensitive, so a name differing only in case falls through to
      // the ArgumentException.
      if (String.Equals(informationType, StoreSchemaDefinition_Version3, StringComparison.Ordinal))
      {
        return this.GetStoreSchemaDefinition(StoreSchema_Version3);
      }
      else if (String.Equals(informationType, StoreSchemaMapping_Version3, StringComparison.Ordinal))
      {
        return this.CreateStoreSchemaMappingReader(StoreSchema_Version3);
      }
      else if (String.Equals(informationType, ConceptualSchemaDefinition_Version3, StringComparison.Ordinal))
      {
        // No conceptual schema is supplied for either version; callers get null rather than an
        // exception.
        return null;
      }
      else if (String.Equals(informationType, StoreSchemaDefinition, StringComparison.Ordinal))
      {
        return this.GetStoreSchemaDefinition(StoreSchema_Version1);
      }
      else if (String.Equals(informationType, StoreSchemaMapping, StringComparison.Ordinal))
      {
        return this.CreateStoreSchemaMappingReader(StoreSchema_Version1);
      }
      else if (String.Equals(informationType, ConceptualSchemaDefinition, StringComparison.Ordinal))
      {
        return null;
      }
      else
      {
        throw new ArgumentException(string.Format("Unexpected InformationType '{0}'.",
          informationType));
      }
    }

    /// <summary>
    /// Gets the provider's version of the StoreSchemaDefinition schema of the specified version.
    /// </summary>
    /// <param name="version">Version the required StoreSchemaDefinition schema is compliant with.</param>
    /// <returns><see cref="T:System.Xml.XmlReader"/> reading StoreSchemaDefinition of the given version.</returns>
    private XmlReader GetStoreSchemaDefinition(int version)
    {
      // Only the SSDL is postprocessed; mapping readers are returned exactly as read from the
      // resource.
      XmlReader reader = this.CreateStoreSchemaDefinitionReader(version);
      reader = this.PostprocessStoreSchemaDefinition(reader);
      return reader;
    }

    /// <summary>
    /// Retrieves an <see cref="System.Xml.XmlReader"/> on the underlying XML containing the store schema definition 
    /// of the given <paramref name="version"/>. Does not perform any postprocessing.
    /// </summary>
    /// <param name="version">StoreSchemaVersion specifying requested version.</param>
    /// <returns>XmlReader of StoreSchemaDefinition of requested version.</returns>
    protected virtual XmlReader CreateStoreSchemaDefinitionReader(int version)
    {
      switch (version)
      {
        case StoreSchema_Version1: //1.0
          // With the default stem the name is NamespaceName followed by
          // ".Entity.ProviderManifest.StoreSchemaDefinition.ssdl".
          return CreateManifestReader(NamespaceName + ".Entity." + GetManifestFileStem() + ".StoreSchemaDefinition.ssdl");
        case StoreSchema_Version3: //3.0
          return CreateManifestReader(NamespaceName + ".Entity." + GetManifestFileStem() + ".StoreSchemaDefinitionVersion3.ssdl");
        // GetDbInformation passes only 1 or 3, so this branch can be reached only through a
        // subclass call.
        default:
          throw new InvalidOperationException(string.Format("Unexpected version '{0}' of StoreSchemaDefinition.",
            version));
      }
    }

    /// <summary>
    /// Updates <see cref="System.Xml.XmlReader"/> for StoreSchemaDefinition by setting its ProviderManifestToken.
    /// </summary>
    /// <param name="reader">XmlReader reading StoreSchemaDefinition.</param>
    /// <returns>Modified XmlReader reading StoreSchemaDefinition.</returns>
    private XmlReader PostprocessStoreSchemaDefinition(
      XmlReader reader)
    {
      XmlDocument storeSchemaDefinition = new XmlDocument();
      // The whole document is loaded so the token attribute can be rewritten; the incoming reader
      // is fully consumed.
      storeSchemaDefinition.Load(reader);

      /*
       * Example of ProviderManifest element:
       * <Schema Namespace="Model.Store" Provider="Oracle.DataAccess.Client" ProviderManifestToken="10.2" Alias="Self" xmlns:store="http://schemas.microsoft.com/ado/2007/12/edm/EntityStoreSchemaGenerator" xmlns="http://schemas.microsoft.com/ado/2009/02/edm/ssdl">
       */
      this.SetProviderManifestToken(storeSchemaDefinition);
      // The edited document is serialized and re-read because callers expect an XmlReader. 65536
      // is only the initial capacity; the stream grows as needed.
      MemoryStream fakeStream = new MemoryStream(65536);
      storeSchemaDefinition.Save(fakeStream);
      // Without rewinding, the new reader would start at the end of the stream and see no content.
      fakeStream.Seek(0, SeekOrigin.Begin);
      reader = XmlReader.Create(fakeStream);

      return reader;
    }

    /// <summary>
    /// Sets the provider manifest token of the StoreSchemaDefinition.
    /// </summary>
    /// <param name="storeSchemaDefinition">XmlDocument reflecting StoreSchemaDefinition.</param>
    protected virtual void SetProviderManifestToken(XmlDocument storeSchemaDefinition)
    {
      // Requires a root element named Schema that already has a ProviderManifestToken attribute;
      // if either is missing, the indexer yields null and this line throws NullReferenceException.
      storeSchemaDefinition["Schema"].Attributes["ProviderManifestToken"].Value = GetProviderManifestToken();
    }

    /// <summary>
    /// Retrieves an <see cref="System.Xml.XmlReader"/> on the underlying XML containing the store schema mapping 
    /// of the given <paramref name="version"/>.
    /// </summary>
    /// <param name="version">StoreSchemaVersion specifying requested version.</param>
    /// <returns>XmlReader of StoreSchemaMapping of requested version.</returns>
    protected virtual XmlReader CreateStoreSchemaMappingReader(int version)
    {
      switch (version)
      {
        case StoreSchema_Version1: //1.0
          return CreateManifestReader(NamespaceName + ".Entity." + GetManifestFileStem() + ".StoreSchemaMapping.msl");
        case StoreSchema_Version3: //3.0
          return CreateManifestReader(NamespaceName + ".Entity." + GetManifestFileStem() + ".StoreSchemaMappingVersion3.msl");
        default:
          throw new InvalidOperationException(string.Format("Unexpected version '{0}' of StoreSchemaMapping.",
            version));
      }
    }

    #endregion GetDbInformation

    /// <summary>
    /// Overriding this changes the middle segment of every SSDL and MSL resource name in both
    /// versions.
    /// </summary>
    protected virtual string GetManifestFileStem()
    {
      return "ProviderManifest";
    }

    #region ReadOnlyCollection members overrides

    /// <summary>
    /// Gets the set of supported storage types.
    /// </summary>
    public override ReadOnlyCollection<PrimitiveType> GetStoreTypes()
    {
      return base.GetStoreTypes();
    }

    /// <summary>
    /// Gets the set of canonical facets for the specified EDM type.
    /// </summary>
    public override ReadOnlyCollection<FacetDescription> GetFacetDescriptions(
      EdmType edmType)
    {
      return base.GetFacetDescriptions(edmType);
    }

    /// <summary>
    /// Returns a read-only collection that describes the set of functions supported by the underlying data source.
    /// </summary>
    /// <returns>Collection over <see cref="System.Data.Entity.Core.Metadata.Edm.EdmFunction"/> EDM functions that describe functions supported by the underlying data source.</returns>
    public override ReadOnlyCollection<EdmFunction> GetStoreFunctions()
    {
      return base.GetStoreFunctions();
    }

    #endregion ReadOnlyCollection members overrides

    #region Type

    /// <summary>
    /// Gets the store type for the given edm <param name="edmTypeUsage"/>.
    /// </summary>
    public override TypeUsage GetStoreType(TypeUsage edmTypeUsage)
    {
      // Non-primitive EDM types are rejected here with NotSupportedException before any subclass
      // mapping runs.
      PrimitiveTypeKind edmPrimitiveTypeKind = GetPrimitiveTypeKind(edmTypeUsage);
      return GetStoreTypeUsage(edmTypeUsage, edmPrimitiveTypeKind, null);
    }
    
    /// <summary>
    /// Gets the store type name for the given <param name="edmTypeUsage"/>.
    /// </summary>
    internal string GetStoreTypeName(TypeUsage edmTypeUsage, bool preserveNameCasing, string storeTypeNameHint)
    {
      PrimitiveTypeKind primitiveTypeKind = GetPrimitiveTypeKind(edmTypeUsage);
      // The subclass maps the type first; formatting then works on the store usage, and a
      // non-empty hint replaces that usage's name.
      TypeUsage cloudEntityTypeUsage = GetStoreTypeUsage(edmTypeUsage, primitiveTypeKind, storeTypeNameHint);
      return FormatStoreTypeName(cloudEntityTypeUsage, preserveNameCasing, storeTypeNameHint);
    }

    /// <summary>
    /// Gets the primitive type kind for the given usage.
    /// </summary>
    /// <param name="edmTypeUsage">Edm type usage to determine primitive type of.</param>
    /// <exception cref="System.NotSupportedException">Primitive type could not be determined from <paramref name="edmTypeUsage"/>.</exception>
    private static PrimitiveTypeKind GetPrimitiveTypeKind(TypeUsage edmTypeUsage)
    {
      ArgumentValidator.AssertArgumentNotNull(edmTypeUsage, "edmTypeUsage");

      // Row, entity and other non-primitive types have no PrimitiveType and are rejected.
      var primitiveType = edmTypeUsage.EdmType as PrimitiveType;
      if (primitiveType == null)
        throw CreateUnsupportedTypeException(edmTypeUsage.ToString());

      return primitiveType.PrimitiveTypeKind;
    }

    /// <summary>
    /// Creates a new <see cref="System.NotSupportedException"/> exception.
    /// </summary>
    /// <param name="edmTypeUsage">Usage of Edm type that caused the error.</param>
    /// <param name="edmPrimitiveType">Kind of primitive type that caused the error.</param>
    protected static NotSupportedException CreateUnsupportedStoreTypeException(TypeUsage edmTypeUsage, PrimitiveTypeKind edmPrimitiveType)
    {
      return new NotSupportedException(string.Format(
        "There is no store type corresponding to the EDM type '{0}' of primitive type '{1}'.",
        edmTypeUsage, edmPrimitiveType));
    }

    #endregion Type

    #region Escaping

    /// <summary>
    /// Performs necessary escaping in the specified string.
    /// </summary>
    /// <param name="text">String to process.</param>
    /// <returns>Processed string.</returns>
    public override string EscapeLikeArgument(string text)
    {
      // With this switch set, % and _ in text stay active as wildcards in the LIKE pattern.
      if (ProviderConfigRegistry.GetTypeConfig().IsLikeEscapingDisabled())
      {
        return text;
      }

      // Fast path: when nothing needs escaping, the same string instance is returned.
      if (!text.Contains("%") && !text.Contains("_") && !text.Contains(GetEscapeCharacter().ToString()))
      {
        return text;
      }

      // Each character gains at most one prefix, so twice the length is the worst case. With '/'
      // as the escape character, "50%_a/b" becomes "50/%/_a//b".
      StringBuilder returnValue = new StringBuilder(text.Length * 2);

      foreach (char unescapedCharacter in text)
      {
        if (unescapedCharacter == '%' || unescapedCharacter == '_')
        {
          returnValue.Append(GetEscapeCharacter());
        }
        else if (unescapedCharacter == GetEscapeCharacter())
        {
          // The escape character is doubled so that it is read literally rather than as an escape.
          returnValue.Append(GetEscapeCharacter());
        }

        returnValue.Append(unescapedCharacter);
      }

      return returnValue.ToString();
    }

    /// <summary>
    /// Indicates whether escaping LIKE arguments is supported.
    /// </summary>
    /// <param name="escapeCharacter">Character to be used as LIKE arguments escaping symbol, if escaping is supported.</param>
    /// <returns>True if escaping LIKE arguments is supported; false otherwise.</returns>
    public override bool SupportsEscapingLikeArgument(out char escapeCharacter)
    {
      // Must match what EscapeLikeArgument emits; both read GetEscapeCharacter, so an override
      // changes them together.
      escapeCharacter = GetEscapeCharacter();
      return true;
    }

    protected virtual char GetEscapeCharacter()
    {
      return '/';
    }

    #endregion Escaping

    #region Other

    public override bool SupportsInExpression()
    {
      return true;
    }

    #endregion Other

    #endregion DbProviderManifest members

    #region SqlSchema

    /// <summary>
    /// Appends facet values to the type name. A String with MaxLength 100 gives "name(100)", and a
    /// Decimal with precision 18 and scale 2 gives "name(18,2)". A null usage or EdmType gives an
    /// empty string.
    /// </summary>
    protected virtual string FormatStoreTypeName(TypeUsage edmTypeUsage, bool preserveNameCasing, string storeTypeNameHint)
    {
      String dbTypeName = String.Empty;

      if (edmTypeUsage == null)
        return dbTypeName;

      if (edmTypeUsage.EdmType == null)
        return dbTypeName;

      dbTypeName = edmTypeUsage.EdmType.Name;

      PrimitiveType primitiveType = edmTypeUsage.EdmType as PrimitiveType;
      if (primitiveType == null)
      {
        // Not a primitive type, but a named or row type
        return dbTypeName;
      }

      PrimitiveTypeKind primitiveTypeKind = primitiveType.PrimitiveTypeKind;

      // The hint replaces only the name; the facet suffix below is still appended to it.
      if (!String.IsNullOrEmpty(storeTypeNameHint))
        dbTypeName = storeTypeNameHint;

      switch (primitiveTypeKind)
      {
        case PrimitiveTypeKind.Binary:
          Facet maxLengthFacet = null;
          if (edmTypeUsage.Facets.TryGetValue(FacetNames.MaxLength, false, out maxLengthFacet))
          {
            // A constant facet is fixed by the type itself, so no length suffix is written for it.
            if (maxLengthFacet != null && !maxLengthFacet.Description.IsConstant)
            {
              string maxLength;
              // An unbounded length falls back to the description's MaxValue, then to its
              // DefaultValue. If neither is set, the bare name is returned. For example, an
              // unbounded facet whose MaxValue is 8000 gives "name(8000)".
              if (!maxLengthFacet.IsUnbounded)
              {
                maxLength = maxLengthFacet.Value.ToString();
              }
              else
              {
                int? maxLengthFacetValue = maxLengthFacet.Description.MaxValue;
                if (maxLengthFacetValue.HasValue)
                {
                  maxLength = maxLengthFacetValue.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                else if (maxLengthFacet.Description.DefaultValue != null)
                {
                  maxLength = maxLengthFacet.Description.DefaultValue.ToString();
                }
                else
                {
                  return dbTypeName;
                }
              }

              return dbTypeName + "(" + maxLength + ")";
            }
          }
          break;

        case PrimitiveTypeKind.Decimal:
          Facet precisionFacet = null;
          Facet scaleFacet = null;
          // Both facets must be present and non-null and precision must not be constant; otherwise
          // the bare name is returned.
          if (edmTypeUsage.Facets.TryGetValue(FacetNames.Precision, false, out precisionFacet) &&
            edmTypeUsage.Facets.TryGetValue(FacetNames.Scale, false, out scaleFacet) &&
            scaleFacet != null && precisionFacet != null &&
            !precisionFacet.Description.IsConstant)
          {
            // The extra 8 characters cover suffixes such as "(38,10)".
            System.Text.StringBuilder typeNameBuffer = new System.Text.StringBuilder(dbTypeName.Length + 8);
            typeNameBuffer.Append(dbTypeName);
            typeNameBuffer.Append('(');
            typeNameBuffer.Append(precisionFacet.Value.ToString());
            typeNameBuffer.Append(',');
            typeNameBuffer.Append(scaleFacet.Value.ToString());
            typeNameBuffer.Append(')');

            return typeNameBuffer.ToString();
          }
          break;

        case PrimitiveTypeKind.String:
          Facet stringMaxLengthFacet = null;
          // Same fallback rules as the Binary branch above.
          if (edmTypeUsage.Facets.TryGetValue(FacetNames.MaxLength, false, out stringMaxLengthFacet))
          {
            if (stringMaxLengthFacet != null && !stringMaxLengthFacet.Description.IsConstant)
            {
              string maxLength;
              if (!stringMaxLengthFacet.IsUnbounded)
              {
                maxLength = stringMaxLengthFacet.Value.ToString();
              }
              else
              {
                int? maxLengthFacetValue = stringMaxLengthFacet.Description.MaxValue;
                if (maxLengthFacetValue.HasValue)
                {
                  maxLength = maxLengthFacetValue.Value.ToString(CultureInfo.InvariantCulture);
                }
                else if (stringMaxLengthFacet.Description.DefaultValue != null)
                {
                  maxLength = stringMaxLengthFacet.Description.DefaultValue.ToString();
                }
                else
                {
                  return dbTypeName;
                }
              }
              return dbTypeName + "(" + maxLength + ")";
            }
          }
          break;
      }
      return dbTypeName;
    }

    /// <summary>
    /// The type name must be a key of StoreTypeNameToStorePrimitiveType. A null maxLength creates
    /// the usage without an explicit length.
    /// </summary>
    protected TypeUsage CreateStringType(string stringTypeName, bool isUnicode, bool isFixedLength, int? maxLength, int maxRealLength)
    {
      if (maxLength.HasValue)
        return TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType[stringTypeName], isUnicode, isFixedLength, maxLength.Value);
      else
        return TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType[stringTypeName], isUnicode, isFixedLength);
    }

    protected TypeUsage CreateDateTimeType(string typeName, byte? precision, int precisionMode)
    {
      return TypeUsage.CreateDateTimeTypeUsage(StoreTypeNameToStorePrimitiveType[typeName], precision);
    }

    protected TypeUsage CreateDateTimeOffsetType(string typeName, byte? precision, int precisionMode)
    {
      return TypeUsage.CreateDateTimeOffsetTypeUsage(StoreTypeNameToStorePrimitiveType[typeName], precision);
    }

    protected TypeUsage CreateBinaryType(string binaryTypeName, bool isFixedLength, int? maxLength, int maxRealLength)
    {
      if (maxLength.HasValue)
        return TypeUsage.CreateBinaryTypeUsage(StoreTypeNameToStorePrimitiveType[binaryTypeName], isFixedLength, maxLength.Value);
      else
        return TypeUsage.CreateBinaryTypeUsage(StoreTypeNameToStorePrimitiveType[binaryTypeName], isFixedLength);
    }

    /// <summary>
    /// A precision without a scale gets scale 0, so precision 10 gives (10,0). Without a precision,
    /// the facet-less overload is used and scale is ignored.
    /// </summary>
    protected TypeUsage CreateDecimalType(string decimalTypeName, byte? precision, byte? scale, int prescision)
    {
      if (precision.HasValue)
        if (scale.HasValue)
          return TypeUsage.CreateDecimalTypeUsage(StoreTypeNameToStorePrimitiveType[decimalTypeName], precision.Value, scale.Value);
        else
          return TypeUsage.CreateDecimalTypeUsage(StoreTypeNameToStorePrimitiveType[decimalTypeName], precision.Value, (byte)0);
      else
        return TypeUsage.CreateDecimalTypeUsage(StoreTypeNameToStorePrimitiveType[decimalTypeName]);
    }

    #endregion SqlSchema

    /// <summary>
    /// Every name maps to 0 here; only overrides return real codes.
    /// </summary>
    internal virtual int GetStoreTypeCode(string datatype)
    {
      return 0;
    }

    /// <summary>
    /// This kind is the Data.PrimitiveTypeKind, not the EDM enum; it is always Default unless an
    /// override sets it.
    /// </summary>
    internal virtual int GetStoreTypeCodeWithKind(string datatype, out Data.PrimitiveTypeKind kind)
    {
      kind = Data.PrimitiveTypeKind.Default;
      return GetStoreTypeCode(datatype);
    }

    protected static NotSupportedException CreateUnsupportedTypeException(string typeName)
    {
      return new NotSupportedException(string.Format("The underlying provider does not support the type '{0}'.", typeName));
    }

    #region Storage

    internal ProviderManifestBase GetStorage()
    {
      return this._storage;
    }

    private void SetStorage(ProviderManifestBase storage)
    {
      this._storage = storage;
    }

    internal string GetProviderManifestToken()
    {
      // Read from storage on every call rather than cached, so each SSDL produced picks up the
      // current value.
      return GetStorage().GetResolvedToken();
    }

    #endregion Storage

    #region Nested Types

    /// <summary>
    /// <para>
    /// Represents a XML document postprocessing logic.
    /// </para>
    /// </summary>
    protected abstract class NamespaceRewriter
    {
      /// <summary>
      /// Initializes a new instance of the <see cref="CloudProviderManifest.NamespaceRewriter"/> class.
      /// </summary>
      protected NamespaceRewriter() { }

      /// <summary>
      /// Updates <see cref="XmlDocument"/> for ProviderManifest with the required attributes value.
      /// </summary>
      /// <param name="reader">XML document reflecting ProviderManifest.</param>
      /// <returns>An <see cref="XmlReader"/> with modified XML.</returns>
      public XmlReader RewriteNamespace(XmlReader reader)
      {
        #region Preconditions

        if (reader == null)
          throw new ArgumentNullException("reader");

        #endregion Preconditions

        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.Load(reader);

        // Requires a root element named ProviderManifest; if it has no Namespace attribute,
        // SetNamespaceAttribute receives null.
        XmlAttribute namespaceAttribute = xmlDocument["ProviderManifest"].Attributes["Namespace"];

        SetNamespaceAttribute(namespaceAttribute);

        // GetBufferSize sets only the initial capacity; larger documents still fit.
        MemoryStream fakeStream = new MemoryStream(GetBufferSize());
        xmlDocument.Save(fakeStream);
        // Without rewinding, the returned reader would see an empty stream.
        fakeStream.Seek(0, SeekOrigin.Begin);
        reader = XmlReader.Create(fakeStream);
        return reader;
      }

      protected virtual int GetBufferSize()
      {
        return 160000;
      }

      /// <summary>
      /// Implementations change the attribute in place; RewriteNamespace serializes the document
      /// after this call returns.
      /// </summary>
      protected abstract void SetNamespaceAttribute(XmlAttribute namespaceAttribute);
    }

	#endregion Nested Types
  }
}
