// Part of the stand-in for QuickBooks Online (not the real service): one company's entities in memory, with create, update, delete, validation and the fields QuickBooks computes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace QuickBooksOnline
{
	/// <summary>
	/// Keeps each entity list twice: in order in rows, and by Id in index. Both hold the same
	/// JObject instances, so a write must change both together. AddDirect, Save and Delete take the
	/// Sync lock, check and normalize the body, store it and set dirty. Get, List, Save, Delete and
	/// ChangeDataCapture first call EnsureComputed, which runs only after a change. It rebuilds
	/// qualified names, payment-linked balances, customer and vendor balances, account balances
	/// from the ledger, and the names inside references. A RecurringTransaction is stored wrapped
	/// as {type: transaction}, and Inner unwraps it before its fields are read. Get, List and Save
	/// hand out deep copies, while Live and Rows give the stored rows themselves.
	/// </summary>
	internal sealed class CompanyStore
	{
		private sealed class Deletion
		{
			public string Entity;
			public string Id;
			public DateTimeOffset Time;
		}

		private static readonly string[] salesForms = { "Invoice", "SalesReceipt", "Estimate", "CreditMemo", "RefundReceipt" };
		private static readonly string[] people = { "Customer", "Vendor", "Employee" };

		private readonly Dictionary<string, List<JObject>> rows = new Dictionary<string, List<JObject>>(StringComparer.OrdinalIgnoreCase);
		private readonly Dictionary<string, Dictionary<string, JObject>> index = new Dictionary<string, Dictionary<string, JObject>>(StringComparer.OrdinalIgnoreCase);
		private readonly Dictionary<string, long> lastIds = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);
		private readonly List<Deletion> deletions = new List<Deletion>();
		private bool dirty = true;

		public readonly object Sync = new object();

		public CompanyStore(JObject entities)
		{
			foreach (string name in Schema.EntityNames)
			{
				rows[name] = new List<JObject>();
				index[name] = new Dictionary<string, JObject>();
			}
			if (entities == null)
				return;
			foreach (JProperty property in entities.Properties())
			{
				string entity = Schema.Canonical(property.Name);
				if (entity == null)
					throw new InvalidOperationException("The seed names an unknown entity: " + property.Name);
				foreach (JObject value in ((JArray)property.Value).OfType<JObject>())
					AddDirect(entity, value);
			}
		}

		// ---- reading -------------------------------------------------------

		public IEnumerable<JObject> Live(string entity)
		{
			EnsureComputed();
			List<JObject> list;
			return rows.TryGetValue(entity, out list) ? list : Enumerable.Empty<JObject>();
		}

		// The stored rows without bringing computed fields up to date (for the ledger, which computes them).
		public IEnumerable<JObject> Rows(string entity)
		{
			List<JObject> list;
			return rows.TryGetValue(entity, out list) ? list : Enumerable.Empty<JObject>();
		}

		public JObject Find(string entity, string id)
		{
			Dictionary<string, JObject> map;
			JObject value;
			if (id == null || !index.TryGetValue(entity, out map) || !map.TryGetValue(id, out value))
				return null;
			return value;
		}

		public JObject Get(string entity, string id)
		{
			lock (Sync)
			{
				EnsureComputed();
				JObject value = Find(entity, id);
				return value == null ? null : (JObject)value.DeepClone();
			}
		}

		public IList<JObject> List(string entity)
		{
			lock (Sync)
				return Live(entity).Select(x => (JObject)x.DeepClone()).ToList();
		}

		public static string RecurringType(JObject wrapper)
		{
			return wrapper.Properties().Select(p => Schema.Canonical(p.Name)).FirstOrDefault(n => n != null && Schema.RecurringTypes.Contains(n));
		}

		public static JObject Inner(string entity, JObject value)
		{
			if (entity != "RecurringTransaction")
				return value;
			string type = RecurringType(value);
			return type == null ? value : Json.Prop(value, type) as JObject;
		}

		public JObject FirstAccount(string subType, string accountType)
		{
			return rows["Account"].FirstOrDefault(a => Json.Str(a["AccountSubType"]) == subType && !Json.IsFalse(a["Active"]))
				?? rows["Account"].FirstOrDefault(a => Json.Str(a["AccountType"]) == accountType && !Json.IsFalse(a["Active"]));
		}

		public string DisplayNameOf(string entity, string id)
		{
			JObject row = Find(entity, id);
			if (row == null)
				return null;
			return Json.Str(row["FullyQualifiedName"]) ?? Json.Str(row["DisplayName"]) ?? Json.Str(row["Name"]) ?? Json.Str(row["CompanyName"]);
		}

		// ---- writing -------------------------------------------------------

		// Stores a value as it is (for the seed and for tests): only Id, SyncToken, MetaData and computed fields are added.
		public string AddDirect(string entity, JObject value)
		{
			lock (Sync)
			{
				value = (JObject)value.DeepClone();
				JObject inner = Inner(entity, value);
				string type = entity == "RecurringTransaction" ? RecurringType(value) : entity;
				if (inner == null || type == null)
					throw new ArgumentException("A RecurringTransaction wraps one transaction under its type name.");
				Normalize(type, inner, entity == "RecurringTransaction");
				string id = Json.Str(inner["Id"]);
				if (string.IsNullOrEmpty(id))
					id = NextId(entity);
				else
					NoteId(entity, id);
				inner["Id"] = id;
				if (inner["SyncToken"] == null)
					inner["SyncToken"] = "0";
				var meta = inner["MetaData"] as JObject;
				if (meta == null)
				{
					string now = Json.Timestamp(Json.Now());
					inner["MetaData"] = meta = new JObject { { "CreateTime", now }, { "LastUpdatedTime", now } };
				}
				if (meta["LastUpdatedTime"] == null)
					meta["LastUpdatedTime"] = meta["CreateTime"];
				if (Find(entity, id) != null)
					throw new ArgumentException(entity + " " + id + " exists already.");
				rows[entity].Add(value);
				index[entity][id] = value;
				dirty = true;
				return id;
			}
		}

		// Create (no Id) or update (Id and SyncToken) as POST /{entity} does.
		public JObject Save(string entity, JObject body)
		{
			lock (Sync)
			{
				EnsureComputed();
				if (!Schema.IsWritable(entity))
					throw Unsupported("Create/Update", entity);
				string type = entity;
				JObject inner = body;
				bool template = entity == "RecurringTransaction";
				if (template)
				{
					type = RecurringType(body);
					if (type != null)
						inner = Json.Prop(body, type) as JObject;
					else if (Json.Str(body["Id"]) != null && Find(entity, Json.Str(body["Id"])) != null)
						type = RecurringType(Find(entity, Json.Str(body["Id"])));
					if (type == null || inner == null)
						throw QboFault.Invalid("A RecurringTransaction holds one transaction under its type name, e.g. {\"Invoice\":{...}}", "RecurringTransaction");
				}
				CheckProperties(template ? "RecurringTransaction" : entity, inner);
				Coerce(inner);
				string id = Json.Str(inner["Id"]);
				JObject saved = string.IsNullOrEmpty(id) ? Create(entity, type, inner) : Update(entity, type, inner, id);
				EnsureComputed();
				return (JObject)Find(entity, Json.Str(saved["Id"])).DeepClone();
			}
		}

		private JObject Create(string entity, string type, JObject body)
		{
			bool template = entity == "RecurringTransaction";
			var value = (JObject)body.DeepClone();
			foreach (string name in new[] { "Id", "SyncToken", "MetaData", "sparse", "domain", "status" })
				value.Remove(name);
			CheckRequired(type, value, template);
			CheckReferences(type, value);
			Normalize(type, value, template);
			CheckDuplicate(type, value, null);
			string id = NextId(entity);
			string now = Json.Timestamp(Json.Now());
			value.AddFirst(new JProperty("Id", id));
			value["SyncToken"] = "0";
			value["MetaData"] = new JObject { { "CreateTime", now }, { "LastUpdatedTime", now } };
			JObject stored = template ? new JObject { { type, value } } : value;
			rows[entity].Add(stored);
			index[entity][id] = stored;
			dirty = true;
			return value;
		}

		private JObject Update(string entity, string type, JObject body, string id)
		{
			bool template = entity == "RecurringTransaction";
			JObject stored = Find(entity, id);
			if (stored == null)
				throw QboFault.NotFound(type, id);
			JObject existing = Inner(entity, stored);
			if (template && RecurringType(stored) != type)
				throw QboFault.Invalid("RecurringTransaction " + id + " holds a " + RecurringType(stored) + ", not a " + type, "RecurringTransaction");
			CheckSyncToken(existing, body);
			CheckReferences(type, body);
			JObject merged;
			if (Json.IsTrue(body["sparse"]))
			{
				merged = (JObject)existing.DeepClone();
				foreach (JProperty property in body.Properties())
				{
					if (IsBookkeeping(property.Name))
						continue;
					if (property.Value.Type == JTokenType.Null)
						merged.Remove(property.Name);
					else
						merged[property.Name] = property.Value.DeepClone();
				}
			}
			else
			{
				merged = new JObject { { "Id", id } };
				foreach (JProperty property in body.Properties())
				{
					if (!IsBookkeeping(property.Name) && property.Value.Type != JTokenType.Null)
						merged[property.Name] = property.Value.DeepClone();
				}
			}
			CheckRequired(type, merged, template);
			Normalize(type, merged, template);
			CheckDuplicate(type, merged, id);
			merged["SyncToken"] = (long.Parse(Json.Str(existing["SyncToken"]) ?? "0", Json.Inv) + 1).ToString(Json.Inv);
			merged["MetaData"] = new JObject { { "CreateTime", existing["MetaData"]?["CreateTime"] }, { "LastUpdatedTime", Json.Timestamp(Json.Now()) } };
			JObject replacement = template ? new JObject { { type, merged } } : merged;
			List<JObject> list = rows[entity];
			list[list.IndexOf(stored)] = replacement;
			index[entity][id] = replacement;
			dirty = true;
			return merged;
		}

		public JObject Delete(string entity, JObject body)
		{
			lock (Sync)
			{
				EnsureComputed();
				if (Schema.NameLists.Contains(entity) || !Schema.IsWritable(entity) || entity == "CompanyInfo" || entity == "Preferences")
					throw Unsupported("Delete", entity);
				string type = entity;
				JObject inner = body;
				if (entity == "RecurringTransaction")
				{
					type = RecurringType(body);
					inner = type == null ? body : (Json.Prop(body, type) as JObject ?? body);
				}
				string id = Json.Str(inner["Id"]);
				if (string.IsNullOrEmpty(id))
					throw QboFault.Required("Id");
				JObject stored = Find(entity, id);
				if (stored == null)
					throw QboFault.NotFound(type ?? entity, id);
				CheckSyncToken(Inner(entity, stored), inner);
				rows[entity].Remove(stored);
				index[entity].Remove(id);
				deletions.Add(new Deletion { Entity = entity, Id = id, Time = Json.Now() });
				dirty = true;
				return new JObject { { "status", "Deleted" }, { "domain", "QBO" }, { "Id", id } };
			}
		}

		// Changed and deleted entities since a time, as GET /cdc returns them.
		public JObject ChangeDataCapture(string entityList, string changedSince)
		{
			lock (Sync)
			{
				EnsureComputed();
				if (string.IsNullOrWhiteSpace(entityList))
					throw QboFault.Required("entities");
				DateTimeOffset since;
				if (string.IsNullOrWhiteSpace(changedSince))
					throw QboFault.Required("changedSince");
				// An unescaped "+" of a time zone offset arrives as a space.
				if (!Json.TryDate(changedSince.Trim(), out since) && !Json.TryDate(changedSince.Trim().Replace(' ', '+'), out since))
					throw QboFault.Invalid("changedSince is not a valid date-time: " + changedSince, "changedSince");
				since = new DateTimeOffset(since.Ticks - since.Ticks % TimeSpan.TicksPerSecond, since.Offset);
				if (since < Json.Now().AddDays(-30))
					throw QboFault.Validation("Invalid Request", "changedSince cannot be more than 30 days in the past", "4001", "changedSince");
				var responses = new JArray();
				foreach (string name in entityList.Split(',').Select(x => x.Trim()).Where(x => x.Length > 0))
				{
					string entity = Schema.Canonical(name);
					if (entity == null)
						throw QboFault.Validation("Invalid Request", "Unsupported entity for CDC: " + name, "4001", "entities");
					var changed = new JArray();
					foreach (JObject row in rows[entity])
					{
						DateTimeOffset updated;
						if (Json.TryDate(Json.Str(Inner(entity, row)?["MetaData"]?["LastUpdatedTime"]), out updated) && updated >= since)
							changed.Add(row.DeepClone());
					}
					foreach (Deletion deletion in deletions.Where(d => d.Entity == entity && d.Time >= since))
						changed.Add(new JObject { { "Id", deletion.Id }, { "status", "Deleted" }, { "domain", "QBO" }, { "MetaData", new JObject { { "LastUpdatedTime", Json.Timestamp(deletion.Time) } } } });
					var response = new JObject();
					if (changed.Count > 0)
						response[entity] = changed;
					response["startPosition"] = 1;
					response["maxResults"] = changed.Count;
					response["totalCount"] = changed.Count;
					responses.Add(response);
				}
				return new JObject { { "CDCResponse", new JArray(new JObject { { "QueryResponse", responses } }) } };
			}
		}

		// ---- validation ----------------------------------------------------

		private static bool IsBookkeeping(string name)
		{
			return name == "Id" || name == "SyncToken" || name == "MetaData" || name == "sparse" || name == "domain" || name == "status";
		}

		private static QboFault Unsupported(string operation, string entity)
		{
			return QboFault.Validation("Unsupported Operation", "Operation " + operation + " is not supported for " + entity + (Schema.NameLists.Contains(entity) ? "; make it inactive instead (update with Active = false)" : ""), "500");
		}

		private static void CheckSyncToken(JObject existing, JObject body)
		{
			string token = Json.Str(body["SyncToken"]);
			if (string.IsNullOrEmpty(token))
				throw QboFault.Required("SyncToken");
			if (token != Json.Str(existing["SyncToken"]))
				throw QboFault.Stale(Json.Str(existing["Id"]));
		}

		private static void CheckProperties(string entity, JObject body)
		{
			foreach (JProperty property in body.Properties())
			{
				if (!Schema.IsKnownProperty(entity, property.Name))
					throw QboFault.Invalid("Property Name:Unrecognized field \"" + property.Name + "\" specified is unsupported or invalid", property.Name);
			}
		}

		private static void CheckRequired(string type, JObject value, bool template)
		{
			foreach (string rule in Schema.Required(type))
			{
				string[] names = rule.Split('|');
				if (names.All(n => Json.IsBlank(value[n])))
					throw QboFault.Required(names[0]);
			}
			if (template && Json.IsBlank(Json.Path(value, "RecurringInfo.Name")))
				throw QboFault.Required("RecurringInfo.Name");
			var lines = value["Line"] as JArray;
			if (lines == null)
				return;
			foreach (JToken token in lines)
			{
				var line = token as JObject;
				if (line == null)
					throw QboFault.Invalid("Each Line is an object", "Line");
				string detail = Json.Str(line["DetailType"]);
				if (detail == null && line["LinkedTxn"] == null && type != "Payment" && type != "BillPayment")
					throw QboFault.Required("Line.DetailType");
				if (detail != "SubTotalLineDetail" && detail != "DescriptionOnly" && detail != "DiscountLineDetail" && detail != "GroupLineDetail" && Json.IsBlank(line["Amount"])
					&& !(detail == "SalesItemLineDetail" && !Json.IsBlank(Json.Path(line, detail + ".Qty")) && !Json.IsBlank(Json.Path(line, detail + ".UnitPrice"))))
					throw QboFault.Required("Line.Amount");
				if (detail == "JournalEntryLineDetail" && (Json.IsBlank(Json.Path(line, "JournalEntryLineDetail.PostingType")) || Json.IsBlank(Json.Path(line, "JournalEntryLineDetail.AccountRef"))))
					throw QboFault.Required("Line.JournalEntryLineDetail." + (Json.IsBlank(Json.Path(line, "JournalEntryLineDetail.PostingType")) ? "PostingType" : "AccountRef"));
				if (detail == "AccountBasedExpenseLineDetail" && Json.IsBlank(Json.Path(line, "AccountBasedExpenseLineDetail.AccountRef")))
					throw QboFault.Required("Line.AccountBasedExpenseLineDetail.AccountRef");
			}
		}

		// Every reference inside a value (a ...Ref or Entity object with a value, or a LinkedTxn): target entity, id, the reference, its path.
		private static IEnumerable<Tuple<string, string, JObject, string>> References(string owner, JToken token, string path)
		{
			if (token is JArray)
				return token.SelectMany(item => References(owner, item, path)).ToList();
			var obj = token as JObject;
			var found = new List<Tuple<string, string, JObject, string>>();
			foreach (JProperty property in obj == null ? Enumerable.Empty<JProperty>() : obj.Properties())
			{
				var reference = property.Value as JObject;
				if (reference != null && (property.Name.EndsWith("Ref", StringComparison.Ordinal) || property.Name == "Entity") && !Json.IsBlank(reference["value"]))
				{
					string target = Schema.RefTarget(property.Name, owner, Json.Str(reference["type"]) ?? Json.Str(obj["Type"]) ?? Json.Str(obj["type"]));
					if (target != null)
						found.Add(Tuple.Create(target, Json.Str(reference["value"]), reference, path + property.Name));
				}
				else if (property.Name == "LinkedTxn")
				{
					foreach (JObject link in property.Value.OfType<JObject>())
					{
						string type = Schema.Canonical(Json.Str(link["TxnType"]));
						if (type != null && Schema.Transactions.Contains(type))
							found.Add(Tuple.Create(type, Json.Str(link["TxnId"]), (JObject)null, path + property.Name));
					}
				}
				else
				{
					found.AddRange(References(owner, property.Value, path + property.Name + "."));
				}
			}
			return found;
		}

		private void CheckReferences(string owner, JObject value)
		{
			foreach (var reference in References(owner, value, ""))
			{
				string target = reference.Item1, id = reference.Item2;
				if (target == "TaxCode" && !id.All(char.IsDigit))
					continue;
				JObject found = Find(target, id);
				if (found == null)
					throw QboFault.Validation("Invalid Reference Id", "Invalid Reference Id : " + target + " " + id + " referred to by this " + owner + " has been deleted or does not exist", "2500", reference.Item4);
				if (Json.IsFalse(found["Active"]))
					throw QboFault.Validation("Invalid Reference Id", "Invalid Reference Id : Something you're trying to use has been made inactive. Check the fields with accounts, customers, items, vendors or employees. (" + target + " " + id + ")", "2500", reference.Item4);
			}
		}

		private void CheckDuplicate(string entity, JObject value, string id)
		{
			string property = Schema.NameProperty(entity);
			string name = property == null ? null : Json.Str(value[property]);
			if (string.IsNullOrWhiteSpace(name) || Json.IsFalse(value["Active"]))
				return;
			bool person = people.Contains(entity);
			string parent = Json.RefId(value, "ParentRef");
			foreach (string other in person ? people : new[] { entity })
			{
				foreach (JObject row in rows[other])
				{
					if ((other == entity && Json.Str(row["Id"]) == id) || Json.IsFalse(row["Active"]))
						continue;
					if (!string.Equals(Json.Str(row[property]), name.Trim(), StringComparison.OrdinalIgnoreCase))
						continue;
					if (!person && Json.RefId(row, "ParentRef") != parent)
						continue;
					string what = person ? "customer, vendor or employee" : entity.ToLowerInvariant();
					throw QboFault.Validation("Duplicate Name Exists Error", "The name supplied already exists. : Another " + what + " is already using this name. Please use a different name.", "6240", property);
				}
			}
		}

		// ---- normalization: defaults and the fields QuickBooks computes on write ----

		private static void Coerce(JObject value)
		{
			foreach (JProperty property in value.Properties().ToList())
			{
				if (property.Value.Type == JTokenType.String)
				{
					string text = (string)property.Value;
					decimal number;
					if (Schema.BooleanProperties.Contains(property.Name) && (text == "true" || text == "false" || text == "True" || text == "False"))
						property.Value = text.Equals("true", StringComparison.OrdinalIgnoreCase);
					else if (Schema.NumberProperties.Contains(property.Name) && decimal.TryParse(text, NumberStyles.Float, Json.Inv, out number))
						property.Value = number;
				}
				else if (property.Value.Type == JTokenType.Object)
				{
					Coerce((JObject)property.Value);
				}
				else if (property.Value.Type == JTokenType.Array)
				{
					foreach (JObject item in property.Value.OfType<JObject>())
						Coerce(item);
				}
			}
		}

		private void Normalize(string type, JObject value, bool template)
		{
			Coerce(value);
			value["domain"] = "QBO";
			value["sparse"] = false;
			if (Schema.HasActive(type) && value["Active"] == null)
				value["Active"] = true;
			switch (type)
			{
				case "Customer":
				case "Vendor":
				case "Employee":
					if (Json.IsBlank(value["DisplayName"]))
					{
						string full = string.Join(" ", new[] { "Title", "GivenName", "MiddleName", "FamilyName", "Suffix" }.Select(n => Json.Str(value[n])).Where(s => !string.IsNullOrWhiteSpace(s)));
						value["DisplayName"] = full.Length > 0 ? full : Json.Str(value["CompanyName"]);
					}
					value["DisplayName"] = Json.Str(value["DisplayName"]).Trim();
					if (Json.IsBlank(value["PrintOnCheckName"]))
						value["PrintOnCheckName"] = value["DisplayName"];
					if (type != "Employee" && value["CurrencyRef"] == null)
						value["CurrencyRef"] = Usd();
					if (type != "Employee" && value["Balance"] == null)
						value["Balance"] = 0m;
					break;
				case "Account":
					string classification = Schema.Classification(Json.Str(value["AccountType"]));
					if (classification == null)
						throw QboFault.Invalid("Invalid Enumeration : AccountType " + Json.Str(value["AccountType"]) + " is not valid", "AccountType");
					value["Classification"] = classification;
					if (Json.IsBlank(value["AccountSubType"]))
						value["AccountSubType"] = Schema.DefaultSubType(Json.Str(value["AccountType"]));
					if (value["CurrencyRef"] == null)
						value["CurrencyRef"] = Usd();
					break;
				case "Item":
					string itemType = Json.Str(value["Type"]);
					if (!new[] { "Service", "NonInventory", "Inventory", "Group", "Category" }.Contains(itemType))
						throw QboFault.Invalid("Invalid Enumeration : Item Type " + itemType + " is not valid", "Type");
					break;
				case "Term":
					if (Json.IsBlank(value["Type"]))
						value["Type"] = "STANDARD";
					break;
				case "PaymentMethod":
					if (Json.IsBlank(value["Type"]))
						value["Type"] = "NON_CREDIT_CARD";
					break;
			}
			if (!Schema.Transactions.Contains(type))
				return;
			if (value["CurrencyRef"] == null && type != "TimeActivity")
				value["CurrencyRef"] = Usd();
			if (!template && Json.IsBlank(value["TxnDate"]))
				value["TxnDate"] = Json.Today();
			decimal total = ComputeLines(type, value);
			switch (type)
			{
				case "Payment":
				case "BillPayment":
				case "Transfer":
				case "TimeActivity":
					break;
				case "JournalEntry":
					value["TotalAmt"] = total;
					break;
				default:
					total += Json.Dec(Json.Path(value, "TxnTaxDetail.TotalTax"));
					if (type == "Deposit")
						total -= Json.Dec(Json.Path(value, "CashBack.Amount"));
					value["TotalAmt"] = Json.Round(total);
					break;
			}
			if (!template && (type == "Invoice" || type == "Bill"))
			{
				if (value["Balance"] == null)
					value["Balance"] = value["TotalAmt"];
				if (!template && Json.IsBlank(value["DueDate"]))
					value["DueDate"] = DueDate(type, value);
			}
			if (type == "CreditMemo")
				value["RemainingCredit"] = value["Balance"] = value["TotalAmt"];
			if (type == "SalesReceipt" || type == "RefundReceipt")
				value["Balance"] = 0m;
			if (type == "Estimate" && Json.IsBlank(value["TxnStatus"]))
				value["TxnStatus"] = "Pending";
			if (salesForms.Contains(type))
			{
				if (value["PrintStatus"] == null)
					value["PrintStatus"] = "NotSet";
				if (value["EmailStatus"] == null && type != "RefundReceipt")
					value["EmailStatus"] = "NotSet";
				if (!template && Json.IsBlank(value["DocNumber"]) && !Json.IsTrue(Json.Path(Find("Preferences", "1"), "SalesFormsPrefs.CustomTxnNumbers")))
					value["DocNumber"] = NextDocNumber();
			}
			if ((type == "Payment" || type == "SalesReceipt") && value["DepositToAccountRef"] == null)
				value["DepositToAccountRef"] = AccountRef(FirstAccount("UndepositedFunds", "Other Current Asset") ?? FirstAccount("Checking", "Bank"));
			if ((type == "Bill" || type == "VendorCredit" || type == "BillPayment") && value["APAccountRef"] == null)
				value["APAccountRef"] = AccountRef(FirstAccount("AccountsPayable", "Accounts Payable"));
			if (value["APAccountRef"] != null && value["APAccountRef"].Type == JTokenType.Null)
				value.Remove("APAccountRef");
			if (value["DepositToAccountRef"] != null && value["DepositToAccountRef"].Type == JTokenType.Null)
				value.Remove("DepositToAccountRef");
		}

		/// <summary>
		/// When a customer, vendor, account or transaction has no CurrencyRef, this stub always
		/// fills in US dollars, whatever the company's settings. QuickBooks Online instead fills in
		/// the company's home currency.
		/// </summary>
		private static JObject Usd()
		{
			return new JObject { { "value", "USD" }, { "name", "United States Dollar" } };
		}

		private static JToken AccountRef(JObject account)
		{
			return account == null ? (JToken)JValue.CreateNull() : new JObject { { "value", account["Id"] }, { "name", account["Name"] } };
		}

		// Gives lines their Ids and amounts, and returns the transaction total (debits for a journal entry).
		private static decimal ComputeLines(string type, JObject value)
		{
			var lines = value["Line"] as JArray;
			if (lines == null)
				return 0m;
			long nextId = lines.OfType<JObject>().Select(l => { long n; return long.TryParse(Json.Str(l["Id"]), out n) ? n : 0; }).DefaultIfEmpty(0).Max() + 1;
			int lineNum = 0;
			decimal running = 0m, total = 0m, debits = 0m, credits = 0m;
			foreach (JObject line in lines.OfType<JObject>())
			{
				string detailType = Json.Str(line["DetailType"]);
				if (detailType == null)
				{
					total += Json.Dec(line["Amount"]);
					continue;
				}
				if (detailType == "SubTotalLineDetail")
				{
					line["Amount"] = Json.Round(running);
					if (line["SubTotalLineDetail"] == null)
						line["SubTotalLineDetail"] = new JObject();
					continue;
				}
				if (Json.IsBlank(line["Id"]))
					line["Id"] = (nextId++).ToString(Json.Inv);
				line["LineNum"] = ++lineNum;
				var detail = line[detailType] as JObject;
				decimal amount = Json.Dec(line["Amount"]);
				if ((detailType == "SalesItemLineDetail" || detailType == "ItemBasedExpenseLineDetail") && detail != null)
				{
					decimal qty, price;
					bool hasQty = Json.TryDecimal(detail["Qty"], out qty), hasPrice = Json.TryDecimal(detail["UnitPrice"], out price);
					if (hasQty && hasPrice)
					{
						if (Json.IsBlank(line["Amount"]))
							amount = Json.Round(qty * price);
						else if (Math.Abs(amount - qty * price) > 0.005m)
							throw QboFault.Validation("Amount calculation incorrect in the request", "Amount is not equal to UnitPrice * Qty. Supplied value:" + amount.ToString(Json.Inv), "6070", "Line.Amount");
					}
				}
				else if (detailType == "DiscountLineDetail" && detail != null)
				{
					if (Json.IsTrue(detail["PercentBased"]))
						amount = Json.Round(running * Json.Dec(detail["DiscountPercent"]) / 100m);
					line["Amount"] = amount;
					total -= amount;
					running -= amount;
					continue;
				}
				else if (detailType == "GroupLineDetail" && detail != null)
				{
					amount = ComputeLines("Group", detail);
				}
				else if (detailType == "JournalEntryLineDetail" && detail != null)
				{
					if (string.Equals(Json.Str(detail["PostingType"]), "Debit", StringComparison.OrdinalIgnoreCase))
						debits += amount;
					else if (string.Equals(Json.Str(detail["PostingType"]), "Credit", StringComparison.OrdinalIgnoreCase))
						credits += amount;
					else
						throw QboFault.Invalid("Invalid Enumeration : PostingType " + Json.Str(detail["PostingType"]) + " is not valid", "Line.JournalEntryLineDetail.PostingType");
				}
				line["Amount"] = Json.Round(amount);
				running += amount;
				total += amount;
			}
			if (type == "JournalEntry")
			{
				if (debits != credits)
					throw QboFault.BusinessRule("Transaction is not balanced: debits " + Json.Money(debits) + ", credits " + Json.Money(credits), "Line");
				return debits;
			}
			return total;
		}

		private string DueDate(string type, JObject value)
		{
			string termId = Json.RefId(value, "SalesTermRef");
			if (termId == null)
			{
				JObject party = type == "Invoice" ? Find("Customer", Json.RefId(value, "CustomerRef")) : Find("Vendor", Json.RefId(value, "VendorRef"));
				termId = Json.RefId(party, "SalesTermRef") ?? Json.RefId(party, "TermRef");
			}
			DateTimeOffset date;
			if (!Json.TryDate(Json.Str(value["TxnDate"]), out date))
				return Json.Str(value["TxnDate"]);
			return date.AddDays((double)Json.Dec(Find("Term", termId)?["DueDays"])).ToString("yyyy-MM-dd", Json.Inv);
		}

		private string NextDocNumber()
		{
			long max = 1000;
			foreach (string form in salesForms)
			{
				foreach (JObject row in rows[form])
				{
					long number;
					if (long.TryParse(Json.Str(row["DocNumber"]), out number) && number > max)
						max = number;
				}
			}
			return (max + 1).ToString(Json.Inv);
		}

		private string SequenceOf(string entity)
		{
			return Schema.Transactions.Contains(entity) ? "Transaction" : entity;
		}

		private void NoteId(string entity, string id)
		{
			long number;
			string sequence = SequenceOf(entity);
			long last;
			lastIds.TryGetValue(sequence, out last);
			if (long.TryParse(id, out number) && number > last)
				lastIds[sequence] = number;
		}

		private string NextId(string entity)
		{
			string sequence = SequenceOf(entity);
			long last;
			lastIds.TryGetValue(sequence, out last);
			lastIds[sequence] = ++last;
			return last.ToString(Json.Inv);
		}

		// ---- fields that follow from other entities (balances, names, hierarchy) ----

		private void EnsureComputed()
		{
			if (!dirty)
				return;
			dirty = false;
			foreach (string entity in new[] { "Customer", "Item", "Account", "Class", "Department" })
				ComputeHierarchy(entity);
			ApplyPayments("Payment", "Invoice", "CreditMemo");
			ApplyPayments("BillPayment", "Bill", "VendorCredit");
			ComputePartyBalances();
			ComputeAccountBalances();
			foreach (var pair in rows)
			{
				foreach (JObject row in pair.Value)
					FillReferenceNames(pair.Key == "RecurringTransaction" ? RecurringType(row) : pair.Key, Inner(pair.Key, row));
			}
		}

		private void ComputeHierarchy(string entity)
		{
			string nameProperty = Schema.NameProperty(entity);
			var names = new Dictionary<string, string>();
			Func<JObject, int, string> fullName = null;
			fullName = (row, depth) =>
			{
				string id = Json.Str(row["Id"]), cached;
				if (names.TryGetValue(id, out cached))
					return cached;
				JObject parent = Find(entity, Json.RefId(row, "ParentRef"));
				string own = Json.Str(row[nameProperty]) ?? "";
				string result = parent == null || depth > 20 ? own : fullName(parent, depth + 1) + ":" + own;
				names[id] = result;
				return result;
			};
			string subFlag = entity == "Customer" ? "Job" : "Sub" + (entity == "Account" ? "Account" : entity);
			foreach (JObject row in rows[entity])
			{
				string full = fullName(row, 0);
				row["FullyQualifiedName"] = full;
				bool isChild = Find(entity, Json.RefId(row, "ParentRef")) != null;
				row[subFlag] = isChild;
				if (entity == "Customer" || entity == "Item")
					row["Level"] = full.Count(c => c == ':');
				if (entity == "Customer" && row["BillWithParent"] == null)
					row["BillWithParent"] = false;
			}
		}

		private void ApplyPayments(string paymentType, string chargeType, string creditType)
		{
			var paid = new Dictionary<string, decimal>();
			var links = new Dictionary<string, List<string>>();
			foreach (JObject payment in rows[paymentType])
			{
				decimal applied = 0m;
				foreach (JObject line in (payment["Line"] as JArray ?? new JArray()).OfType<JObject>())
				{
					decimal amount = Json.Dec(line["Amount"]);
					foreach (JObject link in (line["LinkedTxn"] as JArray ?? new JArray()).OfType<JObject>())
					{
						string txnType = Schema.Canonical(Json.Str(link["TxnType"]));
						string key = txnType + "/" + Json.Str(link["TxnId"]);
						if (txnType != chargeType && txnType != creditType)
							continue;
						decimal sum;
						paid.TryGetValue(key, out sum);
						paid[key] = sum + amount;
						if (!links.ContainsKey(key))
							links[key] = new List<string>();
						links[key].Add(Json.Str(payment["Id"]));
						applied += txnType == chargeType ? amount : -amount;
						break;
					}
				}
				if (paymentType == "Payment")
					payment["UnappliedAmt"] = Json.Round(Json.Dec(payment["TotalAmt"]) - applied);
			}
			foreach (string type in new[] { chargeType, creditType })
			{
				foreach (JObject txn in rows[type])
				{
					string key = type + "/" + Json.Str(txn["Id"]);
					decimal sum;
					paid.TryGetValue(key, out sum);
					decimal balance = Json.Round(Json.Dec(txn["TotalAmt"]) - sum);
					if (type == "Invoice" || type == "Bill" || type == "CreditMemo")
						txn["Balance"] = balance;
					if (type == "CreditMemo")
						txn["RemainingCredit"] = balance;
					if (type != chargeType)
						continue;
					var linked = new JArray((txn["LinkedTxn"] as JArray ?? new JArray()).Where(l => Json.Str(l["TxnType"]) != paymentType));
					List<string> ids;
					if (links.TryGetValue(key, out ids))
					{
						foreach (string id in ids.Distinct())
							linked.Add(new JObject { { "TxnId", id }, { "TxnType", paymentType } });
					}
					if (linked.Count > 0 || txn["LinkedTxn"] != null)
						txn["LinkedTxn"] = linked;
				}
			}
		}

		private void ComputePartyBalances()
		{
			var own = new Dictionary<string, decimal>();
			Action<string, decimal> add = (key, amount) =>
			{
				decimal sum;
				own.TryGetValue(key, out sum);
				own[key] = sum + amount;
			};
			foreach (JObject invoice in rows["Invoice"])
				add("Customer/" + Json.RefId(invoice, "CustomerRef"), Json.Dec(invoice["Balance"]));
			foreach (JObject memo in rows["CreditMemo"])
				add("Customer/" + Json.RefId(memo, "CustomerRef"), -Json.Dec(memo["Balance"]));
			foreach (JObject payment in rows["Payment"])
				add("Customer/" + Json.RefId(payment, "CustomerRef"), -Json.Dec(payment["UnappliedAmt"]));
			foreach (JObject bill in rows["Bill"])
				add("Vendor/" + Json.RefId(bill, "VendorRef"), Json.Dec(bill["Balance"]));
			foreach (JObject vendor in rows["Vendor"])
			{
				decimal sum;
				own.TryGetValue("Vendor/" + Json.Str(vendor["Id"]), out sum);
				vendor["Balance"] = Json.Round(sum);
			}
			var withJobs = new Dictionary<string, decimal>();
			foreach (JObject customer in rows["Customer"])
			{
				decimal sum;
				own.TryGetValue("Customer/" + Json.Str(customer["Id"]), out sum);
				customer["Balance"] = Json.Round(sum);
				JObject cursor = customer;
				for (int depth = 0; cursor != null && depth < 20; depth++)
				{
					string id = Json.Str(cursor["Id"]);
					decimal total;
					withJobs.TryGetValue(id, out total);
					withJobs[id] = total + sum;
					cursor = Find("Customer", Json.RefId(cursor, "ParentRef"));
				}
			}
			foreach (JObject customer in rows["Customer"])
			{
				decimal total;
				withJobs.TryGetValue(Json.Str(customer["Id"]), out total);
				customer["BalanceWithJobs"] = Json.Round(total);
			}
		}

		private void ComputeAccountBalances()
		{
			var debits = new Dictionary<string, decimal>();
			foreach (Posting posting in Ledger.Build(this, false))
			{
				decimal sum;
				debits.TryGetValue(posting.AccountId, out sum);
				debits[posting.AccountId] = sum + posting.Amount;
			}
			var balances = new Dictionary<string, decimal>();
			foreach (JObject account in rows["Account"])
			{
				string classification = Json.Str(account["Classification"]);
				decimal debit;
				debits.TryGetValue(Json.Str(account["Id"]), out debit);
				decimal balance = classification == "Asset" ? debit : classification == "Liability" || classification == "Equity" ? -debit : 0m;
				balances[Json.Str(account["Id"])] = balance;
				account["CurrentBalance"] = Json.Round(balance);
			}
			foreach (JObject account in rows["Account"])
			{
				decimal total = rows["Account"].Where(a => a == account || Json.Str(a["FullyQualifiedName"]).StartsWith(Json.Str(account["FullyQualifiedName"]) + ":", StringComparison.Ordinal)).Sum(a => balances[Json.Str(a["Id"])]);
				account["CurrentBalanceWithSubAccounts"] = Json.Round(total);
			}
		}

		private void FillReferenceNames(string owner, JObject row)
		{
			foreach (var reference in References(owner, row, ""))
			{
				string name = reference.Item3 == null ? null : DisplayNameOf(reference.Item1, reference.Item2);
				if (name != null)
					reference.Item3["name"] = name;
			}
		}
	}
}
