using Microsoft.EntityFrameworkCore.Query;

namespace Devart.Common.Entity
{
  internal class MethodCallTranslatorProvider : RelationalMethodCallTranslatorProvider
  {
    public MethodCallTranslatorProvider(RelationalMethodCallTranslatorProviderDependencies dependencies)
      : base(dependencies)
    {
    }
  }
}
