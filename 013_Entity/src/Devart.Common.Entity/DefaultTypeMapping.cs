/*
 * A fallback mapping with store type "default_" plus the CLR type name and code 0. Its clone
 * methods return the same instance, so requests for another store type, size or converter are
 * ignored. Setting a primitive kind can change the CLR type it reports.
 */
namespace Devart.Common.Entity
{
  using System;
  using System.Data.Common;
  using Microsoft.EntityFrameworkCore.Storage;
  using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

  internal class DefaultTypeMapping : BaseTypeMapping
  {
    private Type clrType;

    public DefaultTypeMapping(Type type)
      : base("default_" + type.Name, type, 0)
    {
    }

    protected override BaseTypeMapping CloneWithParameters(RelationalTypeMappingParameters parameters) => this;

    protected override BaseTypeMapping CloneWithStoreType(string storeType, int? size) => this;

    protected override BaseTypeMapping CloneWithValueConverter(ValueConverter converter) => this;

    public override PrimitiveTypeKind GetPrimitiveTypeKind() => base.PrimitiveTypeKind;

    public override void SetPrimitiveTypeKind(PrimitiveTypeKind value)
    {
      if (base.PrimitiveTypeKind == value)
        return;
      // Enum and Dictionary kinds leave the reported CLR type alone.
      if (value != PrimitiveTypeKind.Enum && value != PrimitiveTypeKind.Dictionary)
      {
        Type type = ClrTypeHelper.ToClrType(value);
        // The replacement is skipped when the current type already unwraps to the kind's type, so
        // a nullable such as int? stays int? for an int kind.
        if (this.clrType == null || type != ClrTypeHelper.UnwrapNullable(this.clrType))
          this.clrType = type;
      }
      base.PrimitiveTypeKind = value;
    }

    /// <summary>
    /// Until a kind is set, this returns the type given to the constructor.
    /// </summary>
    public override Type ClrType => this.clrType ?? base.ClrType;
  }
}
