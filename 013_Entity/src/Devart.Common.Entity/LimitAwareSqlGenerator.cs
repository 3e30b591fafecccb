/*
 * Generates SELECT SQL that expresses row limits as a trailing LIMIT/OFFSET clause instead of TOP,
 * and writes non-null constants as inline SQL literals. GenerateTop is left empty, so nothing is
 * emitted before the column list, and GenerateLimitOffset appends the clause after the rest of the
 * query. VisitSqlConstant picks a literal form from the constant's primitive kind and hands null
 * constants back to the base generator.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Query.SqlExpressions;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Query;

namespace Devart.Common.Entity
{
  internal class LimitAwareSqlGenerator : QuerySqlGenerator
  {
    public LimitAwareSqlGenerator(QuerySqlGeneratorDependencies dependencies, IRelationalTypeMappingSource typeMappingSource, ProviderVersionBase providerVersion) : base(dependencies)
    {
    }

    /// <summary>
    /// Left empty so no TOP clause is written; limits come only from GenerateLimitOffset.
    /// </summary>
    protected override void GenerateTop(SelectExpression selectExpression)
    {
    }

    protected override void GenerateLimitOffset(SelectExpression selectExpression)
    {
      Guard.ThrowIfNull(selectExpression, "selectExpression");
      // Nothing is written when both are null. When only an offset is present, the code writes -1
      // as the limit: Skip(10) alone gives LIMIT -1 OFFSET 10, while Take(5) alone gives LIMIT 5.
      if ((selectExpression.Limit != null) || (selectExpression.Offset != null))
      {
        Sql.AppendLine();
        Sql.Append("LIMIT ");
        if (selectExpression.Limit != null)
          Visit(selectExpression.Limit);
        else
          Sql.Append("-1");

        if (selectExpression.Offset != null)
        {
          Sql.Append(" OFFSET ");
          Visit(selectExpression.Offset);
        }
      }
    }

    protected override Expression VisitSqlConstant(SqlConstantExpression constantExpression)
    {
      if (constantExpression.Value != null)
      {
      // Each case writes the literal itself, skips the base visit, and returns the unchanged input
      // expression.
      switch(ClrTypeHelper.GetPrimitiveKind(constantExpression.Type))
      {
        case PrimitiveTypeKind.String:
          Sql.Append("'");
          // Single quotes are doubled, so O'Brien becomes 'O''Brien'.
          Sql.Append(constantExpression.Value.ToString().Replace("'", "''"));
          Sql.Append("'");
        break;
        case PrimitiveTypeKind.Boolean:
          // Booleans are written as the numbers 1 and 0.
          Sql.Append((bool)constantExpression.Value ? "1" : "0");
        break;
        case PrimitiveTypeKind.DateTime:
        case PrimitiveTypeKind.DateTimeOffset:
          DateTime val;
          
          // Only the DateTime part of a DateTimeOffset is formatted, so the offset does not appear
          // in the literal.
          if (constantExpression.Value is DateTimeOffset)
            val = ((DateTimeOffset)constantExpression.Value).DateTime;
          else
            val = (DateTime)constantExpression.Value;
          
          // Milliseconds appear as a three-digit fraction only when nonzero; otherwise the literal
          // ends at seconds.
          if (val.Millisecond != 0)
            Sql.Append(string.Format("'{0:D4}-{1:D2}-{2:D2}T{3:D2}:{4:D2}:{5:D2}.{6:D3}'", val.Year, val.Month, val.Day, val.Hour, val.Minute, val.Second, val.Millisecond));
          else
            Sql.Append(string.Format("'{0:D4}-{1:D2}-{2:D2}T{3:D2}:{4:D2}:{5:D2}'", val.Year, val.Month, val.Day, val.Hour, val.Minute, val.Second));
        break;
        case PrimitiveTypeKind.Time:
          string value = null;
          // A TimeSpan always gets three millisecond digits, so 1 h 2 min 3.5 s becomes
          // '01:02:03.500'. A DateTime keeps only hours, minutes and seconds.
          if (constantExpression.Value is TimeSpan)
          {
            TimeSpan time = (TimeSpan)constantExpression.Value;
      			value = string.Format("{0:D2}:{1:D2}:{2:D2}.{3:D3}", time.Hours, time.Minutes, time.Seconds, time.Milliseconds);
          } 
          else
            value = ((DateTime)constantExpression.Value).ToString("HH:mm:ss");

          Sql.Append("'").Append(value).Append("'");
        break;
        case PrimitiveTypeKind.Int64:
          long longValue = (long)constantExpression.Value;
          // The numeric kinds use the invariant culture, so the decimal separator is a period
          // whatever the thread culture.
          Sql.Append(longValue.ToString(CultureInfo.InvariantCulture));
        break;
        case PrimitiveTypeKind.Int32:
          int intValue = (int)constantExpression.Value;
          Sql.Append(intValue.ToString(CultureInfo.InvariantCulture));
        break;
        case PrimitiveTypeKind.Int16:
          short shortValue = (short)constantExpression.Value;
          Sql.Append(shortValue.ToString(CultureInfo.InvariantCulture));
        break;
        case PrimitiveTypeKind.Byte:
          byte byteValue = (byte)constantExpression.Value;
          Sql.Append(byteValue.ToString(CultureInfo.InvariantCulture));
        break;
        case PrimitiveTypeKind.SByte:
          sbyte sbyteValue = (sbyte)constantExpression.Value;
          Sql.Append(sbyteValue.ToString(CultureInfo.InvariantCulture));
        break;
        case PrimitiveTypeKind.Decimal:
          decimal decimalValue = (decimal)constantExpression.Value;
          Sql.Append(decimalValue.ToString(CultureInfo.InvariantCulture));
        break;
        case PrimitiveTypeKind.Double:
          double doubleValue = (double)constantExpression.Value;
          Sql.Append(doubleValue.ToString(CultureInfo.InvariantCulture));
        break;
        case PrimitiveTypeKind.Single:
          float singleValue = (float)constantExpression.Value;
          Sql.Append(singleValue.ToString(CultureInfo.InvariantCulture));
        break;
        default:
          // Any other kind is written with the value's own ToString, with no quoting and no
          // culture argument.
          Sql.Append(constantExpression.Value.ToString());
        break;
      }
      return constantExpression;
      }
      else 
      return base.VisitSqlConstant(constantExpression);		
    }
  }
}
