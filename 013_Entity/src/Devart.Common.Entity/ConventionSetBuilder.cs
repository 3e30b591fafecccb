/*
 * Builds conventions with EF Core's relational convention set builder as is; the subclass only
 * forwards both dependency sets to the base.
 */
using Microsoft.EntityFrameworkCore.Metadata.Conventions.Infrastructure;

namespace Devart.Common.Entity
{
  internal class ConventionSetBuilder : RelationalConventionSetBuilder
  {
    public ConventionSetBuilder(ProviderConventionSetBuilderDependencies dependencies, RelationalConventionSetBuilderDependencies relationalDependencies)
      : base(dependencies, relationalDependencies)
    {
    }
  }
}
