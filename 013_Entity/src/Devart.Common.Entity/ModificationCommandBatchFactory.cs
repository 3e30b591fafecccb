/*
 * Creates EF Core modification command batches: each Create call returns a new
 * ConcurrencyModificationBatch that shares the dependencies, which the constructor checks with
 * Guard.ThrowIfNull before storing.
 */
using Microsoft.EntityFrameworkCore.Update;

namespace Devart.Common.Entity
{
  internal class ModificationCommandBatchFactory : IModificationCommandBatchFactory
  {
    private ModificationCommandBatchFactoryDependencies dependencies;

    public ModificationCommandBatchFactory(ModificationCommandBatchFactoryDependencies dependencies)
      : base()
    {
      Guard.ThrowIfNull(dependencies, "dependencies");

      this.dependencies = dependencies;
    }

    public ModificationCommandBatch Create()
    {
      return new ConcurrencyModificationBatch(dependencies);
    }
  }
}
