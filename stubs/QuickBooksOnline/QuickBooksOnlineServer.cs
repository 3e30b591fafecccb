// Part of the stand-in for QuickBooks Online (not the real service): the loopback HTTP server, its routes and the OAuth 2 endpoints.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QuickBooksOnline
{
	public sealed class QuickBooksOnlineServer : IDisposable
	{
		private const int AccessTokenLifetime = 3600;
		private const int RefreshTokenLifetime = 8726400;
		private const int MaxBatchItems = 30;

		private sealed class Reply
		{
			public int Status = 200;
			public JObject Body;
			public string Location;
			public bool Api = true;
		}

		private readonly CompanyStore store;
		private readonly RequestLog requests = new RequestLog();
		private readonly Dictionary<string, DateTimeOffset> accessTokens = new Dictionary<string, DateTimeOffset>();
		private readonly Dictionary<string, KeyValuePair<DateTimeOffset, string>> codes = new Dictionary<string, KeyValuePair<DateTimeOffset, string>>();
		private HttpListener listener;
		private Thread loop;

		public QuickBooksOnlineServer()
			: this(Path.Combine(Path.GetDirectoryName(new Uri(typeof(QuickBooksOnlineServer).Assembly.CodeBase).LocalPath), "seed.json"))
		{
		}

		public QuickBooksOnlineServer(string seedFile)
		{
			JObject seed = Json.ParseObject(File.ReadAllText(seedFile, Encoding.UTF8));
			RealmId = Json.Str(seed["RealmId"]);
			ClientId = Json.Str(Json.Path(seed, "OAuth.ClientId"));
			ClientSecret = Json.Str(Json.Path(seed, "OAuth.ClientSecret"));
			RedirectUri = Json.Str(Json.Path(seed, "OAuth.RedirectUri"));
			RefreshToken = Json.Str(Json.Path(seed, "OAuth.RefreshToken"));
			if (string.IsNullOrEmpty(RealmId) || string.IsNullOrEmpty(ClientId) || string.IsNullOrEmpty(ClientSecret) || string.IsNullOrEmpty(RefreshToken))
				throw new InvalidDataException("The seed needs RealmId and OAuth.ClientId, ClientSecret, RedirectUri and RefreshToken.");
			var entities = new JObject();
			if (seed["Preferences"] is JObject)
				entities["Preferences"] = new JArray(seed["Preferences"]);
			if (seed["CompanyInfo"] is JObject)
				entities["CompanyInfo"] = new JArray(seed["CompanyInfo"]);
			foreach (JProperty property in ((seed["Entities"] as JObject) ?? new JObject()).Properties())
				entities[property.Name] = property.Value;
			store = new CompanyStore(entities);
		}

		public string RealmId { get; private set; }
		public string ClientId { get; private set; }
		public string ClientSecret { get; private set; }
		public string RefreshToken { get; private set; }
		public string RedirectUri { get; private set; }
		public int Port { get; private set; }
		public string Url { get { return "http://127.0.0.1:" + Port.ToString(Json.Inv); } }

		// Every request received, as "METHOD path?query" with the query URL-decoded.
		public IList<string> Requests { get { return requests; } }

		public void Start(int port)
		{
			if (listener != null)
				throw new InvalidOperationException("The server is running already.");
			if (port == 0)
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			var http = new HttpListener();
			http.Prefixes.Add("http://127.0.0.1:" + port.ToString(Json.Inv) + "/");
			http.Start();
			listener = http;
			Port = port;
			loop = new Thread(Listen) { IsBackground = true, Name = "QuickBooks Online stand-in" };
			loop.Start(http);
		}

		public void Stop()
		{
			HttpListener http = listener;
			listener = null;
			if (http == null)
				return;
			try
			{
				http.Stop();
				http.Close();
			}
			catch (ObjectDisposedException)
			{
			}
			if (loop != null && loop != Thread.CurrentThread)
				loop.Join(5000);
			loop = null;
		}

		public void Dispose()
		{
			Stop();
		}

		public JObject Get(string entity, string id)
		{
			return store.Get(EntityName(entity), id);
		}

		public IList<JObject> List(string entity)
		{
			return store.List(EntityName(entity));
		}

		public string Add(string entity, JObject value)
		{
			if (value == null)
				throw new ArgumentNullException("value");
			return store.AddDirect(EntityName(entity), value);
		}

		// Makes every access token issued so far invalid, as if they had expired.
		public void ExpireAccessTokens()
		{
			lock (accessTokens)
				accessTokens.Clear();
		}

		private static string EntityName(string entity)
		{
			string name = Schema.Canonical(entity);
			if (name == null)
				throw new ArgumentException("Unknown QuickBooks entity: " + entity, "entity");
			return name;
		}

		// ---- HTTP plumbing ----

		private void Listen(object state)
		{
			var http = (HttpListener)state;
			while (http.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = http.GetContext();
				}
				catch (Exception)
				{
					break;
				}
				ThreadPool.QueueUserWorkItem(_ => Handle(context));
			}
		}

		private static string Decode(string text)
		{
			return Uri.UnescapeDataString(text.Replace('+', ' '));
		}

		private static Dictionary<string, string> ParseQuery(string query)
		{
			var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (string pair in query.Split('&'))
			{
				if (pair.Length == 0)
					continue;
				int equals = pair.IndexOf('=');
				string name = Decode(equals < 0 ? pair : pair.Substring(0, equals));
				result[name] = equals < 0 ? "" : Decode(pair.Substring(equals + 1));
			}
			return result;
		}

		private void Handle(HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			string raw = request.RawUrl ?? "/";
			int mark = raw.IndexOf('?');
			string path = Uri.UnescapeDataString(mark < 0 ? raw : raw.Substring(0, mark));
			string query = mark < 0 ? "" : raw.Substring(mark + 1);
			requests.Add(request.HttpMethod + " " + path + (query.Length > 0 ? "?" + Decode(query) : ""));
			Reply reply;
			try
			{
				string body;
				using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
					body = reader.ReadToEnd();
				Dictionary<string, string> parameters = ParseQuery(query);
				if (path.Equals("/oauth2/v1/tokens/bearer", StringComparison.OrdinalIgnoreCase))
					reply = Token(request, body);
				else if (path.Equals("/connect/oauth2", StringComparison.OrdinalIgnoreCase))
					reply = Authorize(request, parameters);
				else if (path.StartsWith("/v3/company/", StringComparison.OrdinalIgnoreCase))
					reply = Api(request, path.Substring("/v3/company/".Length), parameters, body);
				else
					reply = new Reply { Status = 404, Body = new JObject { { "Fault", QboFault.Validation("Resource not found", "No resource at " + path, "404").ToFault() } } };
			}
			catch (QboFault fault)
			{
				reply = new Reply { Status = fault.Status, Body = new JObject { { "Fault", fault.ToFault() } } };
			}
			catch (JsonException e)
			{
				reply = new Reply { Status = 400, Body = new JObject { { "Fault", QboFault.Invalid("Request has invalid JSON: " + e.Message).ToFault() } } };
			}
			catch (Exception e)
			{
				var error = new JObject { { "Message", "An application error has occurred while processing your request" }, { "Detail", "System Failure Error: " + e.Message }, { "code", "10000" } };
				reply = new Reply { Status = 500, Body = new JObject { { "Fault", new JObject { { "Error", new JArray(error) }, { "type", "SystemFault" } } } } };
			}
			Send(context.Response, reply);
		}

		private static void Send(HttpListenerResponse response, Reply reply)
		{
			try
			{
				response.StatusCode = reply.Status;
				if (reply.Location != null)
					response.RedirectLocation = reply.Location;
				if (reply.Status == 401 && reply.Api)
					response.AddHeader("WWW-Authenticate", "Bearer realm=\"Intuit\", error=\"invalid_token\"");
				byte[] data = new byte[0];
				if (reply.Body != null)
				{
					if (reply.Api)
						reply.Body["time"] = Json.TimeWithMilliseconds();
					data = Encoding.UTF8.GetBytes(reply.Body.ToString(Formatting.None));
					response.ContentType = "application/json;charset=UTF-8";
				}
				response.ContentLength64 = data.Length;
				response.OutputStream.Write(data, 0, data.Length);
				response.OutputStream.Close();
			}
			catch (Exception)
			{
				// The client went away.
			}
			finally
			{
				try
				{
					response.Close();
				}
				catch (Exception)
				{
				}
			}
		}

		private static string NewToken(int bytes)
		{
			var data = new byte[bytes];
			using (var random = RandomNumberGenerator.Create())
				random.GetBytes(data);
			return Convert.ToBase64String(data).TrimEnd('=').Replace('+', '-').Replace('/', '_');
		}

		// ---- OAuth 2 ----

		private static Reply OAuthError(int status, string error, string description = null)
		{
			var body = new JObject { { "error", error } };
			if (description != null)
				body["error_description"] = description;
			return new Reply { Status = status, Body = body, Api = false };
		}

		private Reply Token(HttpListenerRequest request, string body)
		{
			if (request.HttpMethod != "POST")
				return OAuthError(405, "invalid_request", "Use POST");
			string authorization = request.Headers["Authorization"] ?? "";
			string client = null;
			if (authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
			{
				try
				{
					client = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6).Trim()));
				}
				catch (FormatException)
				{
				}
			}
			if (client != ClientId + ":" + ClientSecret)
				return OAuthError(401, "invalid_client");
			Dictionary<string, string> form = ParseQuery(body ?? "");
			string grant;
			form.TryGetValue("grant_type", out grant);
			if (grant == "refresh_token")
			{
				string token;
				if (!form.TryGetValue("refresh_token", out token) || token != RefreshToken)
					return OAuthError(400, "invalid_grant");
			}
			else if (grant == "authorization_code")
			{
				string code, redirect;
				form.TryGetValue("code", out code);
				form.TryGetValue("redirect_uri", out redirect);
				lock (codes)
				{
					KeyValuePair<DateTimeOffset, string> issued;
					if (code == null || !codes.TryGetValue(code, out issued))
						return OAuthError(400, "invalid_grant");
					codes.Remove(code);
					if (issued.Key < DateTimeOffset.UtcNow || issued.Value != redirect)
						return OAuthError(400, "invalid_grant");
				}
			}
			else
			{
				return OAuthError(400, "unsupported_grant_type");
			}
			string access = NewToken(48);
			lock (accessTokens)
				accessTokens[access] = DateTimeOffset.UtcNow.AddSeconds(AccessTokenLifetime);
			// The refresh token lifetime is only reported here: this stub never expires the seeded
			// refresh token and returns the same one on every grant, while Intuit refresh tokens
			// do expire and a refresh can hand back a new value that replaces the old one.
			var reply = new JObject
			{
				{ "token_type", "bearer" }, { "access_token", access }, { "expires_in", AccessTokenLifetime },
				{ "refresh_token", RefreshToken }, { "x_refresh_token_expires_in", RefreshTokenLifetime }
			};
			return new Reply { Body = reply, Api = false };
		}

		// Stands in for Intuit's sign-in and consent page: no UI, it redirects back at once.
		private Reply Authorize(HttpListenerRequest request, Dictionary<string, string> parameters)
		{
			Func<string, string> get = name => { string value; return parameters.TryGetValue(name, out value) ? value : null; };
			if (get("client_id") != ClientId)
				return OAuthError(400, "invalid_client", "Unknown client_id");
			if (string.IsNullOrEmpty(get("redirect_uri")) || get("redirect_uri") != RedirectUri)
				return OAuthError(400, "invalid_request", "redirect_uri is not registered for this app");
			string state = get("state");
			string target = RedirectUri + (RedirectUri.Contains("?") ? "&" : "?");
			string suffix = state == null ? "" : "&state=" + Uri.EscapeDataString(state);
			if (get("response_type") != "code")
				return new Reply { Status = 302, Location = target + "error=unsupported_response_type" + suffix, Api = false };
			if (!(get("scope") ?? "").Split(' ').Contains("com.intuit.quickbooks.accounting"))
				return new Reply { Status = 302, Location = target + "error=invalid_scope" + suffix, Api = false };
			string code = NewToken(24);
			lock (codes)
				codes[code] = new KeyValuePair<DateTimeOffset, string>(DateTimeOffset.UtcNow.AddMinutes(5), RedirectUri);
			return new Reply { Status = 302, Location = target + "code=" + Uri.EscapeDataString(code) + suffix + "&realmId=" + Uri.EscapeDataString(RealmId), Api = false };
		}

		// ---- the API ----

		private bool Authenticated(HttpListenerRequest request)
		{
			string authorization = request.Headers["Authorization"] ?? "";
			if (!authorization.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
				return false;
			string token = authorization.Substring(7).Trim();
			lock (accessTokens)
			{
				DateTimeOffset expires;
				return accessTokens.TryGetValue(token, out expires) && expires > DateTimeOffset.UtcNow;
			}
		}

		private Reply Api(HttpListenerRequest request, string rest, Dictionary<string, string> parameters, string body)
		{
			if (!Authenticated(request))
			{
				var error = new JObject { { "Message", "message=AuthenticationFailed; errorCode=003200; statusCode=401" }, { "Detail", "Token expired or invalid" }, { "code", "3200" } };
				return new Reply { Status = 401, Body = new JObject { { "Fault", new JObject { { "Error", new JArray(error) }, { "type", "AUTHENTICATION" } } } } };
			}
			string[] segments = rest.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (segments.Length == 0 || segments[0] != RealmId)
			{
				var error = new JObject { { "Message", "message=ApplicationAuthorizationFailed; errorCode=003100; statusCode=403" }, { "Detail", "The token is not valid for company " + (segments.Length > 0 ? segments[0] : "") }, { "code", "3100" } };
				return new Reply { Status = 403, Body = new JObject { { "Fault", new JObject { { "Error", new JArray(error) }, { "type", "AUTHORIZATION" } } } } };
			}
			if (segments.Length < 2)
				throw QboFault.Validation("Unsupported Operation", "No resource given", "500");
			Func<string, string> get = name => { string value; return parameters.TryGetValue(name, out value) ? value : null; };
			string resource = segments[1].ToLowerInvariant();
			string method = request.HttpMethod;
			string linkBase = (get("include") ?? "").Split(',').Any(x => x.Trim().Equals("invoiceLink", StringComparison.OrdinalIgnoreCase)) ? Url + "/app/invoice/" + RealmId + "/" : null;
			switch (resource)
			{
				case "query":
					string text = method == "POST" && !string.IsNullOrWhiteSpace(body) ? body : get("query");
					if (string.IsNullOrWhiteSpace(text))
						throw QboFault.Required("query");
					return Ok(new JObject { { "QueryResponse", QueryEngine.Execute(store, text, linkBase) } });
				case "cdc":
					return Ok(store.ChangeDataCapture(get("entities"), get("changedSince")));
				case "reports":
					if (segments.Length < 3)
						throw QboFault.Required("ReportName");
					return Ok(Reports.Run(store, segments[2], parameters));
				case "batch":
					if (method != "POST")
						throw QboFault.Validation("Unsupported Operation", "batch needs POST", "500");
					return Ok(Batch(Json.ParseObject(body), linkBase));
				case "preferences":
					if (method == "GET")
						return Ok(new JObject { { "Preferences", store.Get("Preferences", "1") } });
					break;
				case "companyinfo":
					if (method == "GET")
					{
						JObject info = store.List("CompanyInfo").FirstOrDefault();
						if (info == null || segments.Length < 3 || (segments[2] != RealmId && segments[2] != Json.Str(info["Id"])))
							throw QboFault.NotFound("CompanyInfo", segments.Length < 3 ? "" : segments[2]);
						return Ok(new JObject { { "CompanyInfo", info } });
					}
					break;
			}
			string entity = Schema.Canonical(resource);
			if (entity == null)
				throw QboFault.Validation("Unsupported Operation", "Operation " + method + " " + resource + " is not supported", "500");
			if (method == "GET")
			{
				if (segments.Length < 3)
					throw QboFault.Validation("Unsupported Operation", "GET " + resource + " needs an Id; use query to list " + entity, "500");
				JObject value = store.Get(entity, segments[2]);
				if (value == null)
					throw QboFault.NotFound(entity, segments[2]);
				AddInvoiceLink(entity, value, linkBase);
				return Ok(new JObject { { entity, value } });
			}
			if (method != "POST")
				throw QboFault.Validation("Unsupported Operation", "Operation " + method + " is not supported", "500");
			string operation = (get("operation") ?? "").ToLowerInvariant();
			JObject input = Json.ParseObject(body);
			if (entity == "Preferences" && input["Id"] == null)
				input["Id"] = "1";
			if (operation == "delete")
				return Ok(new JObject { { entity, store.Delete(entity, input) } });
			if (operation != "" && operation != "update")
				throw QboFault.Validation("Unsupported Operation", "Operation " + operation + " is not supported", "500");
			JObject saved = store.Save(entity, input);
			AddInvoiceLink(entity, saved, linkBase);
			return Ok(new JObject { { entity, saved } });
		}

		private static Reply Ok(JObject body)
		{
			return new Reply { Body = body };
		}

		private static void AddInvoiceLink(string entity, JObject value, string linkBase)
		{
			if (linkBase != null && entity == "Invoice" && !Json.IsBlank(Json.Path(value, "BillEmail.Address")))
				value["InvoiceLink"] = linkBase + Json.Str(value["Id"]);
		}

		private JObject Batch(JObject request, string linkBase)
		{
			var items = request["BatchItemRequest"] as JArray;
			if (items == null || items.Count == 0)
				throw QboFault.Required("BatchItemRequest");
			if (items.Count > MaxBatchItems)
				throw QboFault.Validation("Request has exceeded the max batch size", "The batch holds " + items.Count + " items; at most " + MaxBatchItems + " are allowed", "4000", "BatchItemRequest");
			var responses = new JArray();
			foreach (JObject item in items.OfType<JObject>())
			{
				var response = new JObject { { "bId", item["bId"] } };
				try
				{
					if (item["Query"] != null)
					{
						response["QueryResponse"] = QueryEngine.Execute(store, Json.Str(item["Query"]), linkBase);
					}
					else
					{
						JProperty property = item.Properties().FirstOrDefault(p => p.Value is JObject && Schema.Canonical(p.Name) != null);
						if (property == null)
							throw QboFault.Invalid("The batch item names no entity", "BatchItemRequest");
						string entity = Schema.Canonical(property.Name);
						var value = (JObject)property.Value.DeepClone();
						string operation = (Json.Str(item["operation"]) ?? (value["Id"] == null ? "create" : "update")).ToLowerInvariant();
						JObject result;
						if (operation == "delete")
						{
							result = store.Delete(entity, value);
						}
						else if (operation == "create" || operation == "update")
						{
							if (operation == "create")
								value.Remove("Id");
							else if (Json.IsBlank(value["Id"]) && entity != "RecurringTransaction")
								throw QboFault.Required("Id");
							result = store.Save(entity, value);
							AddInvoiceLink(entity, result, linkBase);
						}
						else
						{
							throw QboFault.Validation("Unsupported Operation", "Operation " + operation + " is not supported", "500");
						}
						response[entity] = result;
					}
				}
				catch (QboFault fault)
				{
					response["Fault"] = fault.ToFault();
				}
				responses.Add(response);
			}
			return new JObject { { "BatchItemResponse", responses } };
		}
	}
}
