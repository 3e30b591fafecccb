/*
 * Base reader for JSON results that arrive in pages. In FetchPage, subclasses fill _rows,
 * _currentRowCount and _moreRowsExist; in GetToken, they map a column ordinal to a token of the
 * current row. This class walks the rows and fetches the next page when one is used up. It
 * converts each token to the CLR type that the column's DbType maps to.
 */
using System;
using System.Data;
using System.Globalization;
using Devart.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Devart.Connectivity
{
	// Reads the JSON rows that the service returns, a page at a time, as the columns of _schemaTable.
	internal abstract class StoredDataAdapter : SqlShimDataReader
	{
		protected readonly ResultNodeCollection _schemaTable;
		protected JArray _rows;
		protected JObject _data;
		protected int _currentRowCount;
		protected bool _moreRowsExist;
		protected int _recordsAffected;
		private int position = -1;
		private bool closed;

		protected StoredDataAdapter(ResultNodeCollection schemaTable, int recordsAffected, object owner)
		{
			_schemaTable = schemaTable;
			_recordsAffected = recordsAffected;
		}

		// Reads the first page.
		protected void Fill()
		{
			FetchPage();
			// Leaves the cursor before the first row, so the first Read returns row 0.
			position = -1;
		}

		protected abstract bool FetchPage();

		protected abstract JToken GetToken(int ordinal);

		public override bool Read()
		{
			while (true)
			{
				// When the page is used up and more rows exist, the loop fetches again; a page
				// that comes back empty is passed over by going round once more.
				if (_rows != null && position + 1 < _currentRowCount)
				{
					_data = (JObject)_rows[++position];
					return true;
				}
				_data = null;
				if (!_moreRowsExist)
					return false;
				// Reset because the new page's rows start again at index 0 of _rows.
				position = -1;
				FetchPage();
			}
		}

		public override int FieldCount
		{
			get { return _schemaTable.Count; }
		}

		public override bool IsClosed
		{
			get { return closed; }
		}

		public override int RecordsAffected
		{
			get { return _recordsAffected; }
		}

		public override bool HasRows
		{
			get { return _currentRowCount > 0; }
		}

		internal override ColumnMetadata GetColumnMetadata(int ordinal)
		{
			return _schemaTable[ordinal].Column;
		}

		public override string GetName(int ordinal)
		{
			return _schemaTable[ordinal].Name;
		}

		public override Type GetFieldType(int ordinal)
		{
			return Sql.SqlTypeMapper.ToClrType(_schemaTable[ordinal].DbType);
		}

		public override object GetValue(int ordinal)
		{
			if (_data == null)
				throw new InvalidOperationException("No current row.");
			JToken token = GetToken(ordinal);
			// A missing token, JSON null and a value holding null all read as DBNull.
			if (token == null || token.Type == JTokenType.Null || token is JValue && ((JValue)token).Value == null)
				return DBNull.Value;
			Type type = GetFieldType(ordinal);
			if (type == typeof(DateTime))
				return GetDateTime(ordinal);
			if (type == typeof(string))
				return token.Type == JTokenType.String ? (string)token : token is JValue ? Convert.ToString(((JValue)token).Value, CultureInfo.InvariantCulture) : token.ToString(Formatting.None);
			return Convert.ChangeType(((JValue)token).Value, type, CultureInfo.InvariantCulture);
		}

		public override DateTime GetDateTime(int ordinal)
		{
			return ConvertToDateTime(ordinal);
		}

		protected DateTime ConvertToDateTime(int ordinal)
		{
			string text = (string)GetToken(ordinal);
			// Text without a T is a plain date read as yyyy-MM-dd; text with a T is a timestamp,
			// converted to UTC through its offset.
			if (text.IndexOf('T') < 0)
				return DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture);
			return DateTimeOffset.Parse(text, CultureInfo.InvariantCulture).UtcDateTime;
		}

		protected void DisposeManaged(bool disposing)
		{
			// Marks the reader closed and drops the page before the base class disposes.
			closed = true;
			_rows = null;
			_data = null;
			base.Dispose(disposing);
		}

		public override void Close()
		{
			closed = true;
		}
	}
}
