/*
 * Declares the connection contract that joins inner-connection, SQL execution, schema and disposal
 * duties with QuickBooks calls. These cover custom field preferences, record queries, name
 * resolution, match counts, item listings, IDs between two dates, refreshes and raw resource
 * requests.
 */
using Devart.Connectivity;
using Devart.Connectivity.Sql;
using Devart.Data;
using Newtonsoft.Json.Linq;
using System;

namespace Devart.Data.QuickBooks
{
    internal interface IQuickBooksGateway : Devart.Data.IInnerConnection, IDisposable, ISqlExecutor, Devart.Connectivity.ISchemaProvider
    {
        CustomFieldPreferences GetCustomFieldPreferences();
        Newtonsoft.Json.Linq.JObject QueryRecord(string query, bool throwIfMissing);
        string ResolveName(string entity, string value, bool throwIfMissing);
        int CountMatches(string entity, string value, bool includeInactive);
        NameFlagPair[] ListItems(string entity, string filter, bool includeInactive, bool includeChildren);
        string[] ListIdsBetween(string entity, DateTime from, DateTime to);
        void Refresh();
        Newtonsoft.Json.Linq.JObject ExecuteRequest(string resource, string query);
    }
}
