/*
 * Extension methods that get and set TableModel.SchemaName; DatabaseSchemaReader.LoadColumns reads
 * it to build its filter.
 */
using Microsoft.EntityFrameworkCore.Scaffolding.Metadata;

namespace Devart.Common.Entity.Design
{
	internal static class TableSchemaExtensions
	{
		#region Methods
		public static void SetSchemaName(this TableModel p_table, string p_schema_name)
		{
			p_table.SchemaName = p_schema_name;
		}

		public static string GetSchemaName(this TableModel p_table)
		{
			return p_table.SchemaName;
		}
		#endregion
	}
}
