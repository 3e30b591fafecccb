/*
 * Uses EF Core's relational member translator provider with its default translators only, adding
 * none of its own.
 */
using Microsoft.EntityFrameworkCore.Query;

namespace Devart.Common.Entity
{
  internal class MemberTranslatorProvider : RelationalMemberTranslatorProvider
  {
    public MemberTranslatorProvider(RelationalMemberTranslatorProviderDependencies dependencies)
      : base(dependencies)
    {
    }
  }
}
