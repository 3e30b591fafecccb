/*
 * Extends the EF Core relational type mapping with a primitive kind and an integer type code. It
 * sends the three EF Core Clone overloads to CloneWith methods that subclasses supply, so a clone
 * keeps its subclass type and this extra state. The first constructor works out the kind from the
 * CLR type. The second is used when rebuilding from EF parameters. The interface size accessors
 * read and write DatabaseSpecificType.
 */
namespace Devart.Common.Entity
{
  using System;
  using Microsoft.EntityFrameworkCore.Storage;
  using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

  internal abstract partial class BaseTypeMapping : RelationalTypeMapping, IPrimitiveTypeMapping
  {
    private PrimitiveTypeKind primitiveTypeKindValue;

    protected BaseTypeMapping(string storeType, Type type, int databaseSpecificType)
      : base(storeType, type, new System.Data.DbType?(), false, new int?())
    {
      this.PrimitiveTypeKind = ClrTypeHelper.GetPrimitiveKind(type);
      this.DatabaseSpecificType = databaseSpecificType;
    }

    protected BaseTypeMapping(RelationalTypeMappingParameters parameters, PrimitiveTypeKind primitiveTypeKind, int databaseSpecificType)
      : base(parameters)
    {
      this.PrimitiveTypeKind = primitiveTypeKind;
      this.DatabaseSpecificType = databaseSpecificType;
    }

    public override RelationalTypeMapping Clone(string storeType, int? size) => this.CloneWithStoreType(storeType, size);

    public override CoreTypeMapping Clone(ValueConverter converter) => this.CloneWithValueConverter(converter);

    protected override RelationalTypeMapping Clone(RelationalTypeMappingParameters parameters) => this.CloneWithParameters(parameters);

    public int DatabaseSpecificType { get; set; }

    PrimitiveTypeKind IPrimitiveTypeMapping.GetPrimitiveTypeKind() => this.primitiveTypeKindValue;

    void IPrimitiveTypeMapping.SetPrimitiveTypeKind(PrimitiveTypeKind value) => this.primitiveTypeKindValue = value;

    /// <summary>
    /// The size reported through the interface is the type code itself, so setting a size
    /// overwrites the code.
    /// </summary>
    int IPrimitiveTypeMapping.GetPrimitiveTypeSize() => this.DatabaseSpecificType;

    void IPrimitiveTypeMapping.SetPrimitiveTypeSize(int value) => this.DatabaseSpecificType = value;
  }
}
