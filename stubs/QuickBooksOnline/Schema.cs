// Part of the stand-in for QuickBooks Online (not the real service): the entities it knows and their properties.
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuickBooksOnline
{
	internal static class Schema
	{
		private const string Common = "Id SyncToken MetaData domain sparse status";
		private const string Person = "Title GivenName MiddleName FamilyName Suffix DisplayName PrintOnCheckName PrimaryPhone AlternatePhone Mobile Fax PrimaryEmailAddr WebAddr Active";
		private const string Txn = "DocNumber TxnDate DepartmentRef CurrencyRef ExchangeRate PrivateNote Line LinkedTxn TxnTaxDetail TotalAmt HomeTotalAmt GlobalTaxCalculation TransactionLocationType";
		private const string Sales = Txn + " CustomerRef CustomerMemo BillAddr ShipAddr ClassRef SalesTermRef DueDate ShipMethodRef ShipDate TrackingNum ApplyTaxAfterDiscount PrintStatus EmailStatus BillEmail DeliveryInfo Balance DepositToAccountRef PaymentMethodRef CustomField TxnSource";
		private const string Expense = Txn + " VendorRef APAccountRef SalesTermRef DueDate Balance";

		private static readonly Dictionary<string, string> properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
		{
			{ "Account", "Name SubAccount ParentRef FullyQualifiedName Description Classification AccountType AccountSubType AcctNum OpeningBalance OpeningBalanceDate CurrentBalance CurrentBalanceWithSubAccounts CurrencyRef TaxCodeRef Active" },
			{ "Budget", "Name StartDate EndDate BudgetType BudgetEntryType BudgetDetail Active" },
			{ "Class", "Name SubClass ParentRef FullyQualifiedName Active" },
			{ "CompanyCurrency", "Code Name Active" },
			{ "Customer", Person + " CompanyName FullyQualifiedName DefaultTaxCodeRef DefaultTaxcodeRef Taxable BillAddr ShipAddr Notes BillWithParent Job IsProject ParentRef Level SalesTermRef PaymentMethodRef Balance OpenBalanceDate BalanceWithJobs CurrencyRef PreferredDeliveryMethod ResaleNum CustomerTypeRef" },
			{ "CustomerType", "Name Active" },
			{ "Department", "Name SubDepartment ParentRef FullyQualifiedName Active" },
			{ "Employee", Person + " Organization EmployeeNumber SSN PrimaryAddr BillableTime BillRate BirthDate Gender HiredDate ReleasedDate" },
			{ "Item", "Name Description SubItem ParentRef Level FullyQualifiedName Taxable SalesTaxInclusive UnitPrice Type IncomeAccountRef PurchaseDesc PurchaseTaxInclusive PurchaseCost ExpenseAccountRef AssetAccountRef TrackQtyOnHand QtyOnHand ReorderPoint SalesTaxCodeRef PurchaseTaxCodeRef InvStartDate Sku Active" },
			{ "PaymentMethod", "Name Type Active" },
			{ "TaxAgency", "DisplayName TaxRegistrationNumber TaxTrackedOnPurchases TaxTrackedOnSales" },
			{ "TaxCode", "Name Description Taxable TaxGroup SalesTaxRateList PurchaseTaxRateList Active" },
			{ "TaxRate", "Name Description RateValue AgencyRef TaxReturnLineRef SpecialTaxType DisplayType EffectiveTaxRate Active" },
			{ "Term", "Name Type DiscountPercent DueDays DiscountDays DayOfMonthDue DueNextMonthDays DiscountDayOfMonth Active" },
			{ "Vendor", Person + " CompanyName BillAddr TaxIdentifier TermRef Balance AcctNum Vendor1099 CurrencyRef OtherContactInfo" },
			{ "Invoice", Sales + " Deposit InvoiceLink AllowIPNPayment AllowOnlinePayment AllowOnlineCreditCardPayment AllowOnlineACHPayment" },
			{ "Estimate", Sales + " TxnStatus ExpirationDate AcceptedBy AcceptedDate" },
			{ "CreditMemo", Sales + " RemainingCredit" },
			{ "SalesReceipt", Sales + " PaymentRefNum PaymentType CashBack" },
			{ "RefundReceipt", Sales + " PaymentRefNum PaymentType CheckPayment" },
			{ "Deposit", Txn + " TxnStatus DepositToAccountRef TxnSource CashBack" },
			{ "Payment", Txn + " TxnStatus CustomerRef ARAccountRef DepositToAccountRef PaymentMethodRef PaymentRefNum UnappliedAmt ProcessPayment TxnSource" },
			{ "Bill", Expense },
			{ "VendorCredit", Expense },
			{ "BillPayment", Txn + " VendorRef APAccountRef PayType CheckPayment CreditCardPayment ProcessBillPayment" },
			{ "Purchase", Txn + " AccountRef PaymentType PaymentMethodRef EntityRef Credit RemitToAddr PrintStatus" },
			{ "PurchaseOrder", Txn + " VendorRef APAccountRef ClassRef SalesTermRef DueDate VendorAddr ShipAddr ShipMethodRef POStatus TaxCodeRef CustomField" },
			{ "JournalEntry", Txn + " Adjustment" },
			{ "Transfer", "TxnDate PrivateNote FromAccountRef ToAccountRef Amount TransactionLocationType CurrencyRef" },
			{ "TimeActivity", "TxnDate NameOf EmployeeRef VendorRef CustomerRef DepartmentRef ItemRef ClassRef BillableStatus Taxable HourlyRate CostRate Hours Minutes BreakHours BreakMinutes StartTime EndTime Description PayrollItemRef TransactionLocationType" },
			{ "Attachable", "FileName FileAccessUri TempDownloadUri Size ContentType Category Lat Long PlaceName Tag Note ThumbnailFileAccessUri ThumbnailTempDownloadUri AttachableRef" },
			{ "CompanyInfo", "CompanyName LegalName CompanyAddr CustomerCommunicationAddr LegalAddr PrimaryPhone CompanyStartDate EmployerId FiscalYearStartMonth Country Email WebAddr SupportedLanguages NameValue" },
			{ "Preferences", "AccountingInfoPrefs ProductAndServicesPrefs SalesFormsPrefs EmailMessagesPrefs VendorAndPurchasesPrefs TimeTrackingPrefs TaxPrefs CurrencyPrefs ReportPrefs OtherPrefs" },
		};

		// Types that a RecurringTransaction can hold.
		public static readonly string[] RecurringTypes = { "Bill", "CreditMemo", "Deposit", "Estimate", "Invoice", "JournalEntry", "Purchase", "PurchaseOrder", "RefundReceipt", "SalesReceipt", "Transfer", "VendorCredit" };

		public static readonly HashSet<string> NameLists = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{ "Account", "Budget", "Class", "CompanyCurrency", "Customer", "CustomerType", "Department", "Employee", "Item", "PaymentMethod", "TaxCode", "TaxRate", "Term", "Vendor" };

		public static readonly HashSet<string> Transactions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{ "Bill", "BillPayment", "CreditMemo", "Deposit", "Estimate", "Invoice", "JournalEntry", "Payment", "Purchase", "PurchaseOrder", "RefundReceipt", "SalesReceipt", "TimeActivity", "Transfer", "VendorCredit", "RecurringTransaction" };

		private static readonly HashSet<string> readOnlyEntities = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "CompanyInfo", "TaxCode", "TaxRate", "CustomerType", "Budget" };

		private static readonly Dictionary<string, HashSet<string>> known = BuildKnown();

		private static Dictionary<string, HashSet<string>> BuildKnown()
		{
			var result = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
			foreach (var pair in properties)
				result[pair.Key] = new HashSet<string>((Common + " " + pair.Value).Split(' '), StringComparer.OrdinalIgnoreCase);
			var recurring = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "Type", "RecurringInfo", "RecurDataRef" };
			foreach (string type in RecurringTypes)
				recurring.UnionWith(result[type]);
			result["RecurringTransaction"] = recurring;
			return result;
		}

		public static IEnumerable<string> EntityNames { get { return known.Keys; } }

		// The canonical name of an entity ("customer" -> "Customer"), or null.
		public static string Canonical(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			return known.Keys.FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
		}

		public static bool IsKnownProperty(string entity, string path)
		{
			HashSet<string> set;
			return known.TryGetValue(entity, out set) && set.Contains(path.Split('.')[0]);
		}

		public static bool IsWritable(string entity)
		{
			return !readOnlyEntities.Contains(entity);
		}

		public static bool HasActive(string entity)
		{
			return NameLists.Contains(entity);
		}

		// The property that names a name-list entity.
		public static string NameProperty(string entity)
		{
			switch (entity)
			{
				case "Customer":
				case "Vendor":
				case "Employee":
				case "TaxAgency":
					return "DisplayName";
				case "CompanyCurrency":
					return "Code";
				default:
					return NameLists.Contains(entity) ? "Name" : null;
			}
		}

		// The entity that a reference property points to, or null when it is not checked.
		public static string RefTarget(string property, string owner, string type)
		{
			switch (property)
			{
				case "CustomerRef": return "Customer";
				case "VendorRef": return "Vendor";
				case "EmployeeRef": return "Employee";
				case "ItemRef":
				case "GroupItemRef": return "Item";
				case "ClassRef": return "Class";
				case "DepartmentRef": return "Department";
				case "SalesTermRef":
				case "TermRef": return "Term";
				case "PaymentMethodRef": return "PaymentMethod";
				case "CustomerTypeRef": return "CustomerType";
				case "AgencyRef": return "TaxAgency";
				case "ParentRef": return owner;
				case "TaxCodeRef":
				case "SalesTaxCodeRef":
				case "PurchaseTaxCodeRef":
				case "DefaultTaxCodeRef":
				case "DefaultTaxcodeRef":
				case "TxnTaxCodeRef": return "TaxCode";
				case "EntityRef":
				case "Entity": return Canonical(type);
			}
			return property.EndsWith("AccountRef", StringComparison.Ordinal) ? "Account" : null;
		}

		public static readonly HashSet<string> BooleanProperties = new HashSet<string>(StringComparer.Ordinal)
		{
			"Active", "Taxable", "Job", "BillWithParent", "IsProject", "SubAccount", "SubItem", "SubClass", "SubDepartment", "TrackQtyOnHand",
			"Vendor1099", "Credit", "Organization", "BillableTime", "ApplyTaxAfterDiscount", "ProcessPayment", "ProcessBillPayment", "TaxGroup",
			"AllowIPNPayment", "AllowOnlinePayment", "AllowOnlineCreditCardPayment", "AllowOnlineACHPayment", "SalesTaxInclusive", "PurchaseTaxInclusive", "Adjustment"
		};

		public static readonly HashSet<string> NumberProperties = new HashSet<string>(StringComparer.Ordinal)
		{
			"Amount", "TotalAmt", "UnitPrice", "Qty", "PurchaseCost", "QtyOnHand", "ReorderPoint", "DueDays", "DiscountDays", "DiscountPercent",
			"DayOfMonthDue", "DueNextMonthDays", "DiscountDayOfMonth", "ExchangeRate", "OpeningBalance", "BillRate", "HourlyRate", "CostRate",
			"Hours", "Minutes", "BreakHours", "BreakMinutes", "Deposit", "LineNum", "TotalTax", "DiscountAmt", "DiscountRate", "Level"
		};

		// Classification and report section of each account type.
		public static string Classification(string accountType)
		{
			switch (accountType)
			{
				case "Bank":
				case "Accounts Receivable":
				case "Other Current Asset":
				case "Fixed Asset":
				case "Other Asset":
					return "Asset";
				case "Accounts Payable":
				case "Credit Card":
				case "Other Current Liability":
				case "Long Term Liability":
					return "Liability";
				case "Equity":
					return "Equity";
				case "Income":
				case "Other Income":
					return "Revenue";
				case "Expense":
				case "Other Expense":
				case "Cost of Goods Sold":
					return "Expense";
			}
			return null;
		}

		public static string DefaultSubType(string accountType)
		{
			switch (accountType)
			{
				case "Bank": return "Checking";
				case "Accounts Receivable": return "AccountsReceivable";
				case "Other Current Asset": return "OtherCurrentAssets";
				case "Fixed Asset": return "OtherFixedAssets";
				case "Other Asset": return "OtherLongTermAssets";
				case "Accounts Payable": return "AccountsPayable";
				case "Credit Card": return "CreditCard";
				case "Other Current Liability": return "OtherCurrentLiabilities";
				case "Long Term Liability": return "OtherLongTermLiabilities";
				case "Equity": return "OpeningBalanceEquity";
				case "Income": return "ServiceFeeIncome";
				case "Other Income": return "OtherMiscellaneousIncome";
				case "Expense": return "OfficeGeneralAdministrativeExpenses";
				case "Other Expense": return "OtherMiscellaneousExpense";
				case "Cost of Goods Sold": return "SuppliesMaterialsCogs";
			}
			return null;
		}

		// Required properties of each entity on create and update; "A|B" means one of them.
		public static string[] Required(string entity)
		{
			switch (entity)
			{
				case "Customer":
				case "Vendor": return new[] { "DisplayName|GivenName|FamilyName|CompanyName" };
				case "Employee": return new[] { "DisplayName|GivenName|FamilyName" };
				case "Item": return new[] { "Name", "Type" };
				case "Account": return new[] { "Name", "AccountType" };
				case "Class":
				case "Department":
				case "PaymentMethod":
				case "Term": return new[] { "Name" };
				case "Invoice":
				case "SalesReceipt":
				case "Estimate":
				case "CreditMemo": return new[] { "CustomerRef", "Line" };
				case "RefundReceipt": return new[] { "CustomerRef", "Line", "DepositToAccountRef" };
				case "Bill":
				case "VendorCredit": return new[] { "VendorRef", "Line" };
				case "PurchaseOrder": return new[] { "VendorRef", "Line" };
				case "Payment": return new[] { "CustomerRef", "TotalAmt" };
				case "BillPayment": return new[] { "VendorRef", "PayType", "TotalAmt" };
				case "Purchase": return new[] { "AccountRef", "PaymentType", "Line" };
				case "Deposit": return new[] { "DepositToAccountRef", "Line" };
				case "JournalEntry": return new[] { "Line" };
				case "Transfer": return new[] { "FromAccountRef", "ToAccountRef", "Amount" };
				case "TimeActivity": return new[] { "NameOf", "EmployeeRef|VendorRef" };
				case "Attachable": return new[] { "AttachableRef|FileName|Note" };
			}
			return new string[0];
		}
	}
}
