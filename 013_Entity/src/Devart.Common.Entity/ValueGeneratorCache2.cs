/*
 * Caches value generators with EF Core's default cache; the subclass only forwards its
 * dependencies.
 */
using Microsoft.EntityFrameworkCore.ValueGeneration;

namespace Devart.Common.Entity
{
  internal class ValueGeneratorCache2 : ValueGeneratorCache
  {
    public ValueGeneratorCache2(ValueGeneratorCacheDependencies dependencies)
      : base(dependencies)
    {
    }
  }
}
