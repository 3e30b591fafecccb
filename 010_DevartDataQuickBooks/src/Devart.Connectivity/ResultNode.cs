using System.Collections.Generic;
using System.Data;

namespace Devart.Connectivity
{
	// A column of a result read from the service: the table column it comes from, or the COUNT(*) of a query.
	internal sealed class ResultNode
	{
		public string Name { get; set; }

		public string ColumnName { get; set; }

		public DbType DbType { get; set; }

		public bool IsCount { get; set; }

		public ColumnMetadata Column { get; set; }
	}

	internal sealed class ResultNodeCollection : List<ResultNode>
	{
	}

	internal static class ResultNodeFactory
	{
		public static ResultNodeCollection Create(IEnumerable<ColumnMetadata> columns)
		{
			ResultNodeCollection nodes = new ResultNodeCollection();
			foreach (ColumnMetadata column in columns)
				nodes.Add(new ResultNode { Name = column.GetName(), ColumnName = column.GetName(), DbType = column.GetDbType(), Column = column });
			return nodes;
		}
	}
}
