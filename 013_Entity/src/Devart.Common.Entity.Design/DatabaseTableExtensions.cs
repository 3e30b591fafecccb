/*
 * Extension methods that read and write a scaffolded DatabaseTable's Schema property directly,
 * with no checks or changes to the value.
 */
using Microsoft.EntityFrameworkCore.Scaffolding.Metadata;

namespace Devart.Common.Entity.Design
{
  internal static class DatabaseTableExtensions
  {
    public static void SetSchema(this DatabaseTable table, string schema)
    {
      table.Schema = schema;
    }
    public static string GetSchema(this DatabaseTable table)
    {
      return table.Schema;
    }
  }
}
