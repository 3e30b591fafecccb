/*
 * Flattens the line arrays nested inside each transaction of a QuickBooks query page into one
 * JArray of line rows, so the paged reader can serve lines as rows of their own table. Each line
 * gets its parent's Id under a prefixed key. Lines of any table except BillPaymentLineItem and
 * PaymentLineItem also get a composite Id and the parent's SyncToken.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Devart.Connectivity;
using Newtonsoft.Json.Linq;
namespace Devart.Data.QuickBooks
{
  /// <summary>
  /// Reuses the whole paging cycle of PagedQueryReader and replaces only the step that turns one
  /// QueryResponse into rows.
  /// </summary>
  internal class LineItemReader : PagedQueryReader
  {
    internal LineItemReader(DmlCommand sqlCommand, CompiledStatement statement,
      RecurringTransactionTable table, ConnectionContext connection, ResultNodeCollection resultNodes)
      : base (sqlCommand, statement, table, connection, resultNodes)
    {
    }

    /// <summary>
    /// Returns null when the response is null or holds no matching objects. Returns an empty array
    /// when objects exist but none has lines; FetchPage then counts zero rows.
    /// </summary>
    protected override JArray ExtractRows(JToken queryData)
    {
      if (queryData == null)
        return null;

      JArray allObjects = null;
      RecurringTransactionTable entity = (RecurringTransactionTable)GetContext().Metadata.GetTable(GetContext().Prefix);
      // For recurring tables the response list is named "RecurringTransaction", and each element
      // wraps the real transaction under the base name, which the projection below unwraps.
      string objectName = entity.IsRecurring() ? "RecurringTransaction" : GetContext().Prefix;

      JArray objectNode = (JArray)queryData[objectName];
      IEnumerable<JToken> objects = objectNode == null ? null : objectNode.Select(x => entity.IsRecurring() ? x[entity.GetBaseName()] : x);
      if (objects != null && objects.Count() > 0)
      {
        allObjects = new JArray();

        foreach (JObject obj in objects)
        {
          string objId = (string)obj["Id"];
          string objSyncToken = (string)obj["SyncToken"];
          JArray lineObj = (JArray)obj[GetContext().LineType];

          // Reset for each parent, so two lines of one transaction that have LinkedTxn and no
          // DetailType get ids "LinkedTxn_1" and "LinkedTxn_2".
          int linkedTxnIndex = 0;
          if (lineObj != null && lineObj.Count > 0)
          {
            foreach (JObject line in lineObj)
            {
              // JObject.Add throws if the line already has a property with this name.
              line.Add(GetContext().Prefix + "Id", objId);

              if (GetContext().Name != "BillPaymentLineItem" && GetContext().Name != "PaymentLineItem")
              {
                if (line["Id"] != null)
                {
                  line.Add(GetContext().LineType + "Id", (string)line["Id"]);
                  line["Id"] = objId + "_" + line["Id"];
                }
                else
                {
                  // A line without an Id gets a synthetic id from its DetailType. Other types fall
                  // back to "0", which gives "42_0".
                  string lineType = (string)line["DetailType"];

                  string lineId = "0";
                  if (lineType == "SubTotalLineDetail")
                    lineId = "SubTotal";
                  else if (lineType == "DiscountLineDetail")
                    lineId = "Discount";
                  else if (lineType == null && line["LinkedTxn"] != null)
                    lineId = "LinkedTxn_" + ++linkedTxnIndex;

                  line.Add(GetContext().LineType + "Id", lineId);
                  line["Id"] = objId + "_" + lineId;
                }

                line.Add("SyncToken", objSyncToken);
              }

              allObjects.Add(line);
            }
          }
        }
      }
      return allObjects;
    }
  }
}
