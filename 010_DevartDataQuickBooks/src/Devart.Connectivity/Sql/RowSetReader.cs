/*
 * Exposes a RowSet as a forward-only data reader. A cursor starts before the first row, each Read
 * advances it, and values come straight from the row arrays, with null turned into DBNull.
 */
using System;

namespace Devart.Connectivity.Sql
{
	// Reads the rows of a RowSet.
	internal sealed class RowSetReader : Devart.Data.SqlShimDataReader
	{
		private readonly RowSet rows;
		private readonly int recordsAffected;
		/// <summary>
		/// Starts at -1, so the first Read moves to row 0.
		/// </summary>
		private int position = -1;
		private bool closed;

		public RowSetReader(RowSet rows, int recordsAffected = -1)
		{
			this.rows = rows;
			this.recordsAffected = recordsAffected;
		}

		public override bool Read()
		{
			// The cursor keeps moving past the end, so every later Read also returns false.
			return ++position < rows.Rows.Count;
		}

		public override int FieldCount
		{
			get { return rows.Names.Count; }
		}

		public override bool HasRows
		{
			get { return rows.Rows.Count > 0; }
		}

		public override bool IsClosed
		{
			get { return closed; }
		}

		public override int RecordsAffected
		{
			get { return recordsAffected; }
		}

		public override string GetName(int ordinal)
		{
			return rows.Names[ordinal];
		}

		public override Type GetFieldType(int ordinal)
		{
			return rows.Types[ordinal];
		}

		public override object GetValue(int ordinal)
		{
			if (position < 0 || position >= rows.Rows.Count)
				throw new InvalidOperationException("No current row.");
			// A stored null becomes DBNull, the reader form of SQL NULL.
			return rows.Rows[position][ordinal] ?? DBNull.Value;
		}

		public override void Close()
		{
			closed = true;
		}
	}
}
