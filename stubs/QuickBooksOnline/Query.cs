// Part of the stand-in for QuickBooks Online (not the real service): the QuickBooks query language (SELECT ... FROM ... WHERE ... ORDERBY ... STARTPOSITION ... MAXRESULTS).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace QuickBooksOnline
{
	internal sealed class Condition
	{
		public string Field;
		public string Operator;
		public readonly List<JValue> Values = new List<JValue>();
	}

	internal sealed class QueryStatement
	{
		public string Entity;
		public bool Count;
		public List<string> Fields;
		public readonly List<Condition> Where = new List<Condition>();
		public readonly List<KeyValuePair<string, bool>> OrderBy = new List<KeyValuePair<string, bool>>();
		public int Start = 1;
		public int Max = 100;

		private enum Kind { Word, Text, Number, Symbol, End }

		private sealed class Token
		{
			public Kind Kind;
			public string Text;
			public int Column;

			public bool Is(string word)
			{
				return (Kind == Kind.Word || Kind == Kind.Symbol) && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
			}

			public override string ToString()
			{
				return Kind == Kind.End ? "<EOF>" : Kind == Kind.Text ? "'" + Text + "'" : Text;
			}
		}

		private List<Token> tokens;
		private int position;

		public static QueryStatement Parse(string text)
		{
			var statement = new QueryStatement { tokens = Tokenize(text ?? "") };
			statement.ParseStatement();
			return statement;
		}

		private static List<Token> Tokenize(string text)
		{
			var result = new List<Token>();
			int i = 0;
			while (i < text.Length)
			{
				char c = text[i];
				int column = i + 1;
				if (char.IsWhiteSpace(c))
				{
					i++;
				}
				else if (c == '\'')
				{
					var value = new StringBuilder();
					i++;
					while (true)
					{
						if (i >= text.Length)
							throw QboFault.Parser("Lexical error at line 1, column " + (text.Length + 1) + ".  Encountered: <EOF> after : \"'" + value + "\"");
						if (text[i] == '\\' && i + 1 < text.Length)
						{
							value.Append(text[i + 1]);
							i += 2;
						}
						else if (text[i] == '\'' && i + 1 < text.Length && text[i + 1] == '\'')
						{
							value.Append('\'');
							i += 2;
						}
						else if (text[i] == '\'')
						{
							i++;
							break;
						}
						else
						{
							value.Append(text[i++]);
						}
					}
					result.Add(new Token { Kind = Kind.Text, Text = value.ToString(), Column = column });
				}
				else if (char.IsDigit(c) || ((c == '-' || c == '.') && i + 1 < text.Length && char.IsDigit(text[i + 1])))
				{
					int start = i++;
					while (i < text.Length && (char.IsDigit(text[i]) || text[i] == '.'))
						i++;
					result.Add(new Token { Kind = Kind.Number, Text = text.Substring(start, i - start), Column = column });
				}
				else if (char.IsLetter(c) || c == '_')
				{
					int start = i;
					while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_' || text[i] == '.'))
						i++;
					result.Add(new Token { Kind = Kind.Word, Text = text.Substring(start, i - start), Column = column });
				}
				else if (c == '<' || c == '>' || c == '!' || c == '=')
				{
					string op = i + 1 < text.Length && (text[i + 1] == '=' || (c == '<' && text[i + 1] == '>')) ? text.Substring(i, 2) : c.ToString();
					if (op == "!")
						throw QboFault.Parser("Lexical error at line 1, column " + column + ".  Encountered: \"!\"");
					result.Add(new Token { Kind = Kind.Symbol, Text = op, Column = column });
					i += op.Length;
				}
				else if (c == '(' || c == ')' || c == ',' || c == '*')
				{
					result.Add(new Token { Kind = Kind.Symbol, Text = c.ToString(), Column = column });
					i++;
				}
				else
				{
					throw QboFault.Parser("Lexical error at line 1, column " + column + ".  Encountered: \"" + c + "\"");
				}
			}
			result.Add(new Token { Kind = Kind.End, Text = "", Column = text.Length + 1 });
			return result;
		}

		private Token Peek { get { return tokens[position]; } }

		private Token Next()
		{
			Token token = tokens[position];
			if (token.Kind != Kind.End)
				position++;
			return token;
		}

		private static QboFault Unexpected(Token token, string expected)
		{
			return QboFault.Parser("Encountered \" " + token + " \" at line 1, column " + token.Column + "." + (expected == null ? "" : " Was expecting: " + expected));
		}

		private void Expect(string word)
		{
			Token token = Next();
			if (!token.Is(word))
				throw Unexpected(token, "\"" + word + "\"");
		}

		private string Identifier()
		{
			Token token = Next();
			if (token.Kind != Kind.Word)
				throw Unexpected(token, "<IDENTIFIER>");
			return token.Text;
		}

		private int Integer()
		{
			Token token = Next();
			int value;
			if (token.Kind != Kind.Number || !int.TryParse(token.Text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value))
				throw Unexpected(token, "<INTEGER>");
			return value;
		}

		private JValue Literal()
		{
			Token token = Next();
			switch (token.Kind)
			{
				case Kind.Text:
					return new JValue(token.Text);
				case Kind.Number:
					decimal number;
					if (decimal.TryParse(token.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
						return new JValue(number);
					break;
				case Kind.Word:
					if (token.Is("true") || token.Is("false"))
						return new JValue(token.Is("true"));
					break;
			}
			throw Unexpected(token, "<STRING> | <NUMBER> | true | false");
		}

		private void ParseStatement()
		{
			Expect("select");
			if (Peek.Is("*"))
			{
				Next();
			}
			else if (Peek.Is("count") && tokens[position + 1].Is("("))
			{
				Next();
				Next();
				Expect("*");
				Expect(")");
				Count = true;
			}
			else
			{
				Fields = new List<string> { Identifier() };
				while (Peek.Is(","))
				{
					Next();
					Fields.Add(Identifier());
				}
			}
			Expect("from");
			Entity = Identifier();
			bool where = false, order = false, start = false, max = false;
			while (Peek.Kind != Kind.End)
			{
				Token token = Next();
				if (token.Is("where") && !where && !order && !start && !max)
				{
					where = true;
					Where.Add(ParseCondition());
					while (Peek.Is("and"))
					{
						Next();
						Where.Add(ParseCondition());
					}
				}
				else if ((token.Is("orderby") || (token.Is("order") && Peek.Is("by"))) && !order && !start && !max)
				{
					if (token.Is("order"))
						Next();
					order = true;
					do
					{
						string field = Identifier();
						bool descending = false;
						if (Peek.Is("asc") || Peek.Is("desc"))
							descending = Next().Is("desc");
						OrderBy.Add(new KeyValuePair<string, bool>(field, descending));
					}
					while (Peek.Is(",") && Next() != null);
				}
				else if (token.Is("startposition") && !start)
				{
					start = true;
					Start = Integer();
				}
				else if (token.Is("maxresults") && !max)
				{
					max = true;
					Max = Integer();
				}
				else
				{
					throw Unexpected(token, null);
				}
			}
		}

		private Condition ParseCondition()
		{
			var condition = new Condition { Field = Identifier() };
			Token op = Next();
			if (op.Kind == Kind.Symbol && new[] { "=", "!=", "<>", "<", ">", "<=", ">=" }.Contains(op.Text))
			{
				condition.Operator = op.Text == "<>" ? "!=" : op.Text;
				condition.Values.Add(Literal());
			}
			else if (op.Is("like"))
			{
				condition.Operator = "LIKE";
				Token pattern = Peek;
				JValue value = Literal();
				if (value.Type != JTokenType.String)
					throw Unexpected(pattern, "<STRING>");
				condition.Values.Add(value);
			}
			else if (op.Is("in"))
			{
				condition.Operator = "IN";
				Expect("(");
				condition.Values.Add(Literal());
				while (Peek.Is(","))
				{
					Next();
					condition.Values.Add(Literal());
				}
				Expect(")");
			}
			else
			{
				throw Unexpected(op, "\"=\" | \"!=\" | \"<\" | \">\" | \"<=\" | \">=\" | \"LIKE\" | \"IN\"");
			}
			if (Peek.Is("or"))
				throw Unexpected(Peek, "\"AND\" | \"ORDERBY\" | \"STARTPOSITION\" | \"MAXRESULTS\" | <EOF>");
			return condition;
		}
	}

	internal static class QueryEngine
	{
		private const int MaxPageSize = 1000;

		// Runs a query and returns the QueryResponse object.
		public static JObject Execute(CompanyStore store, string text, string invoiceLinkBase)
		{
			QueryStatement query = QueryStatement.Parse(text);
			string entity = Schema.Canonical(query.Entity);
			if (entity == null)
				throw QboFault.QueryValidation("Invalid entity: " + query.Entity + " is not a supported entity");
			IEnumerable<string> paths = (query.Fields ?? new List<string>()).Concat(query.Where.Select(c => c.Field)).Concat(query.OrderBy.Select(o => o.Key));
			foreach (string path in paths)
			{
				if (!(entity == "RecurringTransaction" && path.Equals("Type", StringComparison.OrdinalIgnoreCase)) && !Schema.IsKnownProperty(entity, path))
					throw QboFault.QueryValidation("property '" + path + "' is not queryable (" + entity + ")");
			}
			lock (store.Sync)
			{
				IEnumerable<JObject> rows = store.Live(entity);
				bool mentionsActive = query.Where.Any(c => c.Field.Split('.')[0].Equals("Active", StringComparison.OrdinalIgnoreCase));
				if (Schema.HasActive(entity) && !mentionsActive)
					rows = rows.Where(r => !Json.IsFalse(r["Active"]));
				foreach (Condition condition in query.Where)
				{
					Condition c = condition;
					rows = rows.Where(r => Matches(entity, r, c));
				}
				List<JObject> matched = rows.ToList();
				if (query.Count)
					return new JObject { { "totalCount", matched.Count } };
				IOrderedEnumerable<JObject> sorted = matched.OrderBy(r => r, Comparer<JObject>.Create((a, b) => 0));
				foreach (var item in query.OrderBy)
				{
					string field = item.Key;
					var comparer = Comparer<JToken>.Create(CompareForSort);
					sorted = item.Value ? sorted.ThenByDescending(r => Value(entity, r, field), comparer) : sorted.ThenBy(r => Value(entity, r, field), comparer);
				}
				if (query.OrderBy.Count == 0)
					sorted = sorted.ThenBy(r => (JToken)new JValue(IdNumber(entity, r)), Comparer<JToken>.Create(CompareForSort));
				int start = Math.Max(1, query.Start);
				int max = query.Max < 0 ? MaxPageSize : Math.Min(query.Max, MaxPageSize);
				List<JObject> page = sorted.Skip(start - 1).Take(max).ToList();
				if (page.Count == 0)
					return new JObject();
				var result = new JArray();
				foreach (JObject row in page)
				{
					JObject copy = query.Fields == null || entity == "RecurringTransaction" ? (JObject)row.DeepClone() : Project(row, query.Fields);
					if (invoiceLinkBase != null && entity == "Invoice" && !Json.IsBlank(Json.Path(row, "BillEmail.Address")))
						copy["InvoiceLink"] = invoiceLinkBase + Json.Str(row["Id"]);
					result.Add(copy);
				}
				return new JObject { { entity, result }, { "startPosition", start }, { "maxResults", page.Count } };
			}
		}

		private static decimal IdNumber(string entity, JObject row)
		{
			decimal id;
			return decimal.TryParse(Json.Str(CompanyStore.Inner(entity, row)?["Id"]), NumberStyles.Integer, Json.Inv, out id) ? id : 0m;
		}

		private static JToken Value(string entity, JObject row, string path)
		{
			if (entity == "RecurringTransaction")
			{
				if (path.Equals("Type", StringComparison.OrdinalIgnoreCase))
					return new JValue(CompanyStore.RecurringType(row));
				row = CompanyStore.Inner(entity, row);
			}
			JToken token = Json.Path(row, path);
			if (token is JObject && ((JObject)token).Property("value") != null)
				token = token["value"];
			return token;
		}

		private static bool Matches(string entity, JObject row, Condition condition)
		{
			JToken value = Value(entity, row, condition.Field);
			// QuickBooks filters a vendor's Balance and an account's CurrentBalance by their credit-side (negated) value.
			if ((entity == "Vendor" && condition.Field.Equals("Balance", StringComparison.OrdinalIgnoreCase)) || (entity == "Account" && condition.Field.Equals("CurrentBalance", StringComparison.OrdinalIgnoreCase)))
			{
				decimal number;
				if (Json.TryDecimal(value, out number))
					value = new JValue(-number);
			}
			JValue literal = condition.Values[0];
			bool blankLiteral = literal.Type == JTokenType.String && ((string)literal).Length > 0 && string.IsNullOrWhiteSpace((string)literal);
			int? comparison;
			switch (condition.Operator)
			{
				case "=":
					if (blankLiteral)
						return Json.IsBlank(value);
					comparison = Compare(value, literal);
					return comparison == 0;
				case "!=":
					if (blankLiteral)
						return !Json.IsBlank(value);
					comparison = Compare(value, literal);
					return comparison != null && comparison != 0;
				case "<":
					comparison = Compare(value, literal);
					return comparison < 0;
				case ">":
					comparison = Compare(value, literal);
					return comparison > 0;
				case "<=":
					comparison = Compare(value, literal);
					return comparison <= 0;
				case ">=":
					comparison = Compare(value, literal);
					return comparison >= 0;
				case "LIKE":
					string text = Json.Str(value);
					if (text == null || value is JContainer)
						return false;
					string pattern = "^" + string.Join(".*", ((string)literal).Split('%').Select(Regex.Escape)) + "$";
					return Regex.IsMatch(text, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
				case "IN":
					return condition.Values.Any(v => Compare(value, v) == 0);
			}
			return false;
		}

		// Compares a stored value with a literal: booleans, numbers, dates (chronologically), then text without regard to case.
		public static int? Compare(JToken value, JToken literal)
		{
			if (value == null || literal == null || value.Type == JTokenType.Null || literal.Type == JTokenType.Null || value is JContainer || literal is JContainer)
				return null;
			if (value.Type == JTokenType.Boolean || literal.Type == JTokenType.Boolean)
			{
				bool? a = Json.IsTrue(value) ? true : Json.IsFalse(value) ? false : (bool?)null;
				bool? b = Json.IsTrue(literal) ? true : Json.IsFalse(literal) ? false : (bool?)null;
				return a == null || b == null ? (int?)null : a.Value.CompareTo(b.Value);
			}
			decimal x, y;
			if (Json.TryDecimal(value, out x) && Json.TryDecimal(literal, out y))
				return x.CompareTo(y);
			DateTimeOffset d1, d2;
			string s1 = Json.Str(value), s2 = Json.Str(literal);
			if (Json.TryDate(s1, out d1) && Json.TryDate(s2, out d2))
				return d1.CompareTo(d2);
			return string.Compare(s1, s2, StringComparison.OrdinalIgnoreCase);
		}

		private static int CompareForSort(JToken a, JToken b)
		{
			bool aMissing = a == null || a.Type == JTokenType.Null, bMissing = b == null || b.Type == JTokenType.Null;
			if (aMissing || bMissing)
				return aMissing == bMissing ? 0 : aMissing ? -1 : 1;
			return Compare(a, b) ?? string.Compare(a.ToString(), b.ToString(), StringComparison.Ordinal);
		}

		// Copies the selected properties (dotted paths included), as QuickBooks returns a sparse entity.
		private static JObject Project(JObject row, IEnumerable<string> fields)
		{
			var result = new JObject();
			foreach (string field in new[] { "Id" }.Concat(fields))
			{
				JObject source = row, target = result;
				string[] parts = field.Split('.');
				for (int i = 0; i < parts.Length && source != null; i++)
				{
					JProperty property = source.Properties().FirstOrDefault(p => p.Name.Equals(parts[i], StringComparison.OrdinalIgnoreCase));
					if (property == null)
						break;
					if (i == parts.Length - 1)
					{
						target[property.Name] = property.Value.DeepClone();
					}
					else
					{
						if (!(target[property.Name] is JObject))
							target[property.Name] = new JObject();
						target = (JObject)target[property.Name];
						source = property.Value as JObject;
					}
				}
			}
			result["domain"] = "QBO";
			result["sparse"] = true;
			return result;
		}
	}
}
