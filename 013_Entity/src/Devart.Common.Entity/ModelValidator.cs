/*
 * Validates models with EF Core's relational model validator rules as is, forwarding both
 * dependency sets to the base.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Devart.Common.Entity
{
  internal class ModelValidator : RelationalModelValidator
  {
    public ModelValidator(ModelValidatorDependencies dependencies, RelationalModelValidatorDependencies relationalDependencies)
      : base(dependencies, relationalDependencies)
    {
    }
  }
}
