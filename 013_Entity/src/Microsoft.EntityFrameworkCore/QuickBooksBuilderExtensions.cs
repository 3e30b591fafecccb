namespace Microsoft.EntityFrameworkCore
{
  using Devart.Common.Entity;
  using Microsoft.EntityFrameworkCore.Infrastructure;
  using Devart.Data.QuickBooks.Entity;
  using System.Data.Common;
  using System.Linq.Expressions;

  /// <summary>
  /// Extension methods for <see cref="EntityTypeBuilder"/> and <see cref="EntityTypeBuilder{TEntity}"/> for QuickBooks
  /// database-specific metadata.
  /// </summary>
  public static class QuickBooksEntityTypeBuilderExtensions
  {
    /// <summary>
    /// Configures the table that the entity maps to when targeting a relational database.
    /// </summary>
    /// <param name="builder">The builder for the entity.</param>
    /// <param name="name">The name of the table.</param>
    /// <returns>
    /// A builder to further configure the entity.
    /// </returns>
    public static Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder ForQuickBooksToTable(
      [NotNull] this Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder builder,
      [CanBeNull] string name)
    {
      // Only the builder is checked. The name goes through unchanged, including null or empty.
      Guard.ThrowIfNull(builder, "builder");

      builder.Metadata.SetTableName(name);

      // Returns the instance it received. The generic overload relies on this to cast the result
      // back to EntityTypeBuilder<TEntity>.
      return builder;
    }

    /// <summary>
    /// Configures the table that the entity maps to when targeting a relational database.
    /// </summary>
    /// <typeparam name="TEntity"> The entity type being configured. </typeparam>
    /// <param name="builder">The builder for the entity.</param>
    /// <param name="name">The name of the table.</param>
    /// <returns> A builder to further configure the entity. </returns>
    public static Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<TEntity> ForQuickBooksToTable<TEntity> (
        [NotNull] this Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<TEntity> builder,
        [CanBeNull] string name)
              where TEntity : class
              => (Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<TEntity>)ForQuickBooksToTable((Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder) builder, name);
  }

  /// <summary>
  /// Extension methods for <see cref="IndexBuilder"/> for QuickBooks database-specific metadata.
  /// </summary>
  public static class QuickBooksIndexBuilderExtensions
  {
    /// <summary>
    /// Configures the name of the database index when targeting a relational database.
    /// </summary>
    /// <param name="builder">The builder for the index.</param>
    /// <param name="name">The name of the index.</param>
    /// <returns>
    /// A builder to further configure the index.
    /// </returns>
    public static Microsoft.EntityFrameworkCore.Metadata.Builders.IndexBuilder ForQuickBooksHasName(
        [NotNull] this Microsoft.EntityFrameworkCore.Metadata.Builders.IndexBuilder builder,
        [CanBeNull] string name)
    {
      // The name is not validated; null and empty both reach SetName.
      Guard.ThrowIfNull(builder, "builder");

      builder.Metadata.SetName(name);

      // The same instance is returned, which keeps calls chainable on the caller's builder.
      return builder;
    }
  }

  /// <summary>
  /// Extension methods for <see cref="KeyBuilder"/> for QuickBooks database-specific metadata.
  /// </summary>
  public static class QuickBooksKeyBuilderExtensions
  {
    /// <summary>
    /// Configures the name of the database key when targeting a relational database.
    /// </summary>
    /// <param name="builder">The builder for the key.</param>
    /// <param name="name">The name of the key.</param>
    /// <returns>
    /// A builder to further configure the key.
    /// </returns>
    public static Microsoft.EntityFrameworkCore.Metadata.Builders.KeyBuilder ForQuickBooksHasName(
        [NotNull] this Microsoft.EntityFrameworkCore.Metadata.Builders.KeyBuilder builder,
        string name)
    {
      // Only the builder is checked; the name is passed on as given.
      Guard.ThrowIfNull(builder, "builder");

      builder.Metadata.SetName(name);
      return builder;
    }
  }

  /// <summary>
  /// Extension methods for <see cref="PropertyBuilder"/> for QuickBooks database-specific metadata.
  /// </summary>
  public static class QuickBooksPropertyBuilderExtensions
  {
    /// <summary>
    /// Configures the column that the property maps to when targeting a relational database.
    /// </summary>
    /// <param name="builder">The builder for the property.</param>
    /// <param name="name">The name of the column.</param>
    /// <returns>
    /// A builder to further configure the property.
    /// </returns>
    public static Microsoft.EntityFrameworkCore.Metadata.Builders.PropertyBuilder ForQuickBooksHasColumnName(
        [NotNull] this Microsoft.EntityFrameworkCore.Metadata.Builders.PropertyBuilder builder,
        [CanBeNull] string name)
    {
      Guard.ThrowIfNull(builder, "builder");
      // Only an empty name throws ArgumentException; null passes through to SetColumnName.
      Guard.ThrowIfEmpty(name, "name");

      builder.Metadata.SetColumnName(name);

      // Returns the received instance, which the generic overload casts back to
      // PropertyBuilder<TProperty>.
      return builder;
    }

    /// <summary>
    /// Configures the column that the property maps to when targeting a relational database.
    /// </summary>
    /// <typeparam name="TProperty"> The property type being configured. </typeparam>
    /// <param name="builder">The builder for the property.</param>
    /// <param name="name">The name of the column.</param>
    /// <returns> A builder to further configure the property. </returns>
    public static Microsoft.EntityFrameworkCore.Metadata.Builders.PropertyBuilder<TProperty> ForQuickBooksHasColumnName<TProperty>(
        [NotNull] this Microsoft.EntityFrameworkCore.Metadata.Builders.PropertyBuilder<TProperty> builder,
        [CanBeNull] string name)
        => (Microsoft.EntityFrameworkCore.Metadata.Builders.PropertyBuilder<TProperty>)ForQuickBooksHasColumnName((Microsoft.EntityFrameworkCore.Metadata.Builders.PropertyBuilder)builder, name);

    /// <summary>
    /// Configures a QuickBooks column type of a property when targeting a relational database.
    /// </summary>
    /// <param name="builder">The builder for the property.</param>
    /// <param name="type">The column type.</param>
    /// <returns>
    /// A builder to further configure the property.
    /// </returns>
    public static Microsoft.EntityFrameworkCore.Metadata.Builders.PropertyBuilder ForQuickBooksHasColumnType(
        [NotNull] this Microsoft.EntityFrameworkCore.Metadata.Builders.PropertyBuilder builder,
        [CanBeNull] string type)
    {
      Guard.ThrowIfNull(builder, "builder");
      // Only an empty type throws; null passes through to SetColumnType.
      Guard.ThrowIfEmpty(type, "type");

      // QuickBooksTypeMappingSource.GetStoreTypeName reads this value back when picking the store
      // mapping.
      builder.Metadata.SetColumnType(type);

      // The generic overload casts this same instance back to PropertyBuilder<TProperty>.
      return builder;
    }

    /// <summary>
    /// Configures a QuickBooks column type of a property when targeting a relational database.
    /// </summary>
    /// <typeparam name="TProperty"> The property type being configured. </typeparam>
    /// <param name="builder">The builder for the property.</param>
    /// <param name="type">The column type.</param>
    /// <returns> A builder to further configure the property. </returns>
    public static Microsoft.EntityFrameworkCore.Metadata.Builders.PropertyBuilder<TProperty> ForQuickBooksHasColumnType<TProperty>(
        [NotNull] this Microsoft.EntityFrameworkCore.Metadata.Builders.PropertyBuilder<TProperty> builder,
        [CanBeNull] string type)
        => (Microsoft.EntityFrameworkCore.Metadata.Builders.PropertyBuilder<TProperty>)ForQuickBooksHasColumnType((Microsoft.EntityFrameworkCore.Metadata.Builders.PropertyBuilder)builder, type);

    /// <summary>
    /// <para>
    /// Configures the SQL expression that is used by QuickBooks to initialize a column with a default value
    /// when an explicit value is not provided by the <see cref="DbContext"/>.
    /// </para>
    /// <para>
    /// A default value defined by a SQL expression will be used even if a CLR default is configured on the
    /// property. This is because the CLR default will be used to populate the property when the
    /// entity is tracked in the <see cref="DbContext"/>, and will be inserted if that entity
    /// is added to the context. However, if the entity is NOT tracked in the <see cref="DbContext"/>,
    /// then the CLR default will not be set, and QuickBooks will be responsible for generating the
    /// default value.
    /// </para>
    /// </summary>
    /// <param name="builder"> The builder for the property being configured. </param>
    /// <param name="sql"> The SQL expression. </param>
    /// <returns> A builder to further configure the property. </returns>
    public static Microsoft.EntityFrameworkCore.Metadata.Builders.PropertyBuilder ForQuickBooksHasDefaultValueSql(
        [NotNull] this Microsoft.EntityFrameworkCore.Metadata.Builders.PropertyBuilder builder,
        [CanBeNull] string sql)
    {
      Guard.ThrowIfNull(builder, "builder");
      // An empty expression throws ArgumentException; null passes through.
      Guard.ThrowIfEmpty(sql, "sql");

      // Marks the property as generated on add, so an insert without an explicit value leaves the
      // column to the default SQL.
      builder.ValueGeneratedOnAdd();

      builder.Metadata.SetDefaultValueSql(sql);

      // Returns the received instance for the generic overload's cast.
      return builder;
    }

    /// <summary>
    /// <para>
    /// Configures the SQL expression that is used by QuickBooks to initialize a column with a default value
    /// when an explicit value is not provided by the <see cref="DbContext"/>.
    /// </para>
    /// <para>
    /// A default value defined by a SQL expression will be used even if a CLR default is configured on the
    /// property. This is because the CLR default will be used to populate the property when the
    /// entity is tracked in the <see cref="DbContext"/>, and will be inserted if that entity
    /// is added to the context. However, if the entity is NOT tracked in the <see cref="DbContext"/>,
    /// then the CLR default will not be set, and QuickBooks will be responsible for generating the
    /// default value.
    /// </para>
    /// </summary>
    /// <typeparam name="TProperty"> The property type being configured. </typeparam>
    /// <param name="builder"> The builder for the property being configured. </param>
    /// <param name="sql"> The SQL expression. </param>
    /// <returns> A builder to further configure the property. </returns>
    public static Microsoft.EntityFrameworkCore.Metadata.Builders.PropertyBuilder<TProperty> ForQuickBooksHasDefaultValueSql<TProperty>(
        [NotNull] this Microsoft.EntityFrameworkCore.Metadata.Builders.PropertyBuilder<TProperty> builder,
        [CanBeNull] string sql)
        => (Microsoft.EntityFrameworkCore.Metadata.Builders.PropertyBuilder<TProperty>)ForQuickBooksHasDefaultValueSql((Microsoft.EntityFrameworkCore.Metadata.Builders.PropertyBuilder)builder, sql);
  }

  /// <summary>
  /// Extension methods for <see cref="ReferenceCollectionBuilder" />
  /// and <see cref="ReferenceCollectionBuilder{TEntity,TRelatedEntity}" /> for QuickBooks-specific metadata.
  /// </summary>
  public static class QuickBooksReferenceCollectionBuilderExtensions
  {
    /// <summary>
    /// Configures the constraint name for the foreign key when targeting a relational database.
    /// </summary>
    /// <param name="builder"> The builder for the foreign key constraint. </param>
    /// <param name="name">The name of the constraint.</param>
    /// <returns> A builder to further configure the relationship. </returns>
    public static Microsoft.EntityFrameworkCore.Metadata.Builders.ReferenceCollectionBuilder ForQuickBooksHasConstraintName(
        [NotNull] this Microsoft.EntityFrameworkCore.Metadata.Builders.ReferenceCollectionBuilder builder,
        [NotNull] string name)
    {
      Guard.ThrowIfNull(builder, "builder");
      // The name is checked only for being empty; null reaches SetConstraintName.
      Guard.ThrowIfEmpty(name, "name");

      // Metadata here is the foreign key, so the name applies to its constraint.
      builder.Metadata.SetConstraintName(name);

      // Returns the received instance, which the generic overload casts back to its typed builder.
      return builder;
    }

    /// <summary>
    /// Configures the constraint name for the foreign key when targeting a relational database.
    /// </summary>
    /// <typeparam name="TEntity"> The entity type being configured. </typeparam>
    /// <typeparam name="TReferencedEntity"> The other entity type in the relationship. </typeparam>
    /// <param name="builder"> The builder for the foreign key constraint. </param>
    /// <param name="name">The name of the constraint.</param>
    /// <returns> A builder to further configure the relationship. </returns>
    public static Microsoft.EntityFrameworkCore.Metadata.Builders.ReferenceCollectionBuilder<TEntity, TReferencedEntity> ForQuickBooksHasConstraintName<TEntity, TReferencedEntity>(
        [NotNull] this Microsoft.EntityFrameworkCore.Metadata.Builders.ReferenceCollectionBuilder<TEntity, TReferencedEntity> builder,
        [NotNull] string name)
            where TEntity : class
            where TReferencedEntity : class
            => (Microsoft.EntityFrameworkCore.Metadata.Builders.ReferenceCollectionBuilder<TEntity, TReferencedEntity>)ForQuickBooksHasConstraintName((Microsoft.EntityFrameworkCore.Metadata.Builders.ReferenceCollectionBuilder)builder, name);
  }

  /// <summary>
  /// Extension methods for <see cref="ReferenceReferenceBuilder" /> and
  /// <see cref="ReferenceReferenceBuilder{TEntity,TRelatedEntity}" /> for QuickBooks-specific metadata.
  /// </summary>
  public static class QuickBooksReferenceReferenceBuilderExtensions
  {
    /// <summary>
    /// Configures the constraint name for the foreign key when targeting a relational database.
    /// </summary>
    /// <param name="builder"> The builder for the foreign key constraint. </param>
    /// <param name="name">The name of the constraint.</param>
    /// <returns> A builder to further configure the relationship. </returns>
    public static Microsoft.EntityFrameworkCore.Metadata.Builders.ReferenceReferenceBuilder ForQuickBooksHasConstraintName(
        [NotNull] this Microsoft.EntityFrameworkCore.Metadata.Builders.ReferenceReferenceBuilder builder,
        [NotNull] string name)
    {
      Guard.ThrowIfNull(builder, "builder");
      // Same rule as the collection variant: an empty name throws, null passes.
      Guard.ThrowIfEmpty(name, "name");

      builder.Metadata.SetConstraintName(name);

      // The same instance is returned so the generic overload's cast holds.
      return builder;
    }

    /// <summary>
    /// Configures the constraint name for the foreign key when targeting a relational database.
    /// </summary>
    /// <typeparam name="TEntity"> The entity type being configured. </typeparam>
    /// <typeparam name="TReferencedEntity"> The other entity type in the relationship. </typeparam>
    /// <param name="builder"> The builder for the foreign key constraint. </param>
    /// <param name="name">The name of the constraint.</param>
    /// <returns> A builder to further configure the relationship. </returns>
    public static Microsoft.EntityFrameworkCore.Metadata.Builders.ReferenceReferenceBuilder<TEntity, TReferencedEntity> ForQuickBooksHasConstraintName<TEntity, TReferencedEntity>(
        [NotNull] this Microsoft.EntityFrameworkCore.Metadata.Builders.ReferenceReferenceBuilder<TEntity, TReferencedEntity> builder,
        [NotNull] string name)
            where TEntity : class
            where TReferencedEntity : class
            => (Microsoft.EntityFrameworkCore.Metadata.Builders.ReferenceReferenceBuilder<TEntity, TReferencedEntity>)ForQuickBooksHasConstraintName((Microsoft.EntityFrameworkCore.Metadata.Builders.ReferenceReferenceBuilder)builder, name);
  }
}
