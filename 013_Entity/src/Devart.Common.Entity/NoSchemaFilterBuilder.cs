/*
 * Schema filter builder that leaves out the schema condition, so its filters test table names
 * only.
 */
namespace Devart.Common.Entity
{
  internal class NoSchemaFilterBuilder : SchemaFilterBuilder
  {
    public NoSchemaFilterBuilder()
    {
      includeSchema = false;
    }

    internal override string GetSchemaName()
    {
      return "";
    }

    public string BuildTableFilter(string tableNameFilter)
    {
      return BuildFilter(string.Empty, tableNameFilter);
    }
  }
}
