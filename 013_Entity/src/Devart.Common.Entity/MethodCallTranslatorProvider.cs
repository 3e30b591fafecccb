/*
 * Adds one LikeTranslator, built from the dependencies' SQL expression factory, to the relational
 * method-call translators EF Core consults when turning query method calls into SQL.
 */
using Microsoft.EntityFrameworkCore.Query;

namespace Devart.Common.Entity
{
  internal class MethodCallTranslatorProvider : RelationalMethodCallTranslatorProvider
  {
    public MethodCallTranslatorProvider(RelationalMethodCallTranslatorProviderDependencies dependencies)
      : base(dependencies)
    {
      AddTranslators(new IMethodCallTranslator[] { new LikeTranslator(dependencies.SqlExpressionFactory) });
    }
  }
}
