using System.ComponentModel;
using System.Data;
using System.Data.Common;

namespace Devart.Common
{
	// A DataTable component that is filled by its select command, with the mapping of the source columns to its own.
	public class DbDataTable : DataTable
	{
		private DataTableMapping tableMapping;

		public DataTableMapping TableMapping
		{
			get { return tableMapping ?? (tableMapping = new DataTableMapping("Table", TableName)); }
			set { tableMapping = value; }
		}

		public IDbCommand SelectCommand { get; set; }
	}
}
