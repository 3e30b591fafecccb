/*
 * Runs the same paged query as its base, but unwraps each response body read through ReadBody. If
 * the body has a property named by the table's base name, that object is returned in place of the
 * body; otherwise the body is returned unchanged.
 */
using Devart.Connectivity;
using Newtonsoft.Json.Linq;

namespace Devart.Data.QuickBooks
{
  /// <summary>
  /// Provides adapter for reading data from a source.
  /// </summary>
  internal class ResponseBodyReader : PagedQueryReader
  {
    internal ResponseBodyReader(DmlCommand sqlCommand, CompiledStatement statement, 
      RecurringTransactionTable table, ConnectionContext connection, ResultNodeCollection resultNodes)
      : base (sqlCommand, statement, table, connection, resultNodes)
    {
    }

    protected override JObject ReadBody()
    {
      JObject body = base.GetResponseBody();
      JToken value;
      if (!body.TryGetValue(GetContext().GetBaseName(), out value))
        return body;

      return (JObject)value;
    }
  }
}
