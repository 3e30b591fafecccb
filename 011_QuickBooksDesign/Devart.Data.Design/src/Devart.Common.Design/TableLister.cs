/*
 * Reads the sorted table names of a connection, opening it for the call when it is closed. A
 * connection opened here is closed again in finally, even on error, so its state on return is the
 * same as before.
 */
using System.Collections;
using System.Data;
using System.Data.Common;

namespace Devart.Common.Design
{
	public static class TableLister
	{
		// The names of the connection's tables (GetSchema("Tables"), column "Name"), sorted.
		public static ArrayList GetCommandTableNameItems(DbConnection connection)
		{
			ArrayList items = new ArrayList();
			if (connection == null)
				return items;
			bool wasClosed = connection.State != ConnectionState.Open;
			if (wasClosed)
				connection.Open();
			try
			{
				using (DataTable tables = connection.GetSchema("Tables"))
					foreach (DataRow row in tables.Rows)
						items.Add((string)row["Name"]);
			}
			finally
			{
				if (wasClosed)
					connection.Close();
			}
			items.Sort();
			return items;
		}
	}
}
