/*
 * Schema filter whose WHERE text holds only table conditions. IncludeSchemaInFilter is cleared, so
 * BuildSchemaFilter's empty schema column and GetSchemaValue are not written into the clause.
 */
namespace Devart.Common.Entity
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member

	internal class EmptySchemaFilter : SchemaFilter
	{
		#region Constructors

		public EmptySchemaFilter()
			: base()
		{
			IncludeSchemaInFilter = false;
		}

		#endregion

		#region Methods

		internal override string GetSchemaValue()
		{
			return "";
		}

		public string BuildSchemaFilter(string p_tableColumn)
		{
			return BuildWhereClause(string.Empty, p_tableColumn);
		}

		#endregion
	}

#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
