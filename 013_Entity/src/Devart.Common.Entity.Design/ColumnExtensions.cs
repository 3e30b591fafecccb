/*
 * Reads and writes scaffolding facets of a DatabaseColumn. Store type and default SQL go straight
 * to the column's properties, while max length, precision, scale and the primary-key ordinal are
 * kept as annotations on the column. Getters return 0 when an annotation is absent, and the
 * ordinal getter can also fall back to the column's position in its table's primary key.
 */
using Microsoft.EntityFrameworkCore.Scaffolding.Metadata;

namespace Devart.Common.Entity.Design
{
  /// <summary>
    /// This type is an implementation detail of the Entity Framework scaffolding component.
    /// It is not subject to the same compatibility standards as public types and may be removed, or have its signature or behavior altered at any time.
    /// </summary>
  internal static class ColumnExtensions
  {
    public static void SetStoreType(this DatabaseColumn column, string storeType)
    {
      column.StoreType = storeType;
    }

    public static string GetStoreType(this DatabaseColumn column)
    {
      return column.StoreType;
    }

    public static void SetDefaultValueSql(this DatabaseColumn column, string value)
    {
      column.DefaultValueSql = value;
    }

    public static string GetDefaultValueSql(this DatabaseColumn column)
    {
      return column.DefaultValueSql;
    }

    public static void SetMaxLength(this DatabaseColumn column, int value)
    {
      column["MaxLength"] = value;
    }

    public static int GetMaxLength(this DatabaseColumn column)
    {
      Microsoft.EntityFrameworkCore.Infrastructure.Annotation annotation = column.FindAnnotation("MaxLength");
      // The stored value must be a boxed int for this cast to succeed; a column with no MaxLength
      // annotation reports 0 rather than null.
      return annotation != null ? (int) annotation.Value : 0;
    }

    public static void RemoveMaxLength(this DatabaseColumn column)
    {
      Microsoft.EntityFrameworkCore.Infrastructure.Annotation annotation = column.FindAnnotation("MaxLength");
      if(annotation != null)
        column.RemoveAnnotation("MaxLength");
    }

    public static void SetPrecision(this DatabaseColumn column, int value)
    {
      column["Precision"] = value;
    }

    public static void SetScale(this DatabaseColumn column, int value)
    {
      column["Scale"] = value;
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1801:Review unused parameters", MessageId = "value")]
    public static void SetOrdinalPlaceholder(this DatabaseColumn column, int value)
    {

    }

    /// <summary>
    /// Annotation name for an explicitly assigned primary-key ordinal, which GetPrimaryKeyOrdinal
    /// reads before it consults the table's key.
    /// </summary>
    private const string PrimaryKeyOrdinalKey = "Devart:PrimaryKeyOrdinal";

    public static void SetPrimaryKeyOrdinal(this DatabaseColumn column, int value)
    {
      column.AddAnnotation(PrimaryKeyOrdinalKey, value);
    }

    public static int GetPrimaryKeyOrdinal(this DatabaseColumn column)
    {
      var primaryKeyOrdinalAnnotation = column.FindAnnotation(PrimaryKeyOrdinalKey);
      if (primaryKeyOrdinalAnnotation != null)
        return System.Convert.ToInt32(primaryKeyOrdinalAnnotation.Value);

      var table = column.Table;
      var pk = table.PrimaryKey;
      if (pk == null || pk.Columns.Count == 0 || !pk.Columns.Contains(column))
        return 0;

      // Ordinals are 1-based: for a key on (Id, Code), Code yields 1 + 1 = 2, while a column
      // outside the key, or a table without one, yields 0.
      return pk.Columns.IndexOf(column) + 1;
    }

    public static void RemovePrimaryKeyOrdinal(this DatabaseColumn column)
    {
      var primaryKeyOrdinalAnnotation = column.FindAnnotation(PrimaryKeyOrdinalKey);
      if(primaryKeyOrdinalAnnotation != null)
        column.RemoveAnnotation(PrimaryKeyOrdinalKey);
    }
  }
}
