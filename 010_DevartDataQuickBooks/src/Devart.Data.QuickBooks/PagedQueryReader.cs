/*
 * Pages through a QuickBooks query. Each FetchPage writes the current offset and limit into the
 * compiled statement, sends the request through the connection, and passes the QueryResponse to
 * ExtractRows, which subclasses override. The constructor converts the SQL offset and limit to a
 * 1-based start position and a page size capped at MaxRecordsLimit, and maps each result ordinal
 * to its column descriptor. GetToken uses that map to read values from the current JSON row. It
 * follows nested paths and custom fields, and returns array fields as JSON text, expanded through
 * a SingleRowReader over the named sub-table. A query whose only column is a count reads
 * totalCount from the response instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Connectivity;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Devart.Data.QuickBooks
{
  /// <summary>
  /// Provides adapter for reading data from a source.
  /// </summary>
  internal class PagedQueryReader : Connectivity.StoredDataAdapter
  {
    #region Fields

    private ConnectionContext _connection;
    private QuickBooksQueryFormatter _sqlCommand;
    private CompiledStatement _statement;
    /// <summary>
    /// Records still wanted when the query has an explicit limit; -1 means no limit.
    /// </summary>
    private int _allRecordCount;
    /// <summary>
    /// 1-based start position requested by the next page.
    /// </summary>
    private int _inOffset;
    private int _inLimit;
    private Dictionary<int, FieldDescriptor> _apiToColumnInfo;
    private bool _isCountAggregate;
    private RecurringTransactionTable _table;
    /// <summary>
    /// Upper bound on the page size of any single request.
    /// </summary>
    private const int MaxRecordsLimit = 1000;
    /// <summary>
    /// DataType code of object/array columns, whose values are returned as JSON strings.
    /// </summary>
    private const int ObjectDataType = 9;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="PagedQueryReader"/>.
    /// </summary>
    internal PagedQueryReader(DmlCommand sqlCommand, CompiledStatement statement, RecurringTransactionTable table, ConnectionContext connection, ResultNodeCollection resultNodes)
      : base(resultNodes, -1, null)
    {
      _connection = connection;
      _sqlCommand = (QuickBooksQueryFormatter)sqlCommand;
      _statement = statement;
      _table = table;

      _allRecordCount = -1;

      // An offset of -1 means none and starts at position 1; otherwise the 0-based SQL offset
      // becomes 1-based, so offset 10 starts at 11.
      _inOffset = (int)statement.GetParameter(":offset").Value;
      _inLimit = (int)statement.GetParameter(":limit").Value;
      if (_inOffset == -1)
        _inOffset = 1;
      else
        ++_inOffset;
      if (_inLimit == -1)
      {
        _inLimit = MaxRecordsLimit;
      }
      else
      {
        // A limit of 2500 sets the remaining count to 2500 and the first page size to 1000.
        _allRecordCount = _inLimit;
        _inLimit = Math.Min(_allRecordCount, MaxRecordsLimit);
      }

      // A lone count column needs no column map, because GetToken reads totalCount directly.
      if (_schemaTable.Count == 1 && _schemaTable[0].IsCount)
      {
        _isCountAggregate = true;
      }
      else
      {
        _apiToColumnInfo = new Dictionary<int, FieldDescriptor>(_schemaTable.Count);
        for (int i = 0; i < _schemaTable.Count; i++)
          _apiToColumnInfo.Add(i, (FieldDescriptor)table.GetColumn(_schemaTable[i].ColumnName));
      }

      // Runs last, after offset, limit and the column map are set.
      Fill();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PagedQueryReader"/>.
    /// </summary>
    /// <param name="table">Table metadata.</param>
    /// <param name="resultNodes">Result columns.</param>
    internal PagedQueryReader(RecurringTransactionTable table, ResultNodeCollection resultNodes)
      : base(resultNodes, -1, null)
    {
      // This constructor has no connection or statement, so it serves only readers that preload
      // their rows and never request pages, such as SingleRowReader.
      _table = table;

      if (_schemaTable.Count == 1 && _schemaTable[0].IsCount)
      {
        _isCountAggregate = true;
      }
      else
      {
        _apiToColumnInfo = new Dictionary<int, FieldDescriptor>(_schemaTable.Count);
        for (int i = 0; i < _schemaTable.Count; i++)
          _apiToColumnInfo.Add(i, (FieldDescriptor)table.GetColumn(_schemaTable[i].ColumnName));
      }
    }
    #endregion

    protected RecurringTransactionTable GetContext()
    {
      return _table;
    }

    #region IDataReader

    protected override void Dispose(bool isDisposing)
    {
      _sqlCommand = null;
      _apiToColumnInfo = null;
      _connection = null;
      base.DisposeManaged(isDisposing);
    }

    public override DateTime GetDateTime(int ordinal)
    {
      // JSON dates are normalized to UTC. DateTimeOffset and Local values are converted;
      // Unspecified and Utc values keep their ticks and are only relabeled as Utc. Non-date tokens
      // go to the base conversion.
      JToken token = GetToken(ordinal);
      if (token.Type == JTokenType.Date)
      {
        if (((JValue)token).Value is DateTimeOffset)
          return ((DateTimeOffset)token).UtcDateTime;

        if (((DateTime)(JValue)token).Kind == DateTimeKind.Local)
          return ((DateTime)(JValue)token).ToUniversalTime();
        else
          return new DateTime(((DateTime)(JValue)token).Ticks, DateTimeKind.Utc);
      }
      else
      {
        return base.ConvertToDateTime(ordinal);
      }
    }
     
    #endregion

    protected override bool FetchPage()
    {
      JObject queryData = null;

      // The parameters must be written before GetQueryStringUrl builds the URL from the statement.
      _statement.GetParameter(":offset").Value = _inOffset;
      _statement.GetParameter(":limit").Value = _inLimit;

      queryData = _connection.ExecuteRequest(_sqlCommand.GetQueryStringUrl(_statement), _sqlCommand.GetHasInvalidNumber());
      _recordsAffected = -1;
      _rows = queryData != null ? ExtractRows(queryData["QueryResponse"]) : null;
      if (_rows != null)
      {
        string startPosition = (string)(JValue)queryData["QueryResponse"]["startPosition"];
        string maxResults = (string)(JValue)queryData["QueryResponse"]["maxResults"];
        // The next page starts after this one: startPosition 1 with maxResults 1000 gives 1001. A
        // missing startPosition counts as 1.
        _inOffset = (startPosition != null ? int.Parse(startPosition) : 1) +  int.Parse(maxResults);

        _currentRowCount = _rows.Count;
        // With a limit of 2500, pages of 1000 leave 1500, then 500, then 0, and paging stops.
        // Without a limit, a full page is taken as a sign that more rows may follow.
        if (_allRecordCount != -1)
        {
          _allRecordCount -= _currentRowCount;
          _inLimit = Math.Min(_allRecordCount, MaxRecordsLimit);
          _moreRowsExist = _allRecordCount > 0;
        }
        else 
          _moreRowsExist = _currentRowCount >= _inLimit;
      }
      else
      {
        if (_isCountAggregate)
        {
          // A count query yields no row array, so the whole QueryResponse becomes the single row
          // that GetToken reads totalCount from.
          _rows = new JArray(queryData["QueryResponse"]);
          _currentRowCount = 1;
        }
        else
          _currentRowCount = 0;
        _moreRowsExist = false;
      }
      return _currentRowCount > 0;
    }

    protected virtual JArray ExtractRows(JToken queryData)
    {
      if (queryData != null)
      {
        // The default takes the array named after the table, or "RecurringTransaction" for
        // recurring tables.
        string queryResult = GetContext().IsRecurring() ? "RecurringTransaction" : GetContext().Name;
        return (JArray)queryData[queryResult];
      }

      return null;
    }

    protected override JToken GetToken(int ordinal)
    {
      // Lookup order: object columns (nested or top-level), then sub-field paths, then custom
      // fields, then "*" columns read by column name, and finally the API name.
      if (_isCountAggregate)
      {
        return _data["totalCount"];
      }
      else
      {
        if (_apiToColumnInfo[ordinal].DataType == ObjectDataType)
        {
          if (_apiToColumnInfo[ordinal].IsSubField)
          {
            JToken tokenOffset = GetSubToken(_apiToColumnInfo[ordinal], _data);
            return GetToken(_apiToColumnInfo[ordinal], (JArray)tokenOffset);
          }
          else
          {
            return GetToken(_apiToColumnInfo[ordinal], (JArray)
              _data[_apiToColumnInfo[ordinal].ApiName == "*" ? _apiToColumnInfo[ordinal].GetName() : _apiToColumnInfo[ordinal].ApiName]);
          }
        }
        else if (_apiToColumnInfo[ordinal].IsSubField)
        {
          return GetSubToken(_apiToColumnInfo[ordinal], _data);
        }
        else if (_apiToColumnInfo[ordinal].IsCustomField)
        {
          return GetCustomToken(_apiToColumnInfo[ordinal], (JArray)_data["CustomField"]);
        }
        else if (_apiToColumnInfo[ordinal].ApiName == "*")
        {
          return _data[_apiToColumnInfo[ordinal].GetName()];
        }

        return _data[_apiToColumnInfo[ordinal].ApiName];
      }
    }

    private JToken GetCustomToken(FieldDescriptor qbSqlColumn, JArray value)
    {
      if (value == null || value.Count == 0)
        return null;

      // SingleOrDefault throws if more than one custom field shares the DefinitionId.
      var jsonValue = value.Children().SingleOrDefault(x => (string)x["DefinitionId"] == qbSqlColumn.CustomFieldId) as JObject;
      if (jsonValue != null)
        return jsonValue["StringValue"];

      return null;
    }
    
    private JToken GetSubToken(FieldDescriptor qbSqlColumn, JObject value)
    {
      // Walks ParentNodes from the row, and any missing step yields null: parents ["A","B"] with
      // child "C" read row["A"]["B"]["C"].
      JToken token = value;

      foreach (string parentNode in qbSqlColumn.ParentNodes)
      {
        token = token[parentNode];
        if (token == null)
          return null;
      }

      return token[qbSqlColumn.ChildFieldName];
    }

    protected bool IsObjectField(int ordinal)
    {
      return _apiToColumnInfo[ordinal].DataType == ObjectDataType;
    }

    private string GetToken(FieldDescriptor qbSqlColumn, JArray jsonValue)
    {
      // An empty ArrayObject or a numeric one returns the array as compact JSON. A name that is
      // not a known table returns null. Otherwise each element is re-read through a
      // SingleRowReader over every sub-table column.
      if (jsonValue == null || jsonValue.Count == 0)
        return null;

      int field = 16;

      if (string.IsNullOrEmpty(qbSqlColumn.ArrayObject) || int.TryParse(qbSqlColumn.ArrayObject, out field))
        return jsonValue.ToString(Formatting.None);

      RecurringTransactionTable subTable = null;
      if (qbSqlColumn.Metadata.Tables.Contains(qbSqlColumn.ArrayObject))
        subTable = (RecurringTransactionTable)qbSqlColumn.Metadata.Tables[qbSqlColumn.ArrayObject];
      else
        return null;

      JArray jsonRows = new JArray();
      foreach (JObject jsonRow in jsonValue)
      {
        SingleRowReader sar = new SingleRowReader(subTable, jsonRow); 
        sar.Read();

        JObject jsonRowIn = new JObject();
        bool jsonRowHasValuer = false;

        for (int localIndex = 0; localIndex < sar.FieldCount; ++localIndex)
        {
          if (!sar.IsDBNull(localIndex))
          {
            // Nested object columns come back as JSON strings and are parsed into arrays again, so
            // the expansion recurses through every level.
            jsonRowIn.Add(sar.GetName(localIndex), 
              !sar.IsObjectField(localIndex) ? 
              new JValue(sar.GetValue(localIndex)) : 
              JArray.Parse(sar.GetString(localIndex)));
            jsonRowHasValuer = true;
          }
        }

        // Elements whose columns are all null are left out of the result.
        if (jsonRowHasValuer)
          jsonRows.Add(jsonRowIn);
      }

      return jsonRows.ToString(Formatting.None);
    }

    /// <summary>
    /// Serves one preloaded JSON object as a one-row result, so the base column logic can be reused
    /// on array elements.
    /// </summary>
    internal class SingleRowReader : PagedQueryReader
    {
      internal SingleRowReader(RecurringTransactionTable table, JObject row)
        : base(table, ResultNodeFactory.Create(table.Columns))
      {
        _rows = new JArray() { row };
        _currentRowCount = 1;
        _recordsAffected = -1;
        _moreRowsExist = false;
      }

      /// <summary>
      /// Returns true without any request, since the row was supplied in the constructor.
      /// </summary>
      protected override bool FetchPage()
      {
        return true;
      }
    }
  }
}
