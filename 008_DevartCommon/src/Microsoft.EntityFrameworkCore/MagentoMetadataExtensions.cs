using System.Runtime.CompilerServices;
using Devart.Common.Entity;
using Microsoft.EntityFrameworkCore.Metadata;

namespace Microsoft.EntityFrameworkCore
{
  /// <summary>
  /// Extension methods for <see cref="T:Microsoft.EntityFrameworkCore.Metadata.IModel" />, <see cref="T:Microsoft.EntityFrameworkCore.Metadata.IEntityType" />, <see cref="T:Microsoft.EntityFrameworkCore.Metadata.IProperty" />, <see cref="T:Microsoft.EntityFrameworkCore.Metadata.IKey" />, <see cref="T:Microsoft.EntityFrameworkCore.Metadata.IIndex" />, or <see cref="T:Microsoft.EntityFrameworkCore.Metadata.IForeignKey" />
  /// that allow you to read Magento-specific configuration.
  /// </summary>
  public static class MagentoMetadataExtensions
  {
    /// <summary>Gets the Magento-specific metadata for a model.</summary>
    /// <param name="model">The model.</param>
    /// <returns>The Magento-specific metadata.</returns>
    public static IRelationalModelAnnotations Magento(this IModel model)
        => new RelationalModelAnnotations(fx.a<IModel>(model, nameof(model)));

    /// <summary>Gets the Magento-specific metadata for a model.</summary>
    /// <param name="model">The model.</param>
    /// <returns>The Magento-specific metadata.</returns>
    public static RelationalModelAnnotations Magento(this IMutableModel model)
        => (RelationalModelAnnotations) ((IModel) model).Magento();

    /// <summary>Gets the Magento-specific metadata for an entity type.</summary>
    /// <param name="entityType">The entity type.</param>
    /// <returns>The Magento-specific metadata.</returns>
    public static IRelationalEntityTypeAnnotations Magento(this IEntityType entityType)
        => new RelationalEntityTypeAnnotations(fx.a<IEntityType>(entityType, nameof(entityType)));

    /// <summary>Gets the Magento-specific metadata for an entity type.</summary>
    /// <param name="entityType">The entity type.</param>
    /// <returns>The Magento-specific metadata.</returns>
    public static RelationalEntityTypeAnnotations Magento(this IMutableEntityType entityType)
        => (RelationalEntityTypeAnnotations) ((IEntityType) entityType).Magento();

    /// <summary>Gets the Magento-specific metadata for a property.</summary>
    /// <param name="property">The property.</param>
    /// <returns>The Magento-specific metadata.</returns>
    public static IRelationalPropertyAnnotations Magento(this IProperty property)
        => new RelationalPropertyAnnotations(fx.a<IProperty>(property, nameof(property)));

    /// <summary>
    /// Gets the Magento-specific metadata for a property.
    /// </summary>
    /// <param name="property">The property.</param>
    /// <returns>The Magento-specific metadata.</returns>
    public static RelationalPropertyAnnotations Magento(this IMutableProperty property)
        => (RelationalPropertyAnnotations)((IProperty)property).Magento();

    /// <summary>Gets the Magento-specific metadata for a key.</summary>
    /// <param name="key">The key.</param>
    /// <returns>The Magento-specific metadata.</returns>
    public static IRelationalKeyAnnotations Magento(this IKey key)
        => new RelationalKeyAnnotations(fx.a<IKey>(key, nameof(key)));

    /// <summary>Gets the Magento-specific metadata for a key.</summary>
    /// <param name="key">The key.</param>
    /// <returns>The Magento-specific metadata.</returns>
    public static RelationalKeyAnnotations Magento(this IMutableKey key)
        => (RelationalKeyAnnotations)((IKey)key).Magento();

    /// <summary>Gets the Magento-specific metadata for an index.</summary>
    /// <param name="index">The index.</param>
    /// <returns>The Magento-specific metadata.</returns>
    public static IRelationalIndexAnnotations Magento(this IIndex index)
        => new RelationalIndexAnnotations(fx.a<IIndex>(index, nameof(index)));

    /// <summary>Gets the Magento-specific metadata for an index.</summary>
    /// <param name="index">The index.</param>
    /// <returns>The Magento-specific metadata.</returns>
    public static RelationalIndexAnnotations Magento(this IMutableIndex index)
        => (RelationalIndexAnnotations)((IIndex)index).Magento();

    /// <summary>
    /// Gets the Magento-specific metadata for a foreign key.
    /// </summary>
    /// <param name="foreignKey">The foreign key.</param>
    /// <returns>The Magento-specific metadata.</returns>
    public static IRelationalForeignKeyAnnotations Magento(this IForeignKey foreignKey)
        => new RelationalForeignKeyAnnotations(fx.a<IForeignKey>(foreignKey, nameof(foreignKey)));

    /// <summary>Gets the Magento-specific metadata for a foreign key.</summary>
    /// <param name="foreignKey">The foreign key.</param>
    /// <returns>The Magento-specific metadata.</returns>
    public static RelationalForeignKeyAnnotations Magento(this IMutableForeignKey foreignKey)
        => (RelationalForeignKeyAnnotations)((IForeignKey)foreignKey).Magento();
  }
}
