/*
 * Connects to the QuickBooks Online API. It keeps the OAuth 2 access and refresh tokens, builds
 * resource URLs for the company, sends HTTP requests and turns error answers into
 * QuickBooksException. Open must run first: it takes cached tokens from a static store keyed by
 * the settings, fetches an access token when none is cached, reads the company preferences and
 * loads the schema into QueryShema. API calls go through SendRequest, which retries once after a
 * token refresh on 401, then through Send and ParseResponse.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Devart.Connectivity;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Devart.Data.QuickBooks
{
	// The internal connection: OAuth 2 tokens, HTTP requests to the QuickBooks Online API, and the schema model.
	internal class ConnectionContext : DataConnection, IQuickBooksGateway
	{
		private const string ProductionApiUrl = "https://quickbooks.api.intuit.com";
		private const string SandboxApiUrl = "https://sandbox-quickbooks.api.intuit.com";
		private const string TokenUrl = "https://oauth.platform.intuit.com/oauth2/v1/tokens/bearer";
		private const string TokenPath = "/oauth2/v1/tokens/bearer";
		/// <summary>
		/// Appended to the query string of most API requests.
		/// </summary>
		private const string MinorVersion = "minorversion=65";

		/// <summary>
		/// Static, so all connections share it; entries are keyed by GetTokenKey, so connections
		/// with the same settings reuse each other's tokens.
		/// </summary>
		private static readonly TokenSerializer tokenStore = new TokenSerializer();
		private readonly QuickBooksSettings settings;
		private string refreshToken;
		private string accessToken;
		/// <summary>
		/// Set by Open; null before it.
		/// </summary>
		private CustomFieldPreferences customFieldPreferences;

		public ConnectionContext(QuickBooksSettings settings)
		{
			this.settings = settings;
		}

		public override void Open()
		{
			Dictionary<string, string> tokens = tokenStore.SplitTokens(tokenStore.GetMKey(GetTokenKey()));
			// A cached refresh token wins; the one from the settings is used only when the store
			// has none.
			refreshToken = string.IsNullOrEmpty(tokens["RefreshToken"]) ? settings.GetRefreshToken() : tokens["RefreshToken"];
			accessToken = tokens["AccessToken"];
			// With no cached access token, a new one is fetched now, which also stores both
			// tokens.
			if (string.IsNullOrEmpty(accessToken))
				RefreshAccessToken();
			// Preferences are read before the schema builder, which is given this connection,
			// loads.
			customFieldPreferences = CustomFieldPreferences.ParsePreferences(SendRequest("GET", GetResourceUrl("preferences", MinorVersion), null));
			QuickBooksSchemaBuilder schema = new QuickBooksSchemaBuilder(this);
			schema.Load();
			QueryShema = schema;
		}

		internal CustomFieldPreferences GetCustomFieldPreferences()
		{
			return customFieldPreferences;
		}

		CustomFieldPreferences IQuickBooksGateway.GetCustomFieldPreferences()
		{
			return customFieldPreferences;
		}

		// Runs a QuickBooks query; urlQuery is the escaped query with its URL parameters. A key value that can't be an Id matches nothing.
		public JObject ExecuteRequest(string urlQuery, bool hasInvalidNumber)
		{
			// Returns an empty QueryResponse without sending anything, so the caller sees no rows.
			if (hasInvalidNumber)
				return new JObject(new JProperty("QueryResponse", new JObject()));
			// Unlike the other calls, no minor version is added here.
			return SendRequest("GET", GetResourceUrl("query", "query=" + urlQuery), null);
		}

		// Reads a report.
		public JObject ExecuteRequest(string resource, string query)
		{
			// Any query text comes before the minor version; for resource ProfitAndLoss and query
			// a=1 the URL ends with reports/ProfitAndLoss?a=1& followed by the minor version.
			return SendRequest("GET", GetResourceUrl("reports/" + resource, string.IsNullOrEmpty(query) ? MinorVersion : query + "&" + MinorVersion), null);
		}

		private JArray Query(string entity, string query)
		{
			JObject response = SendRequest("GET", GetResourceUrl("query", "query=" + Uri.EscapeDataString(query) + "&" + MinorVersion), null);
			// A response with no rows for the entity gives an empty array, not null.
			return (JArray)response["QueryResponse"][entity] ?? new JArray();
		}

		private static string GetNameField(string entity)
		{
			// Customers, vendors and employees are named by DisplayName; every other entity by
			// Name.
			return entity == "Customer" || entity == "Vendor" || entity == "Employee" ? "DisplayName" : "Name";
		}

		private static string Quote(string value)
		{
			// Single quotes are escaped with a backslash, so it's becomes 'it\'s'.
			return "'" + value.Replace("'", "\\'") + "'";
		}

		public JObject QueryRecord(string query, bool throwIfMissing)
		{
			// For SELECT Id FROM Customer WHERE ... the entity is Customer; FROM must be written
			// all upper case or all lower case.
			string entity = query.Split(new[] { " FROM ", " from " }, StringSplitOptions.None)[1].Trim().Split(' ')[0];
			JArray rows = Query(entity, query);
			if (rows.Count == 0 && throwIfMissing)
				throw new QuickBooksException(string.Format("No {0} answers the query \"{1}\".", entity, query));
			// When several rows match, only the first is returned.
			return rows.Count == 0 ? null : (JObject)rows[0];
		}

		// The Id of the entity with that name.
		public string ResolveName(string entity, string value, bool throwIfMissing)
		{
			// The Active condition matches active and inactive entities alike, as includeInactive
			// does in the other queries.
			JObject record = QueryRecord(string.Format("SELECT Id FROM {0} WHERE {1} = {2} AND Active IN (true, false)", entity, GetNameField(entity), Quote(value)), throwIfMissing);
			return record == null ? null : (string)record["Id"];
		}

		public int CountMatches(string entity, string value, bool includeInactive)
		{
			string query = string.Format("SELECT COUNT(*) FROM {0} WHERE {1} = {2}{3}", entity, GetNameField(entity), Quote(value), includeInactive ? " AND Active IN (true, false)" : "");
			JObject response = SendRequest("GET", GetResourceUrl("query", "query=" + Uri.EscapeDataString(query) + "&" + MinorVersion), null);
			// The count comes from QueryResponse.totalCount; when that is absent, the result is 0.
			return (int?)response["QueryResponse"]["totalCount"] ?? 0;
		}

		// The names of the entities whose name starts with filter, and whether each is active; sub-customers and sub-items only with includeChildren.
		public NameFlagPair[] ListItems(string entity, string filter, bool includeInactive, bool includeChildren)
		{
			// The WHERE always ends with an Active condition, so a name filter ends in AND and an
			// empty filter leaves just WHERE. For Item and filter Ch with inactive entities, this
			// gives SELECT * FROM Item WHERE Name LIKE 'Ch%' AND Active IN (true, false).
			string query = string.Format("SELECT * FROM {0}{1}{2}", entity, string.IsNullOrEmpty(filter) ? " WHERE" : string.Format(" WHERE {0} LIKE {1} AND", GetNameField(entity), Quote(filter + "%")), includeInactive ? " Active IN (true, false)" : " Active = true");
			List<NameFlagPair> items = new List<NameFlagPair>();
			// A single request asks for at most 1000 rows, so further matches are not listed.
			foreach (JObject row in Query(entity, query + " MAXRESULTS 1000"))
				if (includeChildren || row["ParentRef"] == null)
					items.Add(new NameFlagPair((string)row[GetNameField(entity)], (bool?)row["Active"] ?? true));
			return items.ToArray();
		}

		// The Ids of the entities deleted between from and to, from QuickBooks' change data capture.
		public string[] ListIdsBetween(string entity, DateTime from, DateTime to)
		{
			// changedSince is the from time in UTC; the request has no upper bound, so to is
			// applied below.
			string query = "entities=" + Uri.EscapeDataString(entity) + "&changedSince=" + Uri.EscapeDataString(from.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture));
			JObject response = SendRequest("GET", GetResourceUrl("cdc", query + "&" + MinorVersion), null);
			List<string> ids = new List<string>();
			// Walks every changed record of the entity in all responses of the answer.
			foreach (JToken changes in response.SelectTokens("CDCResponse[*].QueryResponse[*]." + entity + "[*]"))
			{
				DateTime changed = DateTime.Parse((string)changes.SelectToken("MetaData.LastUpdatedTime"), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal);
				// Keeps only deleted records last updated no later than to.
				if ((string)changes["status"] == "Deleted" && changed <= to.ToUniversalTime())
					ids.Add((string)changes["Id"]);
			}
			return ids.ToArray();
		}

		// Sends create, update or delete requests in one batch; the answers come in the order of the bodies.
		internal JArray Batch(string entity, string operation, List<JObject> bodies)
		{
			JArray items = new JArray();
			for (int i = 0; i < bodies.Count; i++)
				items.Add(new JObject(new JProperty("bId", (i + 1).ToString()), new JProperty("operation", operation), new JProperty(entity, bodies[i])));
			JObject request = new JObject(new JProperty("BatchItemRequest", items));
			JArray answers = (JArray)SendRequest("POST", GetResourceUrl("batch", MinorVersion), request.ToString(Formatting.None))["BatchItemResponse"];
			JToken[] ordered = new JToken[bodies.Count];
			foreach (JToken answer in answers)
				ordered[int.Parse((string)answer["bId"]) - 1] = answer;
			return new JArray(ordered);
		}

		// Drops the access token the connection holds and gets a new one.
		public void Refresh()
		{
			// The cached entry is cleared first, so a failed refresh leaves nothing stored for
			// these settings.
			tokenStore.SetMKey(GetTokenKey(), null);
			RefreshAccessToken();
		}

		private string GetTokenKey()
		{
			// Joins company, client id, secret and configured refresh token with semicolons, so
			// changing any of them gives a separate cache entry.
			return settings.GetCompanyId() + ";" + settings.GetClientId() + ";" + settings.GetClientSecret() + ";" + settings.GetRefreshToken();
		}

		private string GetApiUrl()
		{
			// A configured server overrides both built-in hosts, with any trailing slash removed;
			// otherwise the sandbox setting picks the host.
			if (!string.IsNullOrEmpty(settings.GetServer()))
				return settings.GetServer().TrimEnd('/');
			return settings.IsSandbox() ? SandboxApiUrl : ProductionApiUrl;
		}

		private string GetResourceUrl(string resource, string query)
		{
			// Only the company id is escaped; resource and query go in as given.
			return GetApiUrl() + "/v3/company/" + Uri.EscapeDataString(settings.GetCompanyId()) + "/" + resource + (string.IsNullOrEmpty(query) ? "" : "?" + query);
		}

		private void RefreshAccessToken()
		{
			// Uses the refresh token in the field, which may be one received earlier rather than
			// the configured one.
			JObject response = RequestTokens("grant_type=refresh_token&refresh_token=" + Uri.EscapeDataString(refreshToken));
			accessToken = (string)response["access_token"];
			// When the answer has no new refresh token, the old one is kept; both tokens are then
			// stored under this connection's key for the next Open.
			refreshToken = (string)response["refresh_token"] ?? refreshToken;
			Dictionary<string, string> tokens = new Dictionary<string, string>();
			tokens.Add("RefreshToken", refreshToken);
			tokens.Add("AccessToken", accessToken);
			tokenStore.SetMKey(GetTokenKey(), tokenStore.JoinTokens(tokens));
		}

		// Exchanges the code of an OAuth sign-in (Web Login) for the tokens; returns the refresh token.
		internal string ExchangeCode(string code, string redirectUri)
		{
			return (string)RequestTokens("grant_type=authorization_code&code=" + Uri.EscapeDataString(code) + "&redirect_uri=" + Uri.EscapeDataString(redirectUri))["refresh_token"];
		}

		// Posts a grant to the OAuth token endpoint with the app's credentials.
		private JObject RequestTokens(string body)
		{
			// With a configured server, the token endpoint is taken from that server at the same
			// path.
			string url = string.IsNullOrEmpty(settings.GetServer()) ? TokenUrl : settings.GetServer().TrimEnd('/') + TokenPath;
			// The Basic credentials are the base64 of clientId:clientSecret in UTF-8.
			string credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(settings.GetClientId() + ":" + settings.GetClientSecret()));
			HttpStatusCode status;
			string text = Send("POST", url, "Basic " + credentials, "application/x-www-form-urlencoded", body, out status);
			return ParseResponse(status, text);
		}

		// Sends a request to the API; an expired access token is refreshed once and the request repeated.
		private JObject SendRequest(string method, string url, string body)
		{
			HttpStatusCode status;
			string text = Send(method, url, "Bearer " + accessToken, "application/json", body, out status);
			// Retries only once, so a second 401 goes on to ParseResponse and throws.
			if (status == HttpStatusCode.Unauthorized)
			{
				RefreshAccessToken();
				text = Send(method, url, "Bearer " + accessToken, "application/json", body, out status);
			}
			return ParseResponse(status, text);
		}

		private string Send(string method, string url, string authorization, string contentType, string body, out HttpStatusCode status)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			request.Method = method;
			request.Accept = "application/json";
			request.Headers[HttpRequestHeader.Authorization] = authorization;
			// A proxy is used only when a host is set, and it gets credentials only when a user
			// name is set.
			if (!string.IsNullOrEmpty(settings.GetProxyHost()))
			{
				WebProxy proxy = new WebProxy(settings.GetProxyHost(), settings.GetProxyPort());
				if (!string.IsNullOrEmpty(settings.GetProxyUser()))
					proxy.Credentials = new NetworkCredential(settings.GetProxyUser(), settings.GetProxyPassword());
				request.Proxy = proxy;
			}
			// With no body, such as a GET, nothing is written and no content type is set.
			if (body != null)
			{
				byte[] data = Encoding.UTF8.GetBytes(body);
				request.ContentType = contentType;
				request.ContentLength = data.Length;
				using (Stream stream = request.GetRequestStream())
					stream.Write(data, 0, data.Length);
			}
			HttpWebResponse response;
			try
			{
				response = (HttpWebResponse)request.GetResponse();
			}
			catch (WebException e)
			{
				// An HTTP error status arrives as a WebException; its response is kept so that its
				// body can be read as an error. Only a failure with no response at all throws
				// here.
				response = e.Response as HttpWebResponse;
				if (response == null)
					throw new QuickBooksException(e.Message, e);
			}
			using (response)
			{
				status = response.StatusCode;
				return ReadBody(response);
			}
		}

		private static JObject ParseResponse(HttpStatusCode status, string text)
		{
			// Any 4xx or 5xx status throws.
			if ((int)status >= 400)
				throw CreateException(status, text);
			// Date parsing is off, so date values stay as strings in the JSON.
			return JsonConvert.DeserializeObject<JObject>(text, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
		}

		private static string ReadBody(HttpWebResponse response)
		{
			using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
				return reader.ReadToEnd();
		}

		internal static QuickBooksException CreateException(JToken fault)
		{
			QuickBooksErrorCollection errors = new QuickBooksErrorCollection();
			// Accepts either letter case for the error list and its fields; a fault without errors
			// gives an empty collection.
			foreach (JToken error in (fault["Error"] ?? fault["error"]) ?? new JArray())
			{
				int code;
				// A missing or non-numeric code becomes 0.
				int.TryParse((string)(error["code"] ?? error["Code"]), out code);
				errors.AddError(new QuickBooksError(code, (string)(error["Message"] ?? error["message"]), (string)(error["Detail"] ?? error["detail"]), (string)(error["element"] ?? error["Element"])));
			}
			// The message is the first error's Detail, else its Message; with no errors, it is the
			// fault's type.
			string message = errors.Count == 0 ? (string)(fault["type"] ?? fault["Type"]) : errors[0].Detail ?? errors[0].Message;
			return new QuickBooksException(message, (string)(fault["type"] ?? fault["Type"]), errors);
		}

		// Turns a QuickBooks Fault, or an OAuth error, into a QuickBooksException with its errors.
		private static QuickBooksException CreateException(HttpStatusCode status, string body)
		{
			JObject json = null;
			try
			{
				// A body that isn't JSON is left as plain text, handled below.
				json = JObject.Parse(body);
			}
			catch (Newtonsoft.Json.JsonException)
			{
			}
			JToken fault = json == null ? null : json["Fault"] ?? json["fault"];
			if (fault != null)
				return CreateException(fault);
			QuickBooksErrorCollection errors = new QuickBooksErrorCollection();
			string oauthError = json == null ? null : (string)json["error"];
			// An OAuth error answer carries error and error_description, and the description is
			// preferred; without an OAuth error, the raw body is the text.
			string text = oauthError == null ? body : (string)json["error_description"] ?? oauthError;
			errors.AddError(new QuickBooksError((int)status, oauthError ?? status.ToString(), text, null));
			// An empty text falls back to the status name as the message; the type is OAuth for
			// OAuth errors and the status name otherwise.
			return new QuickBooksException(string.IsNullOrEmpty(text) ? status.ToString() : text, oauthError == null ? status.ToString() : "OAuth", errors);
		}
	}
}
