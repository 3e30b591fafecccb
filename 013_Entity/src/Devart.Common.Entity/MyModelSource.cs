/*
 * Abstract ModelSource whose GetModel forwards unchanged to the Entity Framework Core base,
 * leaving model building and caching to ModelSource.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Conventions.Infrastructure;

namespace Devart.Common.Entity
{
  internal abstract class MyModelSource : ModelSource
  {
    public MyModelSource(ModelSourceDependencies dependencies) : base(dependencies)
    {
    }

    public override IModel GetModel(DbContext context, IConventionSetBuilder conventionSetBuilder)
    {
      return base.GetModel(context, conventionSetBuilder);
    }
  }
}
