// Part of the stand-in for QuickBooks Online (not the real service): the ledger of the stored transactions and the reports computed from it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace QuickBooksOnline
{
	// One debit (positive Amount) or credit (negative Amount) of a transaction to an account.
	internal sealed class Posting
	{
		public string Entity;
		public JObject Txn;
		public JObject Line;
		public string AccountId;
		public decimal Amount;
		public bool Main;
		public string Date;
		public string NameId;
		public string NameType;
	}

	internal static class Ledger
	{
		private static readonly string[] posting = { "JournalEntry", "Invoice", "CreditMemo", "SalesReceipt", "RefundReceipt", "Payment", "Deposit", "Bill", "VendorCredit", "BillPayment", "Purchase", "Transfer" };

		// All postings of the stored transactions, accrual or cash basis, by date.
		public static List<Posting> Build(CompanyStore store, bool cash)
		{
			var list = new List<Posting>();
			foreach (string type in posting)
			{
				if (cash && (type == "Invoice" || type == "CreditMemo" || type == "Bill" || type == "VendorCredit"))
					continue;
				foreach (JObject txn in store.Rows(type))
					list.AddRange(cash && (type == "Payment" || type == "BillPayment") ? CashPayment(store, type, txn) : Accrual(store, type, txn));
			}
			return list.Select((p, i) => new { p, i }).OrderBy(x => x.p.Date, StringComparer.Ordinal).ThenBy(x => x.i).Select(x => x.p).ToList();
		}

		private static string Account(CompanyStore store, string subType, string type)
		{
			return Json.Str(store.FirstAccount(subType, type)?["Id"]);
		}

		private static void Add(List<Posting> list, string type, JObject txn, JObject line, string account, decimal amount, bool main = false)
		{
			if (account == null || amount == 0m && !main)
				return;
			var p = new Posting { Entity = type, Txn = txn, Line = line, AccountId = account, Amount = amount, Main = main, Date = Json.Str(txn["TxnDate"]) ?? "" };
			JObject entity = null;
			string entityType = null;
			var detail = line == null ? null : line[Json.Str(line["DetailType"]) ?? ""] as JObject;
			if (detail != null && Json.Path(detail, "Entity.EntityRef") is JObject)
			{
				entity = (JObject)Json.Path(detail, "Entity.EntityRef");
				entityType = Json.Str(Json.Path(detail, "Entity.Type"));
			}
			else if (detail != null && detail["Entity"] is JObject)
			{
				entity = (JObject)detail["Entity"];
				entityType = Json.Str(entity["type"]);
			}
			else
			{
				foreach (string party in new[] { "CustomerRef", "VendorRef", "EmployeeRef", "EntityRef" })
				{
					if (txn[party] is JObject)
					{
						entity = (JObject)txn[party];
						entityType = party == "EntityRef" ? Json.Str(entity["type"]) : party.Substring(0, party.Length - 3);
						break;
					}
				}
			}
			p.NameId = Json.Str(entity?["value"]);
			p.NameType = Schema.Canonical(entityType);
			list.Add(p);
		}

		private static IEnumerable<JObject> Lines(JObject txn)
		{
			return (txn["Line"] as JArray ?? new JArray()).OfType<JObject>();
		}

		// Sales lines post to income accounts: sign -1 credits them (invoice), +1 debits them (credit memo).
		private static decimal SalesLines(CompanyStore store, List<Posting> list, string type, JObject txn, IEnumerable<JObject> lines, int sign, bool top = true)
		{
			decimal sum = 0m;
			string income = Account(store, null, "Income");
			foreach (JObject line in lines)
			{
				string detailType = Json.Str(line["DetailType"]);
				var detail = line[detailType ?? ""] as JObject;
				decimal amount = Json.Dec(line["Amount"]);
				if (detailType == "SalesItemLineDetail")
				{
					JObject item = store.Find("Item", Json.RefId(detail, "ItemRef"));
					string account = Json.RefId(detail, "ItemAccountRef") ?? Json.RefId(item, "IncomeAccountRef") ?? income;
					Add(list, type, txn, line, account, sign * amount);
					sum += amount;
				}
				else if (detailType == "GroupLineDetail" && detail != null)
				{
					sum += SalesLines(store, list, type, txn, (detail["Line"] as JArray ?? new JArray()).OfType<JObject>(), sign, false);
				}
				else if (detailType == "DiscountLineDetail")
				{
					Add(list, type, txn, line, Json.RefId(detail, "DiscountAccountRef") ?? income, -sign * amount);
					sum -= amount;
				}
			}
			decimal tax = Json.Dec(Json.Path(txn, "TxnTaxDetail.TotalTax"));
			string taxAccount = Account(store, "SalesTaxPayable", "Other Current Liability");
			if (top && tax != 0m && taxAccount != null)
			{
				Add(list, type, txn, null, taxAccount, sign * tax);
				sum += tax;
			}
			return sum;
		}

		// Expense lines post to expense accounts: sign +1 debits them (bill), -1 credits them (vendor credit).
		private static decimal ExpenseLines(CompanyStore store, List<Posting> list, string type, JObject txn, int sign)
		{
			decimal sum = 0m;
			foreach (JObject line in Lines(txn))
			{
				string detailType = Json.Str(line["DetailType"]);
				var detail = line[detailType ?? ""] as JObject;
				decimal amount = Json.Dec(line["Amount"]);
				string account = null;
				if (detailType == "AccountBasedExpenseLineDetail")
					account = Json.RefId(detail, "AccountRef");
				else if (detailType == "ItemBasedExpenseLineDetail")
					account = Json.RefId(store.Find("Item", Json.RefId(detail, "ItemRef")), "ExpenseAccountRef") ?? Account(store, null, "Expense");
				if (account == null)
					continue;
				Add(list, type, txn, line, account, sign * amount);
				sum += amount;
			}
			return sum;
		}

		public static List<Posting> Accrual(CompanyStore store, string type, JObject txn)
		{
			var list = new List<Posting>();
			var rest = new List<Posting>();
			string ar = Json.RefId(txn, "ARAccountRef") ?? Account(store, "AccountsReceivable", "Accounts Receivable");
			string ap = Json.RefId(txn, "APAccountRef") ?? Account(store, "AccountsPayable", "Accounts Payable");
			string deposit = Json.RefId(txn, "DepositToAccountRef") ?? Account(store, "UndepositedFunds", "Other Current Asset");
			decimal sum;
			switch (type)
			{
				case "Invoice":
				case "CreditMemo":
				case "SalesReceipt":
				case "RefundReceipt":
					int sign = type == "Invoice" || type == "SalesReceipt" ? -1 : 1;
					sum = SalesLines(store, rest, type, txn, Lines(txn), sign);
					Add(list, type, txn, null, type == "Invoice" || type == "CreditMemo" ? ar : deposit, -sign * sum, true);
					break;
				case "Payment":
					Add(list, type, txn, null, deposit, Json.Dec(txn["TotalAmt"]), true);
					Add(rest, type, txn, null, ar, -Json.Dec(txn["TotalAmt"]));
					break;
				case "Deposit":
					string undeposited = Account(store, "UndepositedFunds", "Other Current Asset");
					sum = 0m;
					foreach (JObject line in Lines(txn))
					{
						decimal amount = Json.Dec(line["Amount"]);
						string account = Json.RefId(line["DepositLineDetail"] as JObject, "AccountRef") ?? (line["LinkedTxn"] != null ? undeposited : null);
						Add(rest, type, txn, line, account, -amount);
						sum += account == null ? 0m : amount;
					}
					string cashBack = Json.RefId(txn["CashBack"] as JObject, "AccountRef");
					decimal back = Json.Dec(Json.Path(txn, "CashBack.Amount"));
					if (cashBack != null && back != 0m)
					{
						Add(rest, type, txn, null, cashBack, back);
						sum -= back;
					}
					Add(list, type, txn, null, deposit, sum, true);
					break;
				case "Bill":
				case "VendorCredit":
					sum = ExpenseLines(store, rest, type, txn, type == "Bill" ? 1 : -1);
					Add(list, type, txn, null, ap, type == "Bill" ? -sum : sum, true);
					break;
				case "BillPayment":
					string bank = Json.RefId(Json.Path(txn, "CheckPayment") as JObject, "BankAccountRef") ?? Json.RefId(Json.Path(txn, "CreditCardPayment") as JObject, "CCAccountRef") ?? Account(store, "Checking", "Bank");
					Add(list, type, txn, null, bank, -Json.Dec(txn["TotalAmt"]), true);
					Add(rest, type, txn, null, ap, Json.Dec(txn["TotalAmt"]));
					break;
				case "Purchase":
					int direction = Json.IsTrue(txn["Credit"]) ? -1 : 1;
					sum = ExpenseLines(store, rest, type, txn, direction);
					Add(list, type, txn, null, Json.RefId(txn, "AccountRef"), -direction * sum, true);
					break;
				case "JournalEntry":
					foreach (JObject line in Lines(txn))
					{
						var detail = line["JournalEntryLineDetail"] as JObject;
						if (detail == null)
							continue;
						decimal amount = Json.Dec(line["Amount"]);
						bool debit = string.Equals(Json.Str(detail["PostingType"]), "Debit", StringComparison.OrdinalIgnoreCase);
						Add(list.Count == 0 ? list : rest, type, txn, line, Json.RefId(detail, "AccountRef"), debit ? amount : -amount, list.Count == 0);
					}
					break;
				case "Transfer":
					Add(list, type, txn, null, Json.RefId(txn, "FromAccountRef"), -Json.Dec(txn["Amount"]), true);
					Add(rest, type, txn, null, Json.RefId(txn, "ToAccountRef"), Json.Dec(txn["Amount"]));
					break;
			}
			list.AddRange(rest);
			return list;
		}

		// On the cash basis a payment brings in the income (or expense) of what it pays, in proportion.
		private static List<Posting> CashPayment(CompanyStore store, string type, JObject txn)
		{
			List<Posting> accrual = Accrual(store, type, txn);
			if (accrual.Count == 0 || !accrual[0].Main)
				return accrual;
			var list = new List<Posting> { accrual[0] };
			decimal applied = 0m;
			string charge = type == "Payment" ? "Invoice" : "Bill", credit = type == "Payment" ? "CreditMemo" : "VendorCredit";
			foreach (JObject line in Lines(txn))
			{
				decimal amount = Json.Dec(line["Amount"]);
				JObject link = (line["LinkedTxn"] as JArray ?? new JArray()).OfType<JObject>().FirstOrDefault();
				string linkType = Schema.Canonical(Json.Str(link?["TxnType"]));
				JObject target = linkType == charge || linkType == credit ? store.Find(linkType, Json.Str(link["TxnId"])) : null;
				decimal total = Json.Dec(target?["TotalAmt"]);
				if (target == null || total == 0m)
					continue;
				applied += linkType == charge ? amount : -amount;
				List<Posting> parts = Accrual(store, linkType, target).Where(p => !p.Main).ToList();
				decimal expected = -parts.Sum(p => p.Amount) * amount / total, done = 0m;
				for (int i = 0; i < parts.Count; i++)
				{
					decimal share = i == parts.Count - 1 ? -Json.Round(expected) - done : Json.Round(parts[i].Amount * amount / total);
					done += share;
					var p = parts[i];
					list.Add(new Posting { Entity = type, Txn = txn, Line = p.Line, AccountId = p.AccountId, Amount = share, Date = accrual[0].Date, NameId = p.NameId, NameType = p.NameType });
				}
			}
			decimal unapplied = Json.Dec(txn["TotalAmt"]) - applied;
			Posting open = accrual.Skip(1).FirstOrDefault();
			if (open != null && unapplied != 0m)
				list.Add(new Posting { Entity = type, Txn = txn, AccountId = open.AccountId, Amount = Math.Sign(open.Amount) * unapplied, Date = open.Date, NameId = open.NameId, NameType = open.NameType });
			return list;
		}
	}

	internal static class Reports
	{
		private static readonly string[] names = { "BalanceSheet", "ProfitAndLoss", "GeneralLedger", "TransactionListWithSplits" };

		private static readonly Dictionary<string, string> titles = new Dictionary<string, string>
		{
			{ "tx_date", "Date" }, { "txn_type", "Transaction Type" }, { "doc_num", "Num" }, { "is_no_post", "Posting" }, { "name", "Name" },
			{ "memo", "Memo/Description" }, { "account_name", "Account" }, { "split_acc", "Split" }, { "subt_nat_home_amount", "Amount" },
			{ "subt_nat_amount", "Amount" }, { "rbal_nat_home_amount", "Balance" }, { "rbal_nat_amount", "Balance" }, { "nat_home_amount", "Amount" },
			{ "nat_amount", "Amount" }, { "is_adj", "Adj" }, { "create_date", "Create Date" }, { "create_by", "Created By" }, { "last_mod_date", "Last Modified" },
			{ "last_mod_by", "Last Modified By" }, { "cust_name", "Customer" }, { "vend_name", "Vendor" }, { "emp_name", "Employee" },
			{ "item_name", "Product/Service" }, { "quantity", "Qty" }, { "rate", "Rate" }, { "inv_date", "Invoice Date" }, { "is_ar_paid", "A/R Paid" },
			{ "is_ap_paid", "A/P Paid" }, { "is_cleared", "Clr" }, { "chk_print_state", "Check Printed" }, { "debt_home_amt", "Debit" },
			{ "credit_home_amt", "Credit" }, { "nat_home_open_bal", "Open Balance" }, { "exch_rate", "Exchange Rate" }, { "currency", "Currency" },
			{ "olb_status", "Online Banking" }, { "tax_code", "Tax Name" }, { "home_tax_amount", "Tax Amount" }, { "home_net_amount", "Taxable Amount" },
			{ "tax_amount", "Foreign Amount" }, { "net_amount", "Foreign Net Amount" }, { "nat_foreign_open_bal", "Foreign Open Balance" },
			{ "debt_amt", "Foreign Debit" }, { "credit_amt", "Foreign Credit" }, { "pmt_mthd", "Payment Method" }, { "tax_type", "Taxable" },
			{ "is_billable", "Billable" }, { "nat_open_bal", "Open Balance" }
		};

		private static readonly string[] accountTypeOrder = { "Bank", "Accounts Receivable", "Other Current Asset", "Fixed Asset", "Other Asset", "Accounts Payable", "Credit Card", "Other Current Liability", "Long Term Liability", "Equity", "Income", "Cost of Goods Sold", "Expense", "Other Income", "Other Expense" };

		private sealed class Context
		{
			public CompanyStore Store;
			public IDictionary<string, string> Parameters;
			public DateTime Start, End, FiscalStart;
			public string Macro, Basis;
			public List<Posting> All, Postings;
			public bool Descending;

			public string Get(string name)
			{
				string value;
				return Parameters.TryGetValue(name, out value) && !string.IsNullOrWhiteSpace(value) ? value.Trim() : null;
			}

			public JObject Account(string id)
			{
				return Store.Find("Account", id);
			}
		}

		private sealed class Node
		{
			public JObject Row;
			public decimal Amount;
		}

		public static JObject Run(CompanyStore store, string reportName, IDictionary<string, string> parameters)
		{
			// Only these four report names are accepted in this stub; any other name, such as
			// TrialBalance or CashFlow, gives a validation fault, unlike QuickBooks Online, which
			// serves those reports as well.
			string name = names.FirstOrDefault(n => n.Equals(reportName, StringComparison.OrdinalIgnoreCase));
			if (name == null)
				throw QboFault.Validation("Invalid report name", "Report " + reportName + " is not supported (BalanceSheet, ProfitAndLoss, GeneralLedger, TransactionListWithSplits)", "2010", "ReportName");
			lock (store.Sync)
			{
				store.Live("Account").Count();
				var context = new Context { Store = store, Parameters = parameters };
				string basis = context.Get("accounting_method") ?? Json.Str(Json.Path(store.Find("Preferences", "1"), "ReportPrefs.ReportBasis")) ?? "Accrual";
				if (!basis.Equals("Accrual", StringComparison.OrdinalIgnoreCase) && !basis.Equals("Cash", StringComparison.OrdinalIgnoreCase))
					throw QboFault.Invalid("accounting_method must be Accrual or Cash", "accounting_method");
				context.Basis = char.ToUpperInvariant(basis[0]) + basis.Substring(1).ToLowerInvariant();
				string order = context.Get("sort_order");
				context.Descending = order != null && (order.StartsWith("desc", StringComparison.OrdinalIgnoreCase) || order.Equals("false", StringComparison.OrdinalIgnoreCase));
				ResolvePeriod(context);
				context.All = Ledger.Build(store, context.Basis == "Cash");
				context.Postings = context.All.Where(p => Filter(context, p)).ToList();
				switch (name)
				{
					case "ProfitAndLoss": return ProfitAndLoss(context);
					case "BalanceSheet": return BalanceSheet(context);
					case "GeneralLedger": return GeneralLedger(context);
					default: return TransactionList(context);
				}
			}
		}

		// ---- period ----

		private static void ResolvePeriod(Context c)
		{
			DateTime today = Json.Now().Date;
			int firstMonth = MonthNumber(Json.Str(Json.Path(c.Store.Find("Preferences", "1"), "AccountingInfoPrefs.FirstMonthOfFiscalYear")) ?? Json.Str(c.Store.Live("CompanyInfo").FirstOrDefault()?["FiscalYearStartMonth"]));
			Func<DateTime, DateTime> fiscalYearOf = d => new DateTime(d.Month >= firstMonth ? d.Year : d.Year - 1, firstMonth, 1);
			string macro = c.Get("date_macro");
			string start = c.Get("start_date"), end = c.Get("end_date");
			DateTime from = fiscalYearOf(today), to = today;
			if (start == null && end == null && macro == null)
				macro = "This Fiscal Year-to-date";
			if (macro != null && !Macro(c, macro, today, fiscalYearOf, out from, out to))
				throw QboFault.Invalid("date_macro " + macro + " is not valid", "date_macro");
			c.Macro = macro;
			if (start != null)
				from = ParseDate(start, "start_date");
			if (end != null)
				to = ParseDate(end, "end_date");
			if (to < from)
				throw QboFault.Invalid("end_date is before start_date", "end_date");
			c.Start = from;
			c.End = to;
			c.FiscalStart = fiscalYearOf(to);
		}

		private static int MonthNumber(string month)
		{
			if (string.IsNullOrEmpty(month))
				return 1;
			int index = Array.FindIndex(CultureInfo.InvariantCulture.DateTimeFormat.MonthNames, m => m.Length > 0 && m.Equals(month, StringComparison.OrdinalIgnoreCase));
			return index >= 0 ? index + 1 : 1;
		}

		private static DateTime ParseDate(string text, string parameter)
		{
			DateTime value;
			if (!DateTime.TryParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out value))
				throw QboFault.Invalid(parameter + " must be a date (yyyy-MM-dd): " + text, parameter);
			return value;
		}

		private static bool Macro(Context c, string macro, DateTime today, Func<DateTime, DateTime> fiscalYearOf, out DateTime from, out DateTime to)
		{
			string key = new string(macro.ToLowerInvariant().Where(char.IsLetter).ToArray());
			bool toDate = key.EndsWith("todate", StringComparison.Ordinal);
			if (toDate)
				key = key.Substring(0, key.Length - 6);
			DateTime week = today.AddDays(-(int)today.DayOfWeek), month = new DateTime(today.Year, today.Month, 1);
			DateTime quarter = new DateTime(today.Year, (today.Month - 1) / 3 * 3 + 1, 1), year = new DateTime(today.Year, 1, 1), fiscal = fiscalYearOf(today);
			DateTime fiscalQuarter = fiscal.AddMonths((today.Year * 12 + today.Month - fiscal.Year * 12 - fiscal.Month) / 3 * 3);
			int length = 0;
			switch (key)
			{
				case "today": from = to = today; return !toDate;
				case "yesterday": from = to = today.AddDays(-1); return !toDate;
				case "thisweek": from = week; to = week.AddDays(6); length = 7; break;
				case "lastweek": from = week.AddDays(-7); to = week.AddDays(-1); length = 7; break;
				case "thismonth": from = month; to = month.AddMonths(1).AddDays(-1); break;
				case "lastmonth": from = month.AddMonths(-1); to = month.AddDays(-1); break;
				case "thisquarter":
				case "thiscalendarquarter": from = quarter; to = quarter.AddMonths(3).AddDays(-1); break;
				case "lastquarter":
				case "lastcalendarquarter": from = quarter.AddMonths(-3); to = quarter.AddDays(-1); break;
				case "thisfiscalquarter": from = fiscalQuarter; to = fiscalQuarter.AddMonths(3).AddDays(-1); break;
				case "lastfiscalquarter": from = fiscalQuarter.AddMonths(-3); to = fiscalQuarter.AddDays(-1); break;
				case "thisyear":
				case "thiscalendaryear": from = year; to = year.AddYears(1).AddDays(-1); break;
				case "lastyear":
				case "lastcalendaryear": from = year.AddYears(-1); to = year.AddDays(-1); break;
				case "thisfiscalyear": from = fiscal; to = fiscal.AddYears(1).AddDays(-1); break;
				case "lastfiscalyear": from = fiscal.AddYears(-1); to = fiscal.AddDays(-1); break;
				case "all":
				case "alldates":
					var dates = Ledger.Build(c.Store, false).Select(p => p.Date).Where(d => d.Length == 10).OrderBy(d => d, StringComparer.Ordinal).ToList();
					from = dates.Count > 0 ? ParseDate(dates[0], "TxnDate") : today;
					to = dates.Count > 0 && ParseDate(dates[dates.Count - 1], "TxnDate") > today ? ParseDate(dates[dates.Count - 1], "TxnDate") : today;
					return !toDate;
				default: from = to = today; return false;
			}
			if (toDate)
			{
				to = key.StartsWith("this", StringComparison.Ordinal) ? today : length == 7 ? today.AddDays(-7) : SameDayIn(from, today, key);
				if (to < from)
					to = from;
			}
			return true;
		}

		// "Last month-to-date" ends on the same day of the previous period as today is in this one.
		private static DateTime SameDayIn(DateTime from, DateTime today, string key)
		{
			return today.AddMonths(key.Contains("month") ? -1 : key.Contains("quarter") ? -3 : -12);
		}

		private static bool InPeriod(Context c, Posting p)
		{
			DateTime date;
			return DateTime.TryParseExact(p.Date, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date) && date >= c.Start && date <= c.End;
		}

		private static bool Before(Posting p, DateTime limit)
		{
			DateTime date;
			return DateTime.TryParseExact(p.Date, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date) && date < limit;
		}

		// ---- filters ----

		private static bool InList(string list, params string[] values)
		{
			if (list == null)
				return true;
			var wanted = list.Split(',').Select(x => x.Trim());
			return values.Any(v => v != null && wanted.Contains(v, StringComparer.OrdinalIgnoreCase));
		}

		private static bool Filter(Context c, Posting p)
		{
			var detail = p.Line == null ? null : p.Line[Json.Str(p.Line["DetailType"]) ?? ""] as JObject;
			Func<string, string> party = type => p.NameType == type ? p.NameId : Json.RefId(p.Txn, type + "Ref");
			return InList(c.Get("customer"), party("Customer"), Json.RefId(detail, "CustomerRef"))
				&& InList(c.Get("vendor"), party("Vendor"))
				&& InList(c.Get("employee"), party("Employee"))
				&& InList(c.Get("class"), Json.RefId(p.Txn, "ClassRef"), Json.RefId(detail, "ClassRef"))
				&& InList(c.Get("item"), Json.RefId(detail, "ItemRef"))
				&& InList(c.Get("account"), p.AccountId)
				&& InList(c.Get("source_account"), p.AccountId);
		}

		// ---- JSON shape ----

		private static JObject Cell(string value, string id = null)
		{
			var cell = new JObject { { "value", value ?? "" } };
			if (id != null)
				cell["id"] = id;
			return cell;
		}

		private static JObject Header(Context c, string name, bool noData)
		{
			// In this stub, SummarizeColumnsBy is always Total and Currency is always USD, and a
			// summarize_column_by parameter is ignored. QuickBooks Online instead splits the
			// amount columns by period when summarize_column_by asks for it, and reports in the
			// company's home currency.
			var header = new JObject
			{
				{ "Time", Json.Timestamp(Json.Now()) }, { "ReportName", name }, { "ReportBasis", c.Basis },
				{ "StartPeriod", c.Start.ToString("yyyy-MM-dd", Json.Inv) }, { "EndPeriod", c.End.ToString("yyyy-MM-dd", Json.Inv) },
				{ "SummarizeColumnsBy", "Total" }, { "Currency", "USD" },
				{ "Option", new JArray(new JObject { { "Name", "AccountingStandard" }, { "Value", "GAAP" } }, new JObject { { "Name", "NoReportData" }, { "Value", noData ? "true" : "false" } }) }
			};
			if (c.Macro != null)
				header["DateMacro"] = c.Macro.ToLowerInvariant();
			return header;
		}

		private static JObject Column(string title, string type, string key)
		{
			return new JObject { { "ColTitle", title }, { "ColType", type }, { "MetaData", new JArray(new JObject { { "Name", "ColKey" }, { "Value", key } }) } };
		}

		private static JObject Report(JObject header, IEnumerable<JObject> columns, IEnumerable<JObject> rows)
		{
			return new JObject { { "Header", header }, { "Columns", new JObject { { "Column", new JArray(columns) } } }, { "Rows", new JObject { { "Row", new JArray(rows) } } } };
		}

		// A section of a summary report with a header, its rows and a total; null when it has no rows.
		private static Node Section(string title, string group, IEnumerable<Node> children, string totalTitle = null)
		{
			List<Node> list = children.Where(n => n != null).ToList();
			if (list.Count == 0)
				return null;
			decimal total = list.Sum(n => n.Amount);
			var row = new JObject
			{
				{ "Header", new JObject { { "ColData", new JArray(Cell(title), Cell("")) } } },
				{ "Rows", new JObject { { "Row", new JArray(list.Select(n => n.Row)) } } },
				{ "Summary", new JObject { { "ColData", new JArray(Cell(totalTitle ?? "Total " + title), Cell(Json.Money(total))) } } },
				{ "type", "Section" }, { "group", group }
			};
			return new Node { Row = row, Amount = total };
		}

		private static Node SummaryOnly(string title, string group, decimal amount)
		{
			var row = new JObject { { "Summary", new JObject { { "ColData", new JArray(Cell(title), Cell(Json.Money(amount))) } } }, { "type", "Section" }, { "group", group } };
			return new Node { Row = row, Amount = amount };
		}

		private static Node AccountRow(JObject account, decimal amount)
		{
			return new Node { Row = new JObject { { "ColData", new JArray(Cell(Json.Str(account["Name"]), Json.Str(account["Id"])), Cell(Json.Money(amount))) }, { "type", "Data" } }, Amount = amount };
		}

		private static IEnumerable<JObject> SummaryColumns()
		{
			return new[] { Column("", "Account", "account"), Column("Total", "Money", "total") };
		}

		// Natural balance: debit-positive for assets and expenses, credit-positive for the rest.
		private static int Sign(JObject account)
		{
			string classification = Json.Str(account?["Classification"]);
			return classification == "Asset" || classification == "Expense" ? 1 : -1;
		}

		private static IEnumerable<Node> AccountRows(Context c, Dictionary<string, decimal> amounts, params string[] types)
		{
			var accounts = c.Store.Live("Account").Where(a => types.Contains(Json.Str(a["AccountType"])))
				.Select(a => new { a, amount = amounts.ContainsKey(Json.Str(a["Id"])) ? amounts[Json.Str(a["Id"])] : 0m })
				.Where(x => x.amount != 0m);
			accounts = c.Descending ? accounts.OrderByDescending(x => Json.Str(x.a["FullyQualifiedName"]), StringComparer.OrdinalIgnoreCase) : accounts.OrderBy(x => Json.Str(x.a["FullyQualifiedName"]), StringComparer.OrdinalIgnoreCase);
			return accounts.Select(x => AccountRow(x.a, x.amount)).ToList();
		}

		private static Dictionary<string, decimal> Totals(Context c, IEnumerable<Posting> postings)
		{
			var totals = new Dictionary<string, decimal>();
			foreach (Posting p in postings)
			{
				decimal sum;
				totals.TryGetValue(p.AccountId, out sum);
				totals[p.AccountId] = sum + Sign(c.Account(p.AccountId)) * p.Amount;
			}
			return totals;
		}

		private static decimal NetIncome(Context c, IEnumerable<Posting> postings)
		{
			return postings.Where(p => { string k = Json.Str(c.Account(p.AccountId)?["Classification"]); return k == "Revenue" || k == "Expense"; }).Sum(p => -p.Amount);
		}

		// ---- ProfitAndLoss ----

		private static JObject ProfitAndLoss(Context c)
		{
			List<Posting> period = c.Postings.Where(p => InPeriod(c, p)).ToList();
			Dictionary<string, decimal> amounts = Totals(c, period);
			Node income = Section("Income", "Income", AccountRows(c, amounts, "Income"));
			Node cogs = Section("Cost of Goods Sold", "COGS", AccountRows(c, amounts, "Cost of Goods Sold"));
			Node expenses = Section("Expenses", "Expenses", AccountRows(c, amounts, "Expense"));
			Node otherIncome = Section("Other Income", "OtherIncome", AccountRows(c, amounts, "Other Income"));
			Node otherExpenses = Section("Other Expenses", "OtherExpenses", AccountRows(c, amounts, "Other Expense"));
			Func<Node, decimal> value = n => n == null ? 0m : n.Amount;
			decimal gross = value(income) - value(cogs), operating = gross - value(expenses), other = value(otherIncome) - value(otherExpenses);
			var rows = new List<Node> { income, cogs, SummaryOnly("Gross Profit", "GrossProfit", gross), expenses, SummaryOnly("Net Operating Income", "NetOperatingIncome", operating), otherIncome, otherExpenses };
			if (otherIncome != null || otherExpenses != null)
				rows.Add(SummaryOnly("Net Other Income", "NetOtherIncome", other));
			rows.Add(SummaryOnly("Net Income", "NetIncome", operating + other));
			bool noData = income == null && cogs == null && expenses == null && otherIncome == null && otherExpenses == null;
			return Report(Header(c, "ProfitAndLoss", noData), SummaryColumns(), rows.Where(n => n != null).Select(n => n.Row));
		}

		// ---- BalanceSheet ----

		private static JObject BalanceSheet(Context c)
		{
			List<Posting> upToEnd = c.Postings.Where(p => Before(p, c.End.AddDays(1))).ToList();
			Dictionary<string, decimal> balances = Totals(c, upToEnd.Where(p => { string k = Json.Str(c.Account(p.AccountId)?["Classification"]); return k == "Asset" || k == "Liability" || k == "Equity"; }));
			decimal netIncome = NetIncome(c, upToEnd.Where(p => !Before(p, c.FiscalStart)));
			decimal retained = NetIncome(c, upToEnd.Where(p => Before(p, c.FiscalStart)));
			Node current = Section("Current Assets", "CurrentAssets", new[]
			{
				Section("Bank Accounts", "BankAccounts", AccountRows(c, balances, "Bank")),
				Section("Accounts Receivable", "AR", AccountRows(c, balances, "Accounts Receivable")),
				Section("Other Current Assets", "OtherCurrentAssets", AccountRows(c, balances, "Other Current Asset"))
			});
			Node assets = Section("ASSETS", "TotalAssets", new[] { current, Section("Fixed Assets", "FixedAssets", AccountRows(c, balances, "Fixed Asset")), Section("Other Assets", "OtherAssets", AccountRows(c, balances, "Other Asset")) }, "TOTAL ASSETS");
			Node currentLiabilities = Section("Current Liabilities", "CurrentLiabilities", new[]
			{
				Section("Accounts Payable", "AP", AccountRows(c, balances, "Accounts Payable")),
				Section("Credit Cards", "CreditCards", AccountRows(c, balances, "Credit Card")),
				Section("Other Current Liabilities", "OtherCurrentLiabilities", AccountRows(c, balances, "Other Current Liability"))
			});
			Node liabilities = Section("Liabilities", "Liabilities", new[] { currentLiabilities, Section("Long-Term Liabilities", "LongTermLiabilities", AccountRows(c, balances, "Long Term Liability")) });
			var equityRows = AccountRows(c, balances, "Equity").ToList();
			if (retained != 0m)
				equityRows.Add(new Node { Row = new JObject { { "ColData", new JArray(Cell("Retained Earnings"), Cell(Json.Money(retained))) }, { "type", "Data" } }, Amount = retained });
			if (netIncome != 0m)
				equityRows.Add(new Node { Row = new JObject { { "ColData", new JArray(Cell("Net Income"), Cell(Json.Money(netIncome))) }, { "type", "Data" } }, Amount = netIncome });
			Node equity = Section("Equity", "Equity", equityRows);
			Node total = Section("LIABILITIES AND EQUITY", "TotalLiabilitiesAndEquity", new[] { liabilities, equity }, "TOTAL LIABILITIES AND EQUITY");
			var rows = new[] { assets, total }.Where(n => n != null).Select(n => n.Row).ToList();
			return Report(Header(c, "BalanceSheet", rows.Count == 0), SummaryColumns(), rows);
		}

		// ---- GeneralLedger and TransactionListWithSplits ----

		private static List<string> Columns(Context c, string defaults)
		{
			string requested = c.Get("columns");
			List<string> keys = (requested ?? "").Split(',').Select(k => k.Trim()).Where(titles.ContainsKey).Distinct().ToList();
			return keys.Count > 0 ? keys : defaults.Split(',').ToList();
		}

		private static string TxnLabel(string type, JObject txn)
		{
			switch (type)
			{
				case "SalesReceipt": return "Sales Receipt";
				case "CreditMemo": return "Credit Memo";
				case "RefundReceipt": return "Refund";
				case "VendorCredit": return "Vendor Credit";
				case "JournalEntry": return "Journal Entry";
				case "PurchaseOrder": return "Purchase Order";
				case "BillPayment": return Json.Str(txn["PayType"]) == "CreditCard" ? "Bill Payment (Credit Card)" : "Bill Payment (Check)";
				case "Purchase":
					string paymentType = Json.Str(txn["PaymentType"]);
					return paymentType == "Check" ? "Check" : paymentType == "CreditCard" ? (Json.IsTrue(txn["Credit"]) ? "Credit Card Credit" : "Credit Card Expense") : "Expense";
			}
			return type;
		}

		private static string TxnCode(string type, JObject txn)
		{
			switch (type)
			{
				case "Payment": return "ReceivePayment";
				case "RefundReceipt": return "CreditRefund";
				case "BillPayment": return Json.Str(txn["PayType"]) == "CreditCard" ? "BillPaymentCreditCard" : "BillPaymentCheck";
				case "Purchase":
					string paymentType = Json.Str(txn["PaymentType"]);
					return paymentType == "Check" ? "Check" : paymentType == "CreditCard" ? (Json.IsTrue(txn["Credit"]) ? "CreditCardCredit" : "CreditCardCharge") : "CashPurchase";
			}
			return type;
		}

		private static string Split(Context c, Posting p, List<Posting> siblings)
		{
			var others = siblings.Where(s => s != p && s.AccountId != p.AccountId && Math.Sign(s.Amount) != Math.Sign(p.Amount)).Select(s => s.AccountId).Distinct().ToList();
			return others.Count == 1 ? Json.Str(c.Account(others[0])?["Name"]) : others.Count == 0 ? "" : "-Split-";
		}

		private static JObject Value(Context c, string key, Posting p, decimal natural, decimal? running, List<Posting> siblings)
		{
			JObject txn = p.Txn;
			var detail = p.Line == null ? null : p.Line[Json.Str(p.Line["DetailType"]) ?? ""] as JObject;
			Func<string, JObject> party = type =>
			{
				string id = p.NameType == type ? p.NameId : Json.RefId(txn, type + "Ref") ?? (type == "Customer" ? Json.RefId(detail, "CustomerRef") : null);
				return id == null ? Cell("") : Cell(c.Store.DisplayNameOf(type, id), id);
			};
			switch (key)
			{
				case "tx_date": return Cell(p.Date);
				case "txn_type": return Cell(TxnLabel(p.Entity, txn), Json.Str(txn["Id"]));
				case "doc_num": return Cell(Json.Str(txn["DocNumber"]) ?? Json.Str(txn["PaymentRefNum"]));
				case "is_no_post": return Cell(p.AccountId == null ? "No" : "Yes");
				case "name": return p.NameId == null || p.NameType == null ? Cell("") : Cell(c.Store.DisplayNameOf(p.NameType, p.NameId), p.NameId);
				case "memo": return Cell(Json.Str(p.Line?["Description"]) ?? Json.Str(txn["PrivateNote"]));
				case "account_name": return p.AccountId == null ? Cell("") : Cell(Json.Str(c.Account(p.AccountId)?["Name"]), p.AccountId);
				case "split_acc": return Cell(Split(c, p, siblings));
				case "subt_nat_home_amount":
				case "subt_nat_amount":
				case "nat_home_amount":
				case "nat_amount": return Cell(Json.Money(natural));
				case "rbal_nat_home_amount":
				case "rbal_nat_amount": return Cell(running == null ? "" : Json.Money(running.Value));
				case "debt_home_amt":
				case "debt_amt": return Cell(p.Amount > 0 ? Json.Money(p.Amount) : "");
				case "credit_home_amt":
				case "credit_amt": return Cell(p.Amount < 0 ? Json.Money(-p.Amount) : "");
				case "is_adj": return Cell(Json.IsTrue(txn["Adjustment"]) ? "Yes" : "No");
				case "create_date": return Cell(Json.Str(Json.Path(txn, "MetaData.CreateTime")));
				case "last_mod_date": return Cell(Json.Str(Json.Path(txn, "MetaData.LastUpdatedTime")));
				case "cust_name": return party("Customer");
				case "vend_name": return party("Vendor");
				case "emp_name": return party("Employee");
				case "item_name":
					string item = Json.RefId(detail, "ItemRef");
					return item == null ? Cell("") : Cell(c.Store.DisplayNameOf("Item", item), item);
				case "quantity": return Cell(Json.Str(detail?["Qty"]));
				case "rate": return Cell(Json.Str(detail?["UnitPrice"]));
				case "pmt_mthd": return Cell(Json.Str(Json.Path(txn, "PaymentMethodRef.name")));
				case "inv_date": return Cell(p.Entity == "Invoice" ? p.Date : "");
				case "is_ar_paid": return Cell(p.Entity == "Invoice" ? (Json.Dec(txn["Balance"]) == 0m ? "Paid" : "Unpaid") : "");
				case "is_ap_paid": return Cell(p.Entity == "Bill" ? (Json.Dec(txn["Balance"]) == 0m ? "Paid" : "Unpaid") : "");
				case "nat_home_open_bal":
				case "nat_open_bal":
				case "nat_foreign_open_bal": return Cell(txn["Balance"] == null ? "" : Json.Money(Json.Dec(txn["Balance"])));
				case "currency": return Cell(Json.Str(txn["CurrencyRef"]) ?? "USD");
				case "exch_rate": return Cell(Json.Money(txn["ExchangeRate"] == null ? 1m : Json.Dec(txn["ExchangeRate"])));
			}
			return Cell("");
		}

		private static IEnumerable<Posting> Sorted(Context c, IEnumerable<Posting> postings, Func<Posting, JObject> cellOf)
		{
			string sortBy = c.Get("sort_by");
			if (sortBy == null || !titles.ContainsKey(sortBy))
				return c.Descending ? postings.Reverse() : postings;
			var comparer = Comparer<JToken>.Create((a, b) => QueryEngine.Compare(a, b) ?? 0);
			return c.Descending ? postings.OrderByDescending(p => cellOf(p)["value"], comparer) : postings.OrderBy(p => cellOf(p)["value"], comparer);
		}

		private static JObject GeneralLedger(Context c)
		{
			List<string> keys = Columns(c, "tx_date,txn_type,doc_num,name,memo,split_acc,subt_nat_home_amount,rbal_nat_home_amount");
			var byTxn = c.All.GroupBy(p => p.Txn).ToDictionary(g => g.Key, g => g.ToList());
			var rows = new List<JObject>();
			IEnumerable<JObject> accounts = c.Store.Live("Account").OrderBy(a => Array.IndexOf(accountTypeOrder, Json.Str(a["AccountType"]))).ThenBy(a => Json.Str(a["FullyQualifiedName"]), StringComparer.OrdinalIgnoreCase);
			foreach (JObject account in accounts)
			{
				string id = Json.Str(account["Id"]);
				int sign = Sign(account);
				List<Posting> mine = c.Postings.Where(p => p.AccountId == id).ToList();
				string classification = Json.Str(account["Classification"]);
				decimal opening = classification == "Revenue" || classification == "Expense" ? 0m : mine.Where(p => Before(p, c.Start)).Sum(p => sign * p.Amount);
				List<Posting> inPeriod = mine.Where(p => InPeriod(c, p)).ToList();
				if (inPeriod.Count == 0 && opening == 0m)
					continue;
				var data = new JArray();
				decimal running = opening;
				if (opening != 0m)
					data.Add(new JObject { { "ColData", new JArray(keys.Select((k, i) => i == 0 ? Cell("Beginning Balance") : k.StartsWith("rbal", StringComparison.Ordinal) ? Cell(Json.Money(opening)) : Cell(""))) }, { "type", "Data" } });
				foreach (Posting p in Sorted(c, inPeriod, p => Value(c, c.Get("sort_by") ?? "tx_date", p, sign * p.Amount, null, byTxn[p.Txn])).ToList())
				{
					running += sign * p.Amount;
					decimal balance = running;
					data.Add(new JObject { { "ColData", new JArray(keys.Select(k => Value(c, k, p, sign * p.Amount, balance, byTxn[p.Txn]))) }, { "type", "Data" } });
				}
				decimal total = inPeriod.Sum(p => sign * p.Amount);
				Func<string, JObject> summary = k =>
				{
					if (k.StartsWith("subt", StringComparison.Ordinal) || k == "nat_home_amount" || k == "nat_amount")
						return Cell(Json.Money(total));
					if (k.StartsWith("rbal", StringComparison.Ordinal))
						return Cell(Json.Money(running));
					if (k.StartsWith("debt", StringComparison.Ordinal))
						return Cell(Json.Money(inPeriod.Where(p => p.Amount > 0).Sum(p => p.Amount)));
					if (k.StartsWith("credit", StringComparison.Ordinal))
						return Cell(Json.Money(-inPeriod.Where(p => p.Amount < 0).Sum(p => p.Amount)));
					return Cell("");
				};
				rows.Add(new JObject
				{
					{ "Header", new JObject { { "ColData", new JArray(keys.Select((k, i) => i == 0 ? Cell(Json.Str(account["Name"]), id) : Cell(""))) } } },
					{ "Rows", new JObject { { "Row", data } } },
					{ "Summary", new JObject { { "ColData", new JArray(keys.Select((k, i) => i == 0 ? Cell("Total for " + Json.Str(account["Name"])) : summary(k))) } } },
					{ "type", "Section" }
				});
			}
			return Report(Header(c, "GeneralLedger", rows.Count == 0), keys.Select(k => Column(titles[k], k, k)), rows);
		}

		private static JObject TransactionList(Context c)
		{
			List<string> keys = Columns(c, "tx_date,txn_type,doc_num,is_no_post,name,memo,account_name,nat_home_amount");
			var groups = c.Postings.Where(p => InPeriod(c, p)).GroupBy(p => p.Txn).Select(g => g.ToList()).ToList();
			foreach (string type in new[] { "Estimate", "PurchaseOrder" })
			{
				foreach (JObject txn in c.Store.Live(type))
				{
					var p = new Posting { Entity = type, Txn = txn, Date = Json.Str(txn["TxnDate"]) ?? "", Amount = Json.Dec(txn["TotalAmt"]), Main = true };
					p.NameType = type == "Estimate" ? "Customer" : "Vendor";
					p.NameId = Json.RefId(txn, p.NameType + "Ref");
					if (InPeriod(c, p) && Filter(c, p))
						groups.Add(new List<Posting> { p });
				}
			}
			string types = c.Get("transaction_type"), name = c.Get("name"), method = c.Get("payment_method"), docNumber = c.Get("docnum"), accountType = c.Get("source_account_type");
			Func<string, string> squash = s => s == null ? null : new string(s.Where(char.IsLetterOrDigit).ToArray());
			groups = groups.Where(g =>
			{
				Posting main = g[0];
				string mainType = Json.Str(c.Account(main.AccountId)?["AccountType"]);
				return (types == null || types.Split(',').Select(squash).Any(t => t.Equals(squash(TxnCode(main.Entity, main.Txn)), StringComparison.OrdinalIgnoreCase) || t.Equals(squash(TxnLabel(main.Entity, main.Txn)), StringComparison.OrdinalIgnoreCase) || t.Equals(main.Entity, StringComparison.OrdinalIgnoreCase)))
					&& InList(name, main.NameId, main.NameId == null ? null : c.Store.DisplayNameOf(main.NameType ?? "", main.NameId))
					&& InList(method, Json.RefId(main.Txn, "PaymentMethodRef"), Json.Str(Json.Path(main.Txn, "PaymentMethodRef.name")))
					&& InList(docNumber, Json.Str(main.Txn["DocNumber"]))
					&& (accountType == null || accountType.Split(',').Select(squash).Any(t => t.Equals(squash(mainType), StringComparison.OrdinalIgnoreCase) || t.Equals(Json.Str(c.Account(main.AccountId)?["AccountSubType"]), StringComparison.OrdinalIgnoreCase)));
			}).ToList();
			groups = groups.OrderBy(g => g[0].Date, StringComparer.Ordinal).ThenBy(g => { decimal id; decimal.TryParse(Json.Str(g[0].Txn["Id"]), out id); return id; }).ToList();
			List<List<Posting>> ordered = Sorted(c, groups.Select(g => g[0]), p => Value(c, c.Get("sort_by") ?? "tx_date", p, p.Amount, null, new List<Posting>()))
				.Select(p => groups.First(g => g[0] == p)).ToList();
			var rows = new List<JObject>();
			foreach (List<Posting> group in ordered)
			{
				var splits = new JArray(group.Skip(1).Select(p => new JObject { { "ColData", new JArray(keys.Select(k => Value(c, k, p, p.Amount, null, group))) }, { "type", "Data" } }));
				var section = new JObject { { "Header", new JObject { { "ColData", new JArray(keys.Select(k => Value(c, k, group[0], group[0].Amount, null, group))) } } } };
				if (splits.Count > 0)
					section["Rows"] = new JObject { { "Row", splits } };
				section["type"] = "Section";
				rows.Add(section);
			}
			return Report(Header(c, "TransactionListWithSplits", rows.Count == 0), keys.Select(k => Column(titles[k], k, k)), rows);
		}
	}
}
