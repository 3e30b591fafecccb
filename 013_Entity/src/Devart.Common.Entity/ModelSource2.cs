/*
 * Uses EF Core's model source unchanged; the subclass only forwards its dependencies.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Devart.Common.Entity
{
  internal class ModelSource2 : ModelSource
  {
    public ModelSource2(ModelSourceDependencies dependencies)
      : base(dependencies)
    {
    }
  }
}
