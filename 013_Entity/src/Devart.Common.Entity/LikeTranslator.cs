/*
 * Plugs into EF Core's method call translation: Translate gets each call and returns null for
 * anything other than the three one-string overloads, which leaves the call untranslated here.
 */
namespace Devart.Common.Entity
{
  using System.Collections.Generic;
  using System.Reflection;
  using System.Text;
  using Microsoft.EntityFrameworkCore.Query;
  using Microsoft.EntityFrameworkCore.Query.SqlExpressions;

  // string.StartsWith/Contains/EndsWith(string) as LIKE: a constant becomes the pattern itself
  // (with ESCAPE only when it holds a wildcard), any other value is escaped by REPLACE and joined to '%' in SQL.
  internal class LikeTranslator : IMethodCallTranslator
  {
    private const char EscapeChar = '\\';

    /// <summary>
    /// Resolved once; methods are compared by reference, so the overloads that take a
    /// StringComparison or a char never match.
    /// </summary>
    private static readonly MethodInfo StartsWithMethod = typeof(string).GetRuntimeMethod(nameof(string.StartsWith), new[] { typeof(string) });
    private static readonly MethodInfo ContainsMethod = typeof(string).GetRuntimeMethod(nameof(string.Contains), new[] { typeof(string) });
    private static readonly MethodInfo EndsWithMethod = typeof(string).GetRuntimeMethod(nameof(string.EndsWith), new[] { typeof(string) });

    private readonly ISqlExpressionFactory factory;

    public LikeTranslator(ISqlExpressionFactory factory)
    {
      this.factory = factory;
    }

    public SqlExpression Translate(SqlExpression instance, MethodInfo method, IReadOnlyList<SqlExpression> arguments)
    {
      LikeType likeType = method == StartsWithMethod ? LikeType.StartsWith : method == ContainsMethod ? LikeType.Contains : method == EndsWithMethod ? LikeType.EndsWith : LikeType.None;
      if (likeType == LikeType.None)
        return null;

      SqlExpression value = arguments[0];
      SqlConstantExpression constant = value as SqlConstantExpression;
      if (constant != null)
      {
        string text = (string)constant.Value;
        // A null search string gives constant false.
        if (text == null)
          return factory.Constant(false);
        bool escaped;
        // Example: StartsWith("a_b") gives pattern "a\_b%" with ESCAPE '\'; StartsWith("ab") gives
        // "ab%" with no ESCAPE clause.
        string pattern = Wrap(Escape(text, out escaped), likeType);
        return factory.Like(instance, factory.Constant(pattern), escaped ? factory.Constant(EscapeChar.ToString()) : null);
      }

      // The escape character is replaced first; replacing it after % and _ would double the
      // backslashes those replacements add.
      foreach (string c in new[] { EscapeChar.ToString(), "%", "_" })
        value = factory.Function("REPLACE", new[] { value, factory.Constant(c), factory.Constant(EscapeChar + c) }, typeof(string), value.TypeMapping);
      SqlExpression percent = factory.Constant("%");
      switch (likeType)
      {
        case LikeType.StartsWith:
          value = factory.Add(value, percent);
          break;
        case LikeType.EndsWith:
          value = factory.Add(percent, value);
          break;
        case LikeType.Contains:
          value = factory.Add(factory.Add(percent, value), percent);
          break;
        default:
          throw ExceptionFactory.UnexpectedLikeType(likeType);
      }
      // Example: EndsWith(column) becomes LIKE '%' + REPLACE(REPLACE(REPLACE(column, '\', '\\'),
      // '%', '\%'), '_', '\_') ESCAPE '\'.
      return factory.Like(instance, value, factory.Constant(EscapeChar.ToString()));
    }

    private static string Wrap(string text, LikeType likeType)
    {
      switch (likeType)
      {
        case LikeType.StartsWith:
          return text + "%";
        case LikeType.EndsWith:
          return "%" + text;
        case LikeType.Contains:
          return "%" + text + "%";
        default:
          throw ExceptionFactory.UnexpectedLikeType(likeType);
      }
    }

    private static string Escape(string text, out bool escaped)
    {
      escaped = false;
      StringBuilder builder = new StringBuilder(text.Length);
      foreach (char c in text)
      {
        // Each wildcard or escape character gets one escape character before it, and the flag
        // decides whether the ESCAPE clause is needed.
        if (c == '%' || c == '_' || c == EscapeChar)
        {
          builder.Append(EscapeChar);
          escaped = true;
        }
        builder.Append(c);
      }
      return builder.ToString();
    }
  }
}
