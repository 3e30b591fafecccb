/*
 * Chooses client-side value generators for properties, after first unwrapping Nullable<T> types to
 * their underlying types.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.EntityFrameworkCore.ValueGeneration.Internal;

namespace Devart.Common.Entity
{
  internal class ValueGeneratorSelector : RelationalValueGeneratorSelector
  {
    public ValueGeneratorSelector(ValueGeneratorSelectorDependencies dependencies)
      : base(dependencies)
    {
    }

    public override ValueGenerator Select(IProperty property, IEntityType entityType)
    {
      return base.Select(property, entityType);
    }

    /// <summary>
    /// Guid properties get temporary GUIDs, and string and byte[] properties get generators built
    /// with true; every other type falls back to the relational base. For example, a Guid? property
    /// unwraps to Guid and takes the first branch.
    /// </summary>
    public override ValueGenerator Create(IProperty property, IEntityType entityType)
    {
      Guard.ThrowIfNull(property, "property");
      Guard.ThrowIfNull(entityType, "entityType");

      var type = ClrTypeHelper.UnwrapNullable(property.ClrType);
      if (type == typeof(Guid))
        return new TemporaryGuidValueGenerator();

      if (type == typeof(string))
        return new StringValueGenerator(true);

      if (type == typeof(byte[]))
        return new BinaryValueGenerator(true);

      return base.Create(property, entityType);
    }
  }
}
