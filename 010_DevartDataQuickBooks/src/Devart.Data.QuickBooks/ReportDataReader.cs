/*
 * Sends a report request through the gateway and exposes the returned JSON as rows of a
 * FunctionReader. The constructor copies the report name, query string and row flags from a
 * QueryStringBuilder, then calls LoadRows at once, so the request happens during construction.
 * GetRows rebuilds the column set from the JSON's Columns section, then flattens the nested Rows
 * tree into a list of ColData arrays. CreateRow and GetCellValue read cells from that list by
 * position.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Devart.Connectivity;
using Newtonsoft.Json.Linq;

namespace Devart.Data.QuickBooks
{
	class ReportDataReader : FunctionReader
	{
		private IQuickBooksGateway connection;
		private string nameOfRepotr;
		private string qwery;
		private bool headerRows;
		private bool summaryRows;
		private bool noQuery;

		internal ReportDataReader(IQuickBooksGateway connection, QueryStringBuilder query, bool noQuery)
			: base(new ColumnInfoCollection(), 0, null)
		{
			this.connection = connection;
			nameOfRepotr = query.ReportName;
			this.qwery = query.BuildQueryString();
			this.headerRows = query.IncludeHeaderRows;
			this.summaryRows = query.IncludeSummaryRows;
			this.noQuery = noQuery;
			LoadRows();
		}

		protected override bool LoadRows()
		{
			// Cursor state is reset before the request, so a null response leaves an empty reader.
			RowIndex = -1;
			RecordCount = 0;
			Eof = false;
			JObject json = connection.ExecuteRequest(nameOfRepotr, qwery);
			if (json != null)
			{
				temporaryRows = GetRows(json);
				RecordCount = temporaryRows != null ? temporaryRows.Count : 0;
				RowIndex = -1;
				Eof = false;
			}
			return (RecordCount > 0);
		}

		protected override JObject CreateRow()
		{
			JObject row = new JObject();
			// The current row's array is stored under an empty-string key, and GetCellValue reads
			// it back under the same key.
			row.Add("", temporaryRows[RowIndex]);
			return row;
		}

		protected override JToken GetCellValue(int ordinal)
		{
			// Each cell is an object with a "value" member; a missing value or a JSON null is
			// returned as null.
			JToken val = RawRow[""][ordinal]["value"];
			if (val == null || val.Type == JTokenType.Null)
				return null;
			return val;
		}

		private JArray GetRows(JObject json)
		{
			JArray columns = json["Columns"] != null ? json["Columns"]["Column"] as JArray : null;
			if (columns != null && columns.Count > 0)
				FillColumns(columns);
			JArray options = json["Header"] != null ? json["Header"]["Option"] as JArray : null;
			// noDataFlag ends up true only when a NoReportData option exists and its value is
			// false, and rows are collected only in that case. SingleOrDefault throws if that
			// option appears more than once.
			JObject headerRow = options != null ? (JObject)options.SingleOrDefault(x => x["Name"].Value<string>() == "NoReportData") : null;
			bool noDataFlag = (headerRow != null) ? !headerRow["Value"].Value<bool>() : false;
			JArray list = new JArray();
			if (!this.noQuery)                                //!this.noQuery - for the procedure RunReport return metadata anyway, not only in an override.
			{
				if (noDataFlag && json["Rows"] != null)
					GetAllRows((JObject)json["Rows"], list);
			}
			return list;
		}

		/// <summary>
		/// Names each column from its ColTitle, or else the first MetaData value, or else ColType
		/// when that is not String, or else "column". Repeated names get numeric suffixes: three
		/// "Amount" titles become Amount, Amount1 and Amount2. Every column is a read-only,
		/// nullable string of length 100 for Money and 8000 otherwise.
		/// </summary>
		private void FillColumns(JArray columns)
		{
			ColumnInfoCollection columnInfos = new ColumnInfoCollection();
			HashSet<string> names = new HashSet<string>();
			foreach (var column in columns)
			{
				string columnType = column["ColType"] != null ? column["ColType"].Value<string>() : "String";
				string columnName = column["ColTitle"] != null ? column["ColTitle"].Value<string>() : "";
				if (String.IsNullOrEmpty(columnName))
				{
					var meta = column["MetaData"] as JArray;
					if (meta != null && meta.Count > 0)
					{
						columnName = meta[0]["Value"] != null ? meta[0]["Value"].Value<string>() : "";
					}
				}
				if (String.IsNullOrEmpty(columnName) && !columnType.Equals("String", StringComparison.OrdinalIgnoreCase))
					columnName = columnType;
				if (String.IsNullOrEmpty(columnName))
					columnName = "column";
				int counter = 0;
				string temp = columnName;
				while (!names.Add(columnName))
					columnName = temp + (++counter);
				columnInfos.Add(new ColumnInfo { Name = columnName, TableName = nameOfRepotr, DbType = DbType.String, AllowNull = true, IsReadOnly = true, Length = (columnType.ToLower() == "money" ? 100 : 8000), IsKey = false });
			}
			Compile(columnInfos);
		}

		/// <summary>
		/// Walks the Rows object depth-first in document order. Each ColData value is appended as
		/// one row. Nested objects are descended into unless they are Header or Summary sections
		/// excluded by the flags, and arrays are walked element by element.
		/// </summary>
		private void GetAllRows(JObject rows, JArray list)
		{
			foreach (var item in rows)
			{
				if (item.Key.Equals("ColData", StringComparison.OrdinalIgnoreCase))
					list.Add(item.Value);
				else if (item.Value is JObject)
				{
					if ((!item.Key.Equals("Header", StringComparison.OrdinalIgnoreCase) || headerRows) && (!item.Key.Equals("Summary", StringComparison.OrdinalIgnoreCase) || summaryRows))
						GetAllRows((JObject)item.Value, list);
				}
				else if (item.Value is JArray)
				{
					foreach (JObject child in (JArray)item.Value)
						GetAllRows(child, list);
				}
			}
		}
	}
}
