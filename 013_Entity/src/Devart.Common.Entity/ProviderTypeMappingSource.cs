/*
 * Resolves Entity Framework Core type mappings for a provider using two lookup tables: one keyed
 * by CLR type and one keyed by store type name, ignoring case. Both tables are filled once, while
 * the mapping source is being constructed. MappingSourceBase fills them through the abstract
 * RegisterDefaults hook, whose AddMapping calls turn each store name into a numeric code through
 * GetStoreTypeCode and into a mapping object through CreateMapping. ProviderTypeMappingSource
 * supplies a fixed set of names tied to DbType values and DbTypeMapping instances. Lookups by
 * name, CLR type or property check these tables first, then the registered EF Core plugins, and
 * property lookups can also attach value converters. ProviderVersionBase and its TokenVersionInfo
 * subclass carry the storage token read through StorageName, which is built lazily on first use.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System.Linq;
using System.Globalization;
using Microsoft.EntityFrameworkCore;
using Devart.Common.Entity.Migrations;

namespace Devart.Common.Entity
{

/// <summary>
/// Holds a server version and derives a storage name from it. The name is computed on the first
/// read of Name and then cached, so later changes to the SQL options do not alter it.
/// </summary>
internal abstract class ProviderVersionBase
{
  /// <summary>
  /// Versions whose major part reaches this value produce an empty VersionText instead of a version
  /// string.
  /// </summary>
  internal const int MaxMajorVersion = 999;

  private string name;

  protected ProviderVersionBase(Version version)
  {
    Guard.ThrowIfNull(version, "version");

    ServerVersion = version;
  }

  /// <summary>
  /// Validation runs first, so an unsupported version throws before any token is chosen. The option
  /// then decides between the version-independent token and one resolved from the version.
  /// </summary>
  private string BuildName(Version version)
  {
    ValidateVersion(version);

    if (ProviderServices.GetSqlOptions().UseUnversionedToken)
      return GetToken();
    else
      return ResolveToken(version);
  }

  public Version ServerVersion { get; private set; }

  public string Name
  {
    get
    {
      // A null field means the name is not built yet. A derived class whose token method returns
      // null would cause a rebuild on every read.
      if (name == null)
        name = BuildName(ServerVersion);
      return name;
    }
  }

  public string VersionText
  {
    get
    {
      // Example: version 12.2 yields '12.2', while a major part of 999 or above yields an empty
      // string.
      if (ServerVersion.Major < MaxMajorVersion)
        return ServerVersion.ToString();
      else
        return string.Empty;
    }
  }

  protected static NotSupportedException CreateUnsupportedVersionException(string versions)
  {
    return new NotSupportedException("ADO.NET Entity Framework is supported for " + versions + ".");
  }

  protected abstract void ValidateVersion(Version version);

  protected abstract string ResolveToken(Version version);

  protected abstract string GetToken();
}

/// <summary>
/// Maps a fixed set of lowercase store names to DbType codes and creates DbTypeMapping objects. Its
/// storage info is a TokenVersionInfo wrapping the given token, so StorageName returns that token.
/// </summary>
internal abstract class ProviderTypeMappingSource : MappingSourceBase
{
  public ProviderTypeMappingSource(TypeMappingSourceDependencies dependencies, RelationalTypeMappingSourceDependencies relationalDependencies, string token)
    : base(dependencies, relationalDependencies, new TokenVersionInfo(token))
  {
  }

  /// <summary>
  /// The switch is an exact, case-sensitive match on the registered names. 'Int' or a sized name
  /// such as 'string(50)' throws InvalidOperationException, so every name passed to AddMapping in
  /// RegisterDefaults must appear here.
  /// </summary>
  internal override int GetStoreTypeCode(string storeType)
  {
    int code;

    switch (storeType)
    {
      case ("string"): code = (int)DbType.String; break;
      case ("int"): code = (int)DbType.Int32; break;
      case ("long"): code = (int)DbType.Int64; break;
      case ("short"): code = (int)DbType.Int16; break;
      case ("byte"): code = (int)DbType.Byte; break;
      case ("sbyte"): code = (int)DbType.SByte; break;
      case ("decimal"): code = (int)DbType.Decimal; break;
      case ("double"): code = (int)DbType.Double; break;
      case ("single"): code = (int)DbType.Single; break;
      case ("time"): code = (int)DbType.Time; break;
      case ("date"): code = (int)DbType.Date; break;
      case ("datetime"): code = (int)DbType.DateTime; break;
      case ("datetimeoffset"): code = (int)DbType.DateTimeOffset; break;
      case ("guid"): code = (int)DbType.Guid; break;
      case ("boolean"): code = (int)DbType.Boolean; break;
      case ("binary"): code = (int)DbType.Binary; break;
    default:
        throw new InvalidOperationException(string.Format("Unexpected store type '{0}'.", storeType));
    }

    return code;
  }

  /// <summary>
  /// Runs from the MappingSourceBase constructor, before any derived constructor body, so
  /// registration must not rely on state set there. A repeated CLR type or store name makes
  /// Dictionary.Add throw.
  /// </summary>
  protected override void RegisterDefaults()
  {
    AddMapping(typeof(string), "string");
    AddMapping(typeof(int), "int");
    AddMapping(typeof(long), "long");
    AddMapping(typeof(short), "short");
    AddMapping(typeof(byte), "byte");
    AddMapping(typeof(sbyte), "sbyte");
    AddMapping(typeof(double), "double");
    AddMapping(typeof(float), "single");
    AddMapping(typeof(decimal), "decimal");
    // 'date' is an alias. It gets its own mapping with the Date code and the DateTime CLR type,
    // but a lookup by typeof(DateTime) finds only the 'datetime' mapping.
    AddMapping(typeof(DateTime), "datetime", "date");
    AddMapping(typeof(DateTimeOffset), "datetimeoffset");
    AddMapping(typeof(TimeSpan), "time");
    AddMapping(typeof(Guid), "guid");
    AddMapping(typeof(bool), "boolean");
    AddMapping(typeof(byte[]), "binary");
  }

  /// <summary>
  /// Unlike the base lookup, this one uses only the registered table and never asks plugins. A null
  /// name throws, and an empty name returns null.
  /// </summary>
  public override RelationalTypeMapping FindMapping(string typeName)
  {
    Guard.ThrowIfNull(typeName, "typeName");

    if (typeName.Length > 0)
    {
      typeName = typeName.ToLowerInvariant();

      RelationalTypeMapping mapping;
      if (StoreTypeMappings.TryGetValue(typeName, out mapping))
        return (BaseTypeMapping)mapping;
    }

    return null;
  }

  /// <summary>
  /// Delegates to the base column type builder, where SupportsSizedType decides whether a length is
  /// appended.
  /// </summary>
  internal override string GetColumnType(ColumnDefinition column, bool flag, string storeType)
  {
    return BuildColumnType(column, flag, storeType);
  }

  /// <summary>
  /// Every mapping that AddMapping registers in this class is a DbTypeMapping, which is what lets
  /// GetPropertyMapping and GetColumnMapping cast their results.
  /// </summary>
  protected override BaseTypeMapping CreateMapping(string storeType, Type clrType, int dbType)
  {
    return new DbTypeMapping(storeType, clrType, dbType);
  }

  /// <summary>
  /// The cast succeeds only when the mapping found is a DbTypeMapping or null. A property that
  /// resolves to a mapping of another class throws InvalidCastException.
  /// </summary>
  public DbTypeMapping GetPropertyMapping(IProperty property)
  {
    return (DbTypeMapping)FindPropertyMapping(property);
  }

  /// <summary>
  /// Resolves by primitive kind and size, falling back to the CLR type of that kind as
  /// FindPrimitiveMapping does.
  /// </summary>
  public DbTypeMapping GetColumnMapping(IPrimitiveTypeMapping mapping)
  {
    return (DbTypeMapping)base.ResolveColumnMapping(mapping);
  }
}

internal abstract partial class MappingSourceBase : Microsoft.EntityFrameworkCore.Storage.RelationalTypeMappingSource
{
  /// <summary>
  /// CLR lookups use ClrTypeMappings and name lookups use StoreTypeMappings, which ignores case, so
  /// 'INT' and 'int' are the same key. An alias appears only in StoreTypeMappings.
  /// </summary>
  protected Dictionary<Type, RelationalTypeMapping> ClrTypeMappings;
  protected Dictionary<string, RelationalTypeMapping> StoreTypeMappings;

  /// <summary>
  /// Both tables must exist before RegisterDefaults runs, because the abstract hook fills them
  /// through AddMapping and the related helpers.
  /// </summary>
  public MappingSourceBase(TypeMappingSourceDependencies dependencies, RelationalTypeMappingSourceDependencies relationalDependencies, ProviderVersionBase storage)
    : base(dependencies, relationalDependencies)
  {
    Guard.ThrowIfNull(storage, "storage");

    this.Storage = storage;

    ClrTypeMappings = new Dictionary<Type, RelationalTypeMapping>();
    StoreTypeMappings = new Dictionary<string, RelationalTypeMapping>(StringComparer.OrdinalIgnoreCase);

    this.RegisterDefaults();
  }

  protected abstract void RegisterDefaults();

  internal abstract string GetColumnType(ColumnDefinition column, bool flag, string storeType);

  protected abstract string GetStoreTypeName(IProperty property);

  /// <summary>
  /// The primary store name is bound in both directions. Each alias gets a separate mapping built
  /// with its own store code and can be reached only by name. A duplicate type or name throws
  /// ArgumentException from Dictionary.Add, and entries added earlier in the same call remain.
  /// </summary>
  protected void AddMapping(Type clrType, string storeType, params string[] aliases)
  {
    RelationalTypeMapping map = CreateMappingForStoreType(storeType, clrType);

    ClrTypeMappings.Add(clrType, map);
    StoreTypeMappings.Add(storeType, map);

    foreach (string s in aliases)
    {
      map = CreateMappingForStoreType(s, clrType);
      StoreTypeMappings.Add(s, map);
    }
  }

  /// <summary>
  /// Registers one store name for several CLR types, each keyed by its mapping's ClrType. A lookup
  /// by the store name returns only the first mapping.
  /// </summary>
  protected void AddMappingWithClrTypes(string storeType, RelationalTypeMapping mapping, params RelationalTypeMapping[] additionalMappings)
  {
    ClrTypeMappings.Add(mapping.ClrType, mapping);

    foreach (RelationalTypeMapping m in additionalMappings)
      ClrTypeMappings.Add(m.ClrType, m);

    StoreTypeMappings.Add(storeType, mapping);
  }

  /// <summary>
  /// The store type must already be registered, or the indexer throws KeyNotFoundException. The CLR
  /// type then shares that existing mapping object.
  /// </summary>
  protected void AddClrTypeAlias(Type clrType, string storeType)
  {
    RelationalTypeMapping map = StoreTypeMappings[storeType];
    ClrTypeMappings.Add(clrType, map);
  }

  /// <summary>
  /// The store code comes from GetStoreTypeCode, which in ProviderTypeMappingSource throws for
  /// unknown names.
  /// </summary>
  private RelationalTypeMapping CreateMappingForStoreType(string storeType, Type clrType)
  {
    int storeTypeCode = GetStoreTypeCode(storeType);
    return CreateMapping(storeType, clrType, storeTypeCode);
  }

  internal BaseTypeMapping StringMapping
  {
    get
    {
      // Built on first read by searching for a String-kind mapping whose DatabaseSpecificType
      // equals DefaultStoreTypeCode. A null result is not cached, so the search repeats on the
      // next read.
      if (stringMapping == null)
        stringMapping = GetPrimitiveMapping(PrimitiveTypeKind.String, DefaultStoreTypeCode);

      return stringMapping;
    }
  }

  public BaseTypeMapping FindPropertyMapping(IProperty property)
  {
    return (BaseTypeMapping)FindMapping(property);
  }

  /// <summary>
  /// Resolution order is: the explicit store name (or the principal's name for a foreign key), then
  /// plugins, then converters, then an optional Uri fallback, and finally the CLR type table. Any
  /// converter found along the way is attached by cloning the chosen mapping.
  /// </summary>
  public override CoreTypeMapping FindMapping(IProperty property)
  {
    string storeTypeName = GetStoreTypeName(property);
    var converter = property.GetValueConverter();

    if (storeTypeName == null)
    {
      // When the property names no store type, a foreign key inherits the principal's store type.
      // It also inherits the principal's converter if it has none of its own.
      IProperty principal = property.FindFirstPrincipal();
      if (principal != null)
      {
        storeTypeName = GetStoreTypeName(principal);
        if (converter == null)
          converter = principal.GetValueConverter();
      }
    }

    RelationalTypeMapping baseTypeMapping = null;

    if (storeTypeName != null)
      baseTypeMapping = FindMapping(storeTypeName);

    // The resolved CLR type prefers a converter's provider type, then the property's provider CLR
    // type, then its declared type.
    var resolvedClrType = ResolveClrType(property);
    var mapping = FindPluginMapping(property, resolvedClrType, storeTypeName);

    if (mapping != null)
    {
      if (baseTypeMapping == null)
        baseTypeMapping = mapping;
      else
      {
        var storeTypeNameBase = baseTypeMapping.StoreType.ToLowerInvariant();
        var storeTypeNameDerived = mapping.StoreType.ToLowerInvariant();

        // The plugin result replaces the named mapping when its store type extends the base name,
        // for example base 'varchar' and plugin 'varchar(50)'. It also replaces it when the CLR
        // types differ and AreMappingsCompatible agrees, which the default implementation never
        // does.
        if (storeTypeNameBase != storeTypeNameDerived
          && IsStoreTypeCompatible(storeTypeNameDerived, storeTypeNameBase))
          baseTypeMapping = mapping;
        else if (resolvedClrType != baseTypeMapping.ClrType
          && AreMappingsCompatible(baseTypeMapping, mapping))
          baseTypeMapping = mapping;
      }
    }

    // Nullable wrappers are removed so that int? compares equal to a mapping whose CLR type is
    // int.
    var clrType = ClrTypeHelper.UnwrapNullable(property.ClrType);

    if (converter == null)
    {
      if (ClrTypeHelper.IsEnumType(clrType)
        && baseTypeMapping == null)
        baseTypeMapping = GetMappingForType(resolvedClrType);

      // When the mapping's CLR type differs from the property's, the first converter offered by
      // the EF Core selector is taken. If none is offered, the mapping is kept without conversion.
      if (baseTypeMapping != null
        && clrType != baseTypeMapping.ClrType)
      {
        var valueConverterSelectors = Dependencies.ValueConverterSelector.Select(clrType, baseTypeMapping.ClrType);
        if (valueConverterSelectors.Any())
          converter = valueConverterSelectors.First().Create();
      }
    }

    // This fallback applies only when nothing above produced a mapping or a converter. The only
    // type handled is Uri, which is stored as a string through a selected converter.
    if ((EnableStringFallback || EnableLegacyFallback)
      && baseTypeMapping == null
      && converter == null)
    {
      if (EnableStringFallback && clrType == typeof(Uri))
      {
        var converterInfo = Dependencies.ValueConverterSelector.Select(clrType, typeof(string));
        if (converterInfo.Any())
        {
          converter = converterInfo.First().Create();
          // A size hint from the converter is passed on so that a sized string mapping can be
          // chosen; without a hint, the plain string mapping is used.
          if (converter.MappingHints?.Size != null)
          {
            var mappingInfo = new RelationalTypeMappingInfo(typeof(string), null, null, false, null, converter.MappingHints.Size, null, null, null, null);
            baseTypeMapping = FindMapping(in mappingInfo);
          }
          else
          {
            baseTypeMapping = GetMappingForType(typeof(string));
          }
        }
      }
    }

    // Last resort is the CLR type table, followed by the plugins.
    if (baseTypeMapping == null)
      baseTypeMapping = GetMappingForType(resolvedClrType);

    if (converter != null)
    {
      baseTypeMapping = (RelationalTypeMapping)baseTypeMapping.Clone(converter);
    }

    return baseTypeMapping;
  }

  protected virtual bool EnableStringFallback
  {
    get { return false; }
  }

  protected virtual bool EnableLegacyFallback
  {
    get { return false; }
  }

  /// <summary>
  /// The default test is a prefix match, so 'varchar(50)' is compatible with 'varchar'. Identical
  /// names are already excluded by the caller.
  /// </summary>
  protected virtual bool IsStoreTypeCompatible(string storeType, string baseStoreType)
  {
    return storeType.StartsWith(baseStoreType);
  }

  protected virtual bool AreMappingsCompatible(RelationalTypeMapping baseMapping, RelationalTypeMapping pluginMapping)
  {
    return false;
  }

  /// <summary>
  /// Plugins are asked in registration order, with mapping info built from the property alone. The
  /// first non-null answer wins.
  /// </summary>
  protected virtual RelationalTypeMapping FindPluginMapping(IProperty property, Type clrType, string storeTypeName)
  {
    foreach (IRelationalTypeMappingSourcePlugin plugin in RelationalDependencies.Plugins)
    {
      var mappingInfo = new RelationalTypeMappingInfo(property);
      var mapping = plugin.FindMapping(in mappingInfo);
      if (mapping != null)
        return mapping;
    }

    return null;
  }

  public BaseTypeMapping GetMappingByName(string typeName)
  {
    return (BaseTypeMapping)FindMapping(typeName);
  }

  /// <summary>
  /// Registered names take priority over plugins, and a plugin is asked with the name as both store
  /// type and base name. A null name makes TryGetValue throw ArgumentNullException.
  /// </summary>
  public override RelationalTypeMapping FindMapping(string typeName)
  {
    RelationalTypeMapping mapping;
    if (StoreTypeMappings.TryGetValue(typeName, out mapping))
      return (BaseTypeMapping)mapping;

    foreach (IRelationalTypeMappingSourcePlugin plugin in RelationalDependencies.Plugins)
    {
      var mappingInfo = new RelationalTypeMappingInfo(typeName, typeName, null, null, null, null);
      var pluginMapping = plugin.FindMapping(in mappingInfo);
      if (pluginMapping != null)
        return pluginMapping;
    }

    return null;
  }

  /// <summary>
  /// The default ignores the mapping info and resolves by CLR type alone. Overrides can use the
  /// size, precision and similar values in the info.
  /// </summary>
  protected virtual BaseTypeMapping CreateMappingFromInfo(Type clrType, RelationalTypeMappingInfo? mappingInfo)
  {
    return GetMappingForType(clrType);
  }

  public BaseTypeMapping GetMappingForType(Type clrType)
  {
    return FindMapping(clrType) as BaseTypeMapping;
  }

  /// <summary>
  /// The type is reduced by UnwrapNullable and then ToUnderlyingType before the table lookup, so
  /// int? and int share an entry.
  /// </summary>
  public override CoreTypeMapping FindMapping(Type clrType)
  {
    clrType = ClrTypeHelper.UnwrapNullable(clrType);
    clrType = ClrTypeHelper.ToUnderlyingType(clrType);

    RelationalTypeMapping mapping;
    if (ClrTypeMappings.TryGetValue(clrType, out mapping))
      return mapping;

    foreach (IRelationalTypeMappingSourcePlugin plugin in RelationalDependencies.Plugins)
    {
      var mappingInfo = new RelationalTypeMappingInfo(clrType, null, null, false, null, null, null, null, null, null);
      var pluginMapping = plugin.FindMapping(in mappingInfo);
      if (pluginMapping != null)
        return pluginMapping;
    }

    return null;
  }

  /// <summary>
  /// Strings are special-cased to StringMapping, which is chosen by kind and store code rather than
  /// taken from the CLR table.
  /// </summary>
  public BaseTypeMapping GetMappingForClrType(Type clrType)
  {
    clrType = ClrTypeHelper.UnwrapNullable(clrType);

    if (clrType == typeof(string))
      return StringMapping;
    else
      return (BaseTypeMapping)FindMapping(clrType);
  }

  public BaseTypeMapping ResolveColumnMapping(IPrimitiveTypeMapping mapping)
  {
    return FindPrimitiveMapping(mapping, mapping.GetPrimitiveTypeKind(), mapping.GetPrimitiveTypeSize());
  }

  public BaseTypeMapping GetPrimitiveMapping(PrimitiveTypeKind kind, int size)
  {
    return FindPrimitiveMapping(null, kind, size);
  }

  /// <summary>
  /// Picks the first table value, in dictionary enumeration order, whose kind and
  /// DatabaseSpecificType both match. Every stored mapping must be a BaseTypeMapping, or Cast
  /// throws. If nothing matches, it falls back to the mapping for the CLR type of that kind.
  /// </summary>
  private BaseTypeMapping FindPrimitiveMapping(IPrimitiveTypeMapping mapping, PrimitiveTypeKind kind, int size)
  {
    var typeMapping = StoreTypeMappings.Values.Cast<BaseTypeMapping>()
      .Where(x => x.PrimitiveTypeKind == kind && x.DatabaseSpecificType == size)
      .FirstOrDefault();

    if (typeMapping == null)
    {
      var clrType = ClrTypeHelper.ToClrType(kind);
      typeMapping = GetMappingForType(clrType);
    }

    return typeMapping;
  }

  public override RelationalTypeMapping FindMapping(Type type, string storeTypeName,
    bool keyOrIndex = false, bool? unicode = null, int? size = null,
    bool? rowVersion = null, bool? fixedLength = null, int? precision = null, int? scale = null)
  {
    return base.FindMapping(type, storeTypeName, keyOrIndex, unicode, size, rowVersion, fixedLength, precision, scale);
  }

  /// <summary>
  /// Lookup order is the store name through GetMappingByName, so an override of FindMapping(string)
  /// applies, then CreateMappingFromInfo for the CLR type, then the EF Core base implementation.
  /// </summary>
  protected override RelationalTypeMapping FindMapping(in RelationalTypeMappingInfo mappingInfo)
  {
    RelationalTypeMapping typeMapping = null;

    if (!string.IsNullOrEmpty(mappingInfo.StoreTypeName))
      typeMapping = GetMappingByName(mappingInfo.StoreTypeName);

    if (typeMapping == null)
    {
      if (mappingInfo.ClrType != null)
        typeMapping = CreateMappingFromInfo(mappingInfo.ClrType, mappingInfo);

      if (typeMapping == null)
      {
        typeMapping = base.FindMapping(in mappingInfo);
      }
    }

    return typeMapping;
  }

  private Type ResolveClrType(IProperty property)
  {
    var clrType = ValueConverterExtensions.FindValueConverter(property)?.ProviderClrType;
    if (clrType == null)
      clrType = property.GetProviderClrType() ?? property.ClrType;
    return clrType;
  }

  /// <summary>
  /// The default refuses sizes, so BuildColumnType never appends a length unless a provider
  /// overrides this.
  /// </summary>
  protected virtual bool SupportsSizedType(string storeType)
  {
    return false;
  }

  /// <summary>
  /// Example: 'nvarchar(100)' returns 'nvarchar'. The arguments are not parsed, so size stays null.
  /// </summary>
  protected static string StripSizeArguments(string storeTypeName)
  {
    int? size;
    int? scale;
    string suffix;
    return ParseTypeSpec(storeTypeName, out suffix, false, false, null, false, out size, out scale);
  }

  /// <summary>
  /// Example: 'varchar(50 char)' returns 'varchar' with size 50, because a trailing 'char' unit is
  /// dropped. 'varchar(max)' gives a null size.
  /// </summary>
  protected static string ParseSingleSize(string storeTypeName, out int? size)
  {
    int? scale;
    string suffix;
    return ParseTypeSpec(storeTypeName, out suffix, false, false, null, true, out size, out scale);
  }

  /// <summary>
  /// Example: 'decimal(10, 2)' returns 'decimal' with size 10 and scale 2. 'decimal(10)' gives size
  /// 10 and a null scale.
  /// </summary>
  protected static string ParseSizeAndPrecision(string storeTypeName, out int? size, out int? scale)
  {
    string suffix;
    return ParseTypeSpec(storeTypeName, out suffix, true, false, null, true, out size, out scale);
  }

  /// <summary>
  /// A name without '(' or one starting with '(' is returned whole, with every output null.
  /// Otherwise the trimmed text before '(' is returned. Arguments are parsed only when
  /// parseArguments is set; a name listed in sizedTypes only gets its suffix read.
  /// </summary>
  protected static string ParseTypeSpec(string storeTypeName, out string suffix, bool parseScale, bool parseTrailingScale, string[] sizedTypes, bool parseArguments, out int? size, out int? scale)
  {
    string storeType = storeTypeName;
    suffix = null;
    size = null;
    scale = null;

    if (!string.IsNullOrEmpty(storeTypeName))
    {
      int openPos = storeTypeName.IndexOf("(");
      if (openPos > 0)
      {
        storeType = storeTypeName.Substring(0, openPos).Trim();
        if (parseArguments
          || (sizedTypes != null
            && sizedTypes.Contains(storeType)))
        {
          int closePos = storeTypeName.IndexOf(")", openPos);
          if (closePos > openPos)
          {
            int endPos = storeTypeName.Length - 1;
            if (parseArguments)
            {
              string arguments = storeTypeName.Substring(openPos + 1, closePos - openPos - 1).Trim();
              if (parseScale)
              {
                int commaPos = arguments.IndexOf(",");
                // A comma at either end of the arguments skips this split. A part that is not an
                // integer leaves its output null.
                if (commaPos > 0 && commaPos < arguments.Length - 1)
                {
                  string sizeText = arguments.Substring(0, commaPos).Trim();
                  string scaleText = arguments.Substring(commaPos + 1).Trim();
                  int number;
                  if (int.TryParse(sizeText, out number))
                    size = number;
                  if (int.TryParse(scaleText, out number))
                    scale = number;
                }
              }
              // Runs whenever the comma form gave no size, including when parseScale is off. In
              // that case '10,2' fails to parse and size stays null.
              if (size is null)
              {
                if (arguments.EndsWith("char"))
                  arguments = arguments.Substring(0, arguments.Length - "char".Length).Trim();

                int parsedSize;
                if (int.TryParse(arguments, out parsedSize))
                  size = parsedSize;
              }
            }

            // Handles an optional second parenthesized group: its integer becomes the scale, and
            // its '(' ends the suffix range.
            if (parseTrailingScale && scale is null)
            {
              int secondOpenPos = storeTypeName.IndexOf("(", closePos);
              if (secondOpenPos > 0)
              {
                endPos = secondOpenPos;
                if (parseArguments)
                {
                  int secondClosePos = storeTypeName.IndexOf(")", secondOpenPos);
                  if (secondClosePos > secondOpenPos)
                  {
                    string trailingScaleText = storeTypeName.Substring(secondOpenPos + 1, secondClosePos - secondOpenPos - 1).Trim();
                    int trailingScale;
                    if (int.TryParse(trailingScaleText, out trailingScale))
                      scale = trailingScale;
                  }
                }
              }
            }

            // Text after ')' becomes the suffix, so 'int(11) unsigned' yields 'unsigned'. With
            // nothing after ')', as in 'decimal(10, 2)', suffix stays null.
            int suffixPos = closePos + 1;
            if (suffixPos < endPos)
              suffix = storeTypeName.Substring(suffixPos, endPos - suffixPos + 1).Trim();
          }
        }
      }
    }

    return storeType;
  }

  /// <summary>
  /// A null column gives an empty string. Otherwise the column's default SQL type is used unless
  /// storeType is given. For String and Binary kinds, a positive max length is appended when the
  /// text has no '(' yet and SupportsSizedType accepts it, so 'varchar' with max length 50 becomes
  /// 'varchar(50)'.
  /// </summary>
  protected virtual string BuildColumnType(ColumnDefinition column, bool flag, string storeType)
  {
    string text = string.Empty;
    if (column == null)
      return text;

    text = column.GetDefaultSql();
    PrimitiveTypeKind typeKind = column.GetTypeKind();

    if (!string.IsNullOrEmpty(storeType))
      text = storeType;

    switch (typeKind)
    {
      case PrimitiveTypeKind.String:
      case PrimitiveTypeKind.Binary:
        if (!string.IsNullOrEmpty(text)
          && !text.Contains("(")
          && column.GetMaxLength().HasValue)
        {
          int maxLength = column.GetMaxLength().GetValueOrDefault();
          if (maxLength > 0
            && SupportsSizedType(text))
            return text + "(" + maxLength.ToString(CultureInfo.InvariantCulture) + ")";
        }
      break;
    }

    return text;
  }

  /// <summary>
  /// The size goes into the store name, so 'nvarchar' with size 20 becomes 'nvarchar(20)'.
  /// </summary>
  protected BaseTypeMapping CreateStringMapping(string storeType, bool unicode, bool fixedLength, int? size, int dbType)
  {
    if (size.HasValue)
      storeType = storeType + "(" + size.Value.ToString(CultureInfo.InvariantCulture) + ")";

    return CreateMapping(storeType, typeof(string), dbType);
  }

  protected virtual BaseTypeMapping CreateDateTimeMapping(string storeType, byte? precision, int dbType)
  {
    return CreateMapping(storeType, typeof(DateTime), dbType);
  }

  protected virtual BaseTypeMapping CreateDateTimeOffsetMapping(string storeType, byte? precision, int dbType)
  {
    return CreateMapping(storeType, typeof(DateTimeOffset), dbType);
  }

  protected BaseTypeMapping CreateBinaryMapping(string storeType, bool fixedLength, int? size, int dbType)
  {
    if (size.HasValue)
      storeType = storeType + "(" + size.Value.ToString(CultureInfo.InvariantCulture) + ")";

    return CreateMapping(storeType, typeof(byte[]), dbType);
  }

  /// <summary>
  /// Precision 18 with scale 4 gives 'decimal(18,4)', and precision alone gives 'decimal(18)'. A
  /// scale without a precision is dropped.
  /// </summary>
  protected BaseTypeMapping CreateDecimalMapping(string storeType, byte? precision, byte? scale, int dbType)
  {
    if (precision.HasValue)
    {
      if (scale.HasValue)
        storeType = storeType + "(" + precision.Value.ToString(CultureInfo.InvariantCulture) + "," + scale.Value.ToString(CultureInfo.InvariantCulture) + ")";
      else
        storeType = storeType + "(" + precision.Value.ToString(CultureInfo.InvariantCulture) + ")";
    }

    return CreateMapping(storeType, typeof(decimal), dbType);
  }

  /// <summary>
  /// This code is passed as the size argument when StringMapping searches for a String-kind
  /// mapping.
  /// </summary>
  internal virtual int DefaultStoreTypeCode
  {
    get { return 0; }
  }

  /// <summary>
  /// The base returns 0 for every name; ProviderTypeMappingSource overrides it with DbType codes.
  /// </summary>
  internal virtual int GetStoreTypeCode(string storeType)
  {
    return 0;
  }

  /// <summary>
  /// Reports the Default kind; overrides can report a specific kind alongside the code.
  /// </summary>
  internal virtual int GetStoreTypeCodeWithKind(string storeType, out PrimitiveTypeKind kind)
  {
    kind = PrimitiveTypeKind.Default;
    return GetStoreTypeCode(storeType);
  }

  protected static NotSupportedException CreateNotSupportedException(string typeName)
  {
    return new NotSupportedException(string.Format("The underlying provider does not support the type '{0}'.", typeName));
  }

  internal ProviderVersionBase Storage { get; private set; }

  /// <summary>
  /// Reading this builds and caches the storage name on first access.
  /// </summary>
  internal string StorageName
  {
    get { return Storage.Name; }
  }
}

/// <summary>
/// Version info for a fixed token. Validation accepts any version, and the same token is returned
/// whether or not the unversioned option is set, so Name always equals the token.
/// </summary>
internal class TokenVersionInfo : ProviderVersionBase
{
  private string token;

  /// <summary>
  /// The base version is 0.0, so VersionText for this class is '0.0'.
  /// </summary>
  public TokenVersionInfo(string token) : base(new Version(0, 0))
  {
    Guard.ThrowIfNullOrWhiteSpace(token, "token");
    this.token = token;
  }

  protected override string GetToken()
  {
    return token;
  }

  protected override string ResolveToken(Version version)
  {
    return token;
  }

  protected override void ValidateVersion(Version version)
  {
  }
}

}
