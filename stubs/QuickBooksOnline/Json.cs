// Part of the stand-in for QuickBooks Online (not the real service): JSON helpers, QuickBooks faults and the request log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QuickBooksOnline
{
	// A QuickBooks error: the HTTP status and the Fault body it is sent as.
	internal sealed class QboFault : Exception
	{
		/// <summary>
		/// Stale ignores its entity argument and always sends the same fixed detail text, while
		/// QuickBooks names the user who actually saved the object first.
		/// </summary>
		public readonly int Status;
		public readonly string Type;
		public readonly string Detail;
		public readonly string Code;
		public readonly string Element;

		public QboFault(int status, string type, string message, string detail, string code, string element = null)
			: base(message)
		{
			Status = status;
			Type = type;
			Detail = detail;
			Code = code;
			Element = element;
		}

		public JObject ToFault()
		{
			var error = new JObject { { "Message", Message }, { "Detail", Detail }, { "code", Code } };
			if (Element != null)
				error["element"] = Element;
			return new JObject { { "Error", new JArray(error) }, { "type", Type } };
		}

		public static QboFault Validation(string message, string detail, string code, string element = null)
		{
			return new QboFault(400, "ValidationFault", message, detail, code, element);
		}

		public static QboFault Required(string element)
		{
			return Validation("Required param missing, need to supply the required value for the API", "Required parameter " + element + " is missing in the request", "2020", element);
		}

		public static QboFault NotFound(string entity, string id)
		{
			return Validation("Object Not Found", "Object Not Found : Something you're trying to use has been made inactive. Check the fields with accounts, customers, items, vendors or employees. (" + entity + " Id " + id + ")", "610", "Id");
		}

		public static QboFault Stale(string entity)
		{
			return Validation("Stale Object Error", "Stale Object Error : You and sandbox.user@example.com were working on this at the same time. sandbox.user@example.com finished before you did, so your work was not saved.", "5010", "SyncToken");
		}

		public static QboFault BusinessRule(string detail, string element = null)
		{
			return Validation("A business validation error has occurred while processing your request", "Business Validation Error: " + detail, "6000", element);
		}

		public static QboFault Invalid(string detail, string element = null)
		{
			return Validation("Request has invalid or unsupported property", detail, "2010", element);
		}

		public static QboFault Parser(string detail)
		{
			return Validation("Error parsing query", "QueryParserError: " + detail, "4000");
		}

		public static QboFault QueryValidation(string detail)
		{
			return Validation("Invalid query", "QueryValidationError: " + detail, "4001");
		}
	}

	internal static class Json
	{
		public static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
		private static readonly TimeSpan companyOffset = TimeSpan.FromHours(-8);

		// Parses JSON keeping dates as strings and numbers as decimals, the way the stand-in stores them.
		public static JToken Parse(string text)
		{
			using (var reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Decimal })
			{
				JToken token = JToken.ReadFrom(reader);
				while (reader.Read())
				{
					if (reader.TokenType != JsonToken.Comment)
						throw new JsonReaderException("Unexpected content after the JSON value.");
				}
				return token;
			}
		}

		public static JObject ParseObject(string text)
		{
			var result = Parse(text) as JObject;
			if (result == null)
				throw new JsonReaderException("A JSON object was expected.");
			return result;
		}

		// The company's clock: QuickBooks answers in the company's time zone (here a fixed UTC-8).
		public static DateTimeOffset Now()
		{
			return DateTimeOffset.UtcNow.ToOffset(companyOffset);
		}

		public static string Timestamp(DateTimeOffset time)
		{
			return time.ToOffset(companyOffset).ToString("yyyy-MM-dd'T'HH:mm:sszzz", Inv);
		}

		public static string TimeWithMilliseconds()
		{
			return Now().ToString("yyyy-MM-dd'T'HH:mm:ss.fffzzz", Inv);
		}

		public static string Today()
		{
			return Now().ToString("yyyy-MM-dd", Inv);
		}

		public static bool TryDate(string text, out DateTimeOffset value)
		{
			value = default(DateTimeOffset);
			if (string.IsNullOrEmpty(text) || text.Length < 10 || !char.IsDigit(text[0]) || text[4] != '-' || text[7] != '-')
				return false;
			if (text.Length == 10)
			{
				DateTime date;
				if (!DateTime.TryParseExact(text, "yyyy-MM-dd", Inv, DateTimeStyles.None, out date))
					return false;
				value = new DateTimeOffset(date, TimeSpan.Zero);
				return true;
			}
			return DateTimeOffset.TryParse(text, Inv, DateTimeStyles.AssumeUniversal, out value);
		}

		public static bool IsBlank(JToken token)
		{
			if (token == null || token.Type == JTokenType.Null || token.Type == JTokenType.Undefined)
				return true;
			if (token.Type == JTokenType.String)
				return string.IsNullOrWhiteSpace((string)token);
			if (token.Type == JTokenType.Array)
				return !token.HasValues;
			if (token.Type == JTokenType.Object && ((JObject)token).Property("value") != null)
				return IsBlank(token["value"]);
			return false;
		}

		public static bool IsTrue(JToken token)
		{
			if (token == null)
				return false;
			if (token.Type == JTokenType.Boolean)
				return (bool)token;
			return token.Type == JTokenType.String && string.Equals((string)token, "true", StringComparison.OrdinalIgnoreCase);
		}

		public static bool IsFalse(JToken token)
		{
			if (token == null)
				return false;
			if (token.Type == JTokenType.Boolean)
				return !(bool)token;
			return token.Type == JTokenType.String && string.Equals((string)token, "false", StringComparison.OrdinalIgnoreCase);
		}

		public static bool TryDecimal(JToken token, out decimal value)
		{
			value = 0;
			if (token == null)
				return false;
			switch (token.Type)
			{
				case JTokenType.Integer:
				case JTokenType.Float:
					value = token.Value<decimal>();
					return true;
				case JTokenType.String:
					return decimal.TryParse((string)token, NumberStyles.Float, Inv, out value);
			}
			return false;
		}

		public static decimal Dec(JToken token)
		{
			decimal value;
			return TryDecimal(token, out value) ? value : 0m;
		}

		public static string Str(JToken token)
		{
			if (token == null || token.Type == JTokenType.Null)
				return null;
			if (token.Type == JTokenType.Object)
				return Str(token["value"]);
			if (token.Type == JTokenType.Float || token.Type == JTokenType.Integer)
				return token.Value<decimal>().ToString(Inv);
			return token.Type == JTokenType.Boolean ? ((bool)token ? "true" : "false") : (string)token;
		}

		public static string RefId(JObject owner, string property)
		{
			return owner == null ? null : Str(owner[property]);
		}

		// Finds a property by name regardless of case.
		public static JToken Prop(JObject obj, string name)
		{
			return obj == null ? null : obj.GetValue(name, StringComparison.OrdinalIgnoreCase);
		}

		public static JToken Path(JToken token, string path)
		{
			foreach (string part in path.Split('.'))
			{
				token = Prop(token as JObject, part);
				if (token == null)
					return null;
			}
			return token;
		}

		public static string Money(decimal value)
		{
			return Math.Round(value, 2, MidpointRounding.AwayFromZero).ToString("0.00", Inv);
		}

		public static decimal Round(decimal value)
		{
			return Math.Round(value, 2, MidpointRounding.AwayFromZero);
		}
	}

	// The thread-safe log of the requests the server received.
	internal sealed class RequestLog : IList<string>
	{
		private readonly List<string> items = new List<string>();

		private List<string> Snapshot()
		{
			lock (items)
				return new List<string>(items);
		}

		public string this[int index]
		{
			get { lock (items) return items[index]; }
			set { lock (items) items[index] = value; }
		}

		public int Count { get { lock (items) return items.Count; } }
		public bool IsReadOnly { get { return false; } }
		public void Add(string item) { lock (items) items.Add(item); }
		public void Clear() { lock (items) items.Clear(); }
		public bool Contains(string item) { lock (items) return items.Contains(item); }
		public void CopyTo(string[] array, int arrayIndex) { lock (items) items.CopyTo(array, arrayIndex); }
		public int IndexOf(string item) { lock (items) return items.IndexOf(item); }
		public void Insert(int index, string item) { lock (items) items.Insert(index, item); }
		public bool Remove(string item) { lock (items) return items.Remove(item); }
		public void RemoveAt(int index) { lock (items) items.RemoveAt(index); }
		public IEnumerator<string> GetEnumerator() { return Snapshot().GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}
