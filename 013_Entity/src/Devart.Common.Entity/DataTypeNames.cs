/*
 * Lowercase type names kept as compile-time constants, so all callers compare against the same
 * spelling.
 */
namespace Devart.Common.Entity
{
  internal static class DataTypeNames
  {
    public const string Binary = "binary";
    public const string Boolean = "boolean";
    public const string Byte = "byte";
    public const string Date = "date";
    public const string DateTime = "datetime";
    public const string DateTimeOffset = "datetimeoffset";
    public const string Decimal = "decimal";
    public const string Double = "double";
    public const string Guid = "guid";
    /// <summary>
    /// Integer names follow C# keyword spelling (int, long, short), while boolean and single follow
    /// CLR type names.
    /// </summary>
    public const string Int = "int";
    public const string Long = "long";
    public const string SByte = "sbyte";
    public const string Short = "short";
    public const string Single = "single";
    public const string String = "string";
    public const string Time = "time";
  }
}
