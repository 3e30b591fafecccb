namespace Devart.Common.Entity
{
  using Microsoft.EntityFrameworkCore.Storage;
  using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

  internal abstract partial class BaseTypeMapping
  {
    /// <summary>
    /// The property and the virtual Get/Set pair share one field. Overrides of the pair do not
    /// change direct property access.
    /// </summary>
    internal PrimitiveTypeKind PrimitiveTypeKind
    {
      get { return primitiveTypeKindValue; }
      set { primitiveTypeKindValue = value; }
    }

    public virtual PrimitiveTypeKind GetPrimitiveTypeKind() => PrimitiveTypeKind;

    public virtual void SetPrimitiveTypeKind(PrimitiveTypeKind value) => PrimitiveTypeKind = value;

    /// <summary>
    /// Each subclass must return a mapping of its own type.
    /// </summary>
    protected abstract BaseTypeMapping CloneWithParameters(RelationalTypeMappingParameters parameters);

    protected abstract BaseTypeMapping CloneWithStoreType(string storeType, int? size);

    protected abstract BaseTypeMapping CloneWithValueConverter(ValueConverter converter);
  }
}
