/*
 * Registers EF Core's migrations annotation provider under this provider's own type, only
 * forwarding its dependencies to the base.
 */
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Devart.Common.Entity.Migrations
{
  internal class MigrationsAnnotationProvider2 : MigrationsAnnotationProvider
  {
    public MigrationsAnnotationProvider2(MigrationsAnnotationProviderDependencies dependencies)
      : base(dependencies)
    {
    }
  }
}
