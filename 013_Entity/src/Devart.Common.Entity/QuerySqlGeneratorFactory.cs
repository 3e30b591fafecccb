/*
 * Creates a new LimitAwareSqlGenerator for each query, passing the stored dependencies, the type
 * mapping source and that source's Storage.
 */
using Microsoft.EntityFrameworkCore.Query;
using Microsoft.EntityFrameworkCore.Storage;

namespace Devart.Common.Entity
{
  internal class QuerySqlGeneratorFactory : IQuerySqlGeneratorFactory
  {
    private QuerySqlGeneratorDependencies dependencies;
    private MappingSourceBase sqlTypeMappingSource;

    public QuerySqlGeneratorFactory(QuerySqlGeneratorDependencies dependencies, IRelationalTypeMappingSource typeMapper)
      : base()
    {
      Guard.ThrowIfNull(dependencies, "dependencies");
      Guard.ThrowIfNull(typeMapper, "typeMapper");

      this.dependencies = dependencies;
      // The cast requires the registered relational type mapping source to be a MappingSourceBase;
      // any other implementation makes this constructor throw InvalidCastException.
      sqlTypeMappingSource = (MappingSourceBase)typeMapper;
    }

    public QuerySqlGenerator Create()
    {
      return new LimitAwareSqlGenerator(dependencies, sqlTypeMappingSource, sqlTypeMappingSource.Storage);
    }
  }
}
