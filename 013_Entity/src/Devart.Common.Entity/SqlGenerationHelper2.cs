/*
 * Changes EF Core's parameter naming to a colon prefix, so "id" becomes ":id"; the StringBuilder
 * overload appends that same string, so both paths give identical names.
 */
using System.Text;
using Microsoft.EntityFrameworkCore.Storage;

namespace Devart.Common.Entity
{
  internal class SqlGenerationHelper2 : RelationalSqlGenerationHelper
  {
    public SqlGenerationHelper2(RelationalSqlGenerationHelperDependencies dependencies)
      : base(dependencies)
    {
    }

    public override string GenerateParameterName(string name)
    {
      return ":" + name;
    }

    public override void GenerateParameterName(StringBuilder builder, string name)
    {
      builder.Append(GenerateParameterName(name));
    }
  }
}
