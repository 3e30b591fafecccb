/*
 * Declares the QuickBooks schema as a set of named tables, one per list entity and transaction
 * type, by filling RecurringTransactionTable instances with field descriptors. The overrides of
 * ConnectivityContext tie it together: CreateTable supplies each table object, BuildSchema calls
 * one builder per table in a fixed sequence, and AddEntity finishes each entity by adding custom
 * fields, reference links and child links. Every builder fetches its table by name through
 * GetTable, sets table-level capability flags, adds the shared id and metadata fields (and usually
 * an Active field), then adds entity-specific fields and tunes single descriptors. Each
 * transaction table with lines is followed by a call that adds its line collection, and recurring
 * variants use the same line helpers as the plain types.
 */
using System;

using Devart.Connectivity;

namespace Devart.Data.QuickBooks
{
	/// <summary>
	/// Represents architecture of QuickBooks
	/// </summary>
	internal sealed partial class QuickBooksSchemaBuilder : ConnectivityContext
	{
		/// <summary>
		/// Holds the connection given to the constructor, because the base constructor is passed
		/// null and does not receive it.
		/// </summary>
		private ConnectionContext context;

		/// <summary>
		/// Creates a new instance of QuickBooksSchemaBuilder class
		/// </summary>
		/// <param name="connection">Connection object</param>
		public QuickBooksSchemaBuilder(ConnectionContext connection)
			: base(null)
		{
			// The connection is stored only in this field; nothing else in the constructor touches
			// it.
			context = connection;
		}

		/// <summary>
		/// Returns the schema version
		/// </summary>
		protected override int GetSchemaVersion()
		{
			// Returns the same constant on every call, and none of the schema-building code here
			// reads or changes it.
			return 8;
		}

		/// <summary>
		/// Returns the instance of RecurringTransactionTable class
		/// </summary>
		/// <returns>Instance of RecurringTransactionTable class</returns>
		protected override EntityBase CreateTable()
		{
			// Every table object this context creates is a RecurringTransactionTable. That is why
			// GetTable and AddEntity can cast to that type without a check.
			return new RecurringTransactionTable(this);
		}

		/// <summary>
		/// Looks a table up by its entity name, such as "Account" or "Budget", and returns it typed
		/// for the builders.
		/// </summary>
		internal RecurringTransactionTable GetTable(string name)
		{
			// This is a direct cast, so a collection of any other type throws
			// InvalidCastException. A null result from GetCollection comes back as null, and the
			// builder then fails on its first call on the table.
			return (RecurringTransactionTable)GetCollection(name);
		}

		/// <summary>
		/// Each builder and line helper is passed a literal entity name, and the sequence pairs
		/// each transaction builder with the line helper for the same name. Reordering calls within
		/// a pair separates a table from the lines meant for it.
		/// </summary>
		protected override void BuildSchema()
		{
			// List entities come first: accounts, budgets, classes, currencies, customers,
			// employees, items, payment methods, tax setup and terms. Each of these builders works
			// on its own table only.
			BuildAccountTable();
			BuildBudgetTable();
			BuildClassTable();
			BuildCompanyCurrencyTable();
			BuildCustomerTable();
			BuildCustomerTypeTable();
			BuildDepartmentTable();
			BuildEmployeeTable();
			BuildItemTable();
			BuildPaymentMethodTable();
			BuildTaxAgencyTable();
			BuildTaxCodeTable();
			BuildTaxRateTable();
			BuildTermTable();
			// Vendor is built through a schema-style builder with no line helper after it, like
			// the other list entities.
			BuildVendorSchema();
			// From here on, each transaction builder is followed by a line helper that receives
			// the same table name. For example, BillRecurringTransaction and Bill both go through
			// ConfigureBillLines.
			BuildBillRecurringSchema();
			ConfigureBillLines("BillRecurringTransaction");
			BuildPurchaseRecurringSchema();
			AddPurchaseExpenseLines("PurchaseRecurringTransaction");
			BuildCreditMemoRecurringSchema();
			ConfigureCreditMemoLines("CreditMemoRecurringTransaction");
			BuildDepositRecurringSchema();
			ConfigureDepositLines("DepositRecurringTransaction");
			BuildEstimateRecurringSchema();
			ConfigureEstimateLines("EstimateRecurringTransaction");
			BuildInvoiceRecurringSchema();
			ConfigureInvoiceLines("InvoiceRecurringTransaction");
			BuildJournalEntryRecurringSchema();
			ConfigureJournalEntryLines("JournalEntryRecurringTransaction");
			BuildRefundReceiptRecurringSchema();
			AddSalesTransactionLines("RefundReceiptRecurringTransaction");
			BuildSalesReceiptRecurringSchema();
			AddSalesReceiptLines("SalesReceiptRecurringTransaction");
			// The Transfer recurring variant gets no line helper, and neither does the plain
			// Transfer built later.
			BuildTransferRecurringSchema();
			BuildVendorCreditRecurringSchema();
			// Both VendorCredit tables use the bill expense-line helper, and both purchase-order
			// tables use the item-and-account helper, so recurring and plain forms stay in step.
			AddBillExpenseLines("VendorCreditRecurringTransaction");
			BuildPurchaseOrderRecurringSchema();
			AddItemAndAccountExpenseLines("PurchaseOrderRecurringTransaction");
			// Plain transaction types repeat the recurring sequence with the same helpers.
			// BillPayment and Payment are added here; BillPayment takes ConfigureBillPaymentLines
			// and Payment takes AddLinkedTxnLines.
			BuildBill();
			ConfigureBillLines("Bill");
			BuildBillPayment();
			ConfigureBillPaymentLines("BillPayment");
			BuildCreditMemo();
			ConfigureCreditMemoLines("CreditMemo");
			BuildDeposit();
			ConfigureDepositLines("Deposit");
			BuildEstimate();
			ConfigureEstimateLines("Estimate");
			BuildInvoice();
			ConfigureInvoiceLines("Invoice");
			BuildJournalEntry();
			ConfigureJournalEntryLines("JournalEntry");
			BuildPaymentSchema();
			AddLinkedTxnLines("Payment");
			BuildPurchaseSchema();
			AddPurchaseExpenseLines("Purchase");
			BuildPurchaseOrderSchema();
			AddItemAndAccountExpenseLines("PurchaseOrder");
			BuildRefundReceiptSchema();
			AddSalesTransactionLines("RefundReceipt");
			BuildSalesReceiptSchema();
			AddSalesReceiptLines("SalesReceipt");
			// TimeActivity, Group, Transfer, Attachable, CompanyInfo and Preferences are built
			// without a following line helper.
			BuildTimeActivitySchema();
			BuildVendorCreditSchema();
			AddBillExpenseLines("VendorCredit");
			BuildGroupSchema();
			BuildTransferSchema();
			BuildAttachableSchema();
			BuildCompanyInfoSchema();
			BuildPreferences();
			// The shared structures LinkedTxn, TaxLine, BudgetDetail and AttachableRef are built
			// last. The Budget table's BudgetDetail array column names the BudgetDetail table even
			// though that table is built after Budget.
			BuildLinkedTxn();
			BuildTaxLine();
			BuildBudgetDetail();
			BuildAttachableRef();
		}

		/// <summary>
		/// Finishes one entity in three steps: custom fields, then reference links, then child
		/// links, with this context passed to both link helpers. The cast assumes the entity came
		/// from CreateTable; any other EntityBase subtype throws InvalidCastException.
		/// </summary>
		protected override void AddEntity(EntityBase entity)
		{
			AddCustomFields((RecurringTransactionTable)entity);
			AddReferenceLinks(this, entity);
			AddChildLinks(this, entity);
		}

		#region Account

		/// <summary>
		/// Account supports the full set of write operations with an active flag. Its Name is
		/// required on update, and Classification, AccountType and AccountSubType are restricted
		/// enums.
		/// </summary>
		private void BuildAccountTable()
		{
			RecurringTransactionTable table = GetTable("Account");
			// Marks the table as having an active flag, together with the AddActiveField call
			// below. Every builder here that calls SetHasActiveFlag also calls AddActiveField.
			table.SetHasActiveFlag(true);
			// Id fields go first. TaxCode later looks up a SyncToken column right after this same
			// call, so the call is relied on to create that column.
			AddIdFields(table, true);
			AddMetaDataFields(table);
			AddActiveField(table);
			// AddField returns the new descriptor, which is kept in col so it can be adjusted
			// afterwards. Here Name is additionally required when updating.
			FieldDescriptor col = AddField(table, "Name", NativeType.String, true, false, true, true, 100);
			col.RequiredForUpdate = true;
			// SubAccount is marked not to reload after an update. AccountType, Customer Balance
			// and Employee DisplayName get the same setting further down.
			col = AddField(table, "SubAccount", NativeType.Boolean, false, true, true, false, 0);
			col.SetReloadOnUpdate(false);
			// The parent reference is split into two columns over the same ParentRef object: the
			// Id column maps its value key as a Reference, and the Name column maps its name key
			// as an Attr. The other RefId/RefName pairs in this class use the same layout.
			AddField(table, "ParentRefId", "*", "ParentRef", "value", NativeType.Reference, false, false, 0);
			AddField(table, "ParentRefName", "*", "ParentRef", "name", NativeType.Attr, false, true, 0);
			AddField(table, "FullyQualifiedName", NativeType.String, false, true, 1000);
			AddField(table, "Description", NativeType.String, false, false, 100);
			// Classification gets a comma-separated value list from SetEnumValues and is then
			// marked restricted. AccountType below follows the same pattern and is also excluded
			// from reload on update.
			col = AddField(table, "Classification", NativeType.Enum, false, false, true, false, 50);
			SetEnumValues(col, "Asset,Equity,Expense,Liability,Revenue");
			col.SetRestricted(true);
			col = AddField(table, "AccountType", NativeType.Enum, false, false, true, false, 50);
			SetEnumValues(col, "Bank, Other Current Asset,Fixed Asset,Other Asset,Accounts Receivable,Equity,Expense,OtherExpense,CostOfGoodsSold,Accounts Payable,CreditCard,LongTermLiability,OtherCurrentLiability,Income,OtherIncome");
			col.SetReloadOnUpdate(false);
			col.SetRestricted(true);
			// The AccountSubType value list is built from several concatenated string pieces and
			// then marked restricted like the other account enums.
			col = AddField(table, "AccountSubType", NativeType.Enum, false, 255);
			SetEnumValues(col, "CashOnHand,Checking,MoneyMarket,RentsHeldInTrust,Savings,TrustAccounts,AllowanceForBadDebts,DevelopmentCosts,EmployeeCashAdvances,OtherCurrentAssets,Inventory,Investment_MortgageRealEstateLoans,\r\n"+
				"Investment_Other,Investment_TaxExemptSecurities,Investment_USGovernmentObligations,LoansToOfficers,LoansToStockholders,PrepaidExpenses,Retainage,UndepositedFunds,AccumulatedDepletion,AccumulatedDepreciation,\r\n"+
				"DepletableAssets,FurnitureAndFixtures,Land,LeaseholdImprovements,OtherFixedAssets,AccumulatedAmortization,Buildings,IntangibleAssets,MachineryAndEquipment,Vehicles,LeaseBuyout,OtherLongTermAssets,SecurityDeposits,\r\n"+
				"AccumulatedAmortizationOfOtherAssets,Goodwill,Licenses,OrganizationalCosts,AccountsReceivable,OpeningBalanceEquity,PartnersEquity,RetainedEarnings,AccumulatedAdjustment,OwnersEquity,PaidInCapitalOrSurplus,PartnerContributions,\r\n"+
				"PartnerDistributions,PreferredStock,CommonStock,TreasuryStock,AdvertisingPromotional,BadDebts,BankCharges,CharitableContributions,Entertainment,EntertainmentMeals,EquipmentRental,GlobalTaxExpense,Insurance,InterestPaid,\r\n"+
				"LegalProfessionalFees,OfficeGeneralAdministrativeExpenses,OtherMiscellaneousServiceCost,PromotionalMeals,RentOrLeaseOfBuildings,RepairMaintenance,ShippingFreightDelivery,SuppliesMaterials,Travel,TravelMeals,Utilities,\r\n"+
				"Auto,CostOfLabor,DuesSubscriptions,PayrollExpenses,TaxesPaid,Depreciation,ExchangeGainOrLoss,OtherMiscellaneousExpense,PenaltiesSettlements,Amortization,EquipmentRentalCos,OtherCostsOfServiceCos,ShippingFreightDeliveryCos,\r\n"+
				"SuppliesMaterialsCogs,CostOfLaborCos,AccountsPayable,CreditCard,NotesPayable,OtherLongTermLiabilities,ShareholderNotesPayable,DirectDepositPayable,LineOfCredit,LoanPayable,GlobalTaxPayable,GlobalTaxSuspense,OtherCurrentLiabilities,\r\n"+
				"PayrollClearing,PayrollTaxPayable,PrepaidExpensesPayable,RentsInTrustLiability,TrustAccountsLiabilities,FederalIncomeTaxPayable,InsurancePayable,SalesTaxPayable,StateLocalIncomeTaxPayable,NonProfitIncome,OtherPrimaryIncome,\r\n"+
				"SalesOfProductIncome,ServiceFeeIncome,DiscountsRefundsGiven,DividendIncome,InterestEarned,OtherInvestmentIncome,OtherMiscellaneousIncome,TaxExemptInterest");
			col.SetRestricted(true);
			AddField(table, "AcctNum", NativeType.String, false, false, false, false, 20);
			// OpeningBalance and OpeningBalanceDate are plain columns. The two CurrentBalance
			// columns are added with a different second flag from OpeningBalance.
			AddField(table, "OpeningBalance", NativeType.Double, false, false, false, false, 0);
			AddField(table, "OpeningBalanceDate", NativeType.Date, false, 0);
			AddField(table, "CurrentBalance", NativeType.Double, false, true, 0);
			AddField(table, "CurrentBalanceWithSubAccounts", NativeType.Double, false, true, 0);
			// The currency reference uses the same value/name split as ParentRef, over the
			// CurrencyRef object.
			AddField(table, "CurrencyRefId", "*", "CurrencyRef", "value", NativeType.Reference, false, 0);
			AddField(table, "CurrencyRefName", "*", "CurrencyRef", "name", NativeType.Attr, false, true, 0);
		}

		#endregion
		#region Budget

		/// <summary>
		/// Budget has insert, update and delete all switched off, so by these flags it can only be
		/// read.
		/// </summary>
		private void BuildBudgetTable()
		{
			RecurringTransactionTable table = GetTable("Budget");
			table.SetInsertSupported(false);
			table.SetUpdateSupported(false);
			table.SetDeleteSupported(false);
			AddIdFields(table, true);
			AddMetaDataFields(table);
			AddActiveField(table);
			// Name, StartDate, EndDate and BudgetType share the same flag pattern, which differs
			// from the one used for Name in the writable tables.
			AddField(table, "Name", NativeType.String, false, true, true, true, 1000);
			AddField(table, "StartDate", NativeType.Date, false, true, true, true, 0);
			AddField(table, "EndDate", NativeType.Date, false, true, true, true, 0);
			FieldDescriptor col = AddField(table, "BudgetType", NativeType.Enum, false, true, true, true, 50);
			// Budget types come from a two-entry comma-separated list, and entry types from a
			// three-entry list.
			SetEnumValues(col, "ProfitAndLoss,Balance Sheet");
			col = AddField(table, "BudgetEntryType", NativeType.Enum, false, true, false, false, 50);
			SetEnumValues(col, "Monthly,Quarterly,Annually");
			// BudgetDetail is an array column. Its ArrayObject names the element object, and
			// SetTable points the column at the table with that same name, which BuildBudgetDetail
			// creates at the end of BuildSchema.
			col = AddField(table, "BudgetDetail", "*", "", "", NativeType.Array, false, true, false, false, 0);
			col.ArrayObject = "BudgetDetail";
			col.SetTable(col.ArrayObject);
		}

		#endregion
		#region Class

		/// <summary>
		/// Class allows insert and update but not delete. Its name and parent fields otherwise
		/// follow the same layout as Account.
		/// </summary>
		private void BuildClassTable()
		{
			RecurringTransactionTable table = GetTable("Class");
			table.SetHasActiveFlag(true);
			table.SetDeleteSupported(false);
			AddIdFields(table, true);
			AddMetaDataFields(table);
			AddActiveField(table);
			// As with Account, Name is required on update; the SubClass, parent and
			// FullyQualifiedName descriptors are assigned to col but not adjusted further.
			FieldDescriptor col = AddField(table, "Name", NativeType.String, true, false, true, true, 100);
			col.RequiredForUpdate = true;
			col = AddField(table, "SubClass", NativeType.Boolean, false, true, false, false, 0);
			col = AddField(table, "ParentRefId", "*", "ParentRef", "value", NativeType.Reference, false, false, false, false, 0);
			col = AddField(table, "ParentRefName", "*", "ParentRef", "name", NativeType.Attr, false, true, false, false, 0);
			col = AddField(table, "FullyQualifiedName", NativeType.String, false, true, true, true, 1000);
		}

		#endregion
		#region CompanyCurrency

		/// <summary>
		/// CompanyCurrency has delete switched off and is keyed for updates by its required Code,
		/// with a separate Name column.
		/// </summary>
		private void BuildCompanyCurrencyTable()
		{
			RecurringTransactionTable table = GetTable("CompanyCurrency");
			table.SetHasActiveFlag(true);
			table.SetDeleteSupported(false);
			AddIdFields(table, true);
			AddMetaDataFields(table);
			AddActiveField(table);
			FieldDescriptor col = AddField(table, "Code", NativeType.String, true, false, true, true, 100);
			col.RequiredForUpdate = true;
			col = AddField(table, "Name", NativeType.String, false, true, false, false, 100);
		}

		#endregion
		#region Customer

		/// <summary>
		/// Customer is the widest list table. It keeps the default write operations, flattens
		/// contact details and two addresses into columns, and adds several references, balances
		/// and enums.
		/// </summary>
		private void BuildCustomerTable()
		{
			RecurringTransactionTable table = GetTable("Customer");
			table.SetHasActiveFlag(true);
			AddIdFields(table, true);
			AddMetaDataFields(table);
			AddActiveField(table);
			// Title and Suffix use the longer overload with four flags, while the name parts just
			// below use the shorter one.
			AddField(table, "Title", NativeType.String, false, false, false, false, 16);
			AddField(table, "GivenName", NativeType.String, false, false, 100);
			AddField(table, "MiddleName", NativeType.String, false, false, 100);
			AddField(table, "FamilyName", NativeType.String, false, false, 100);
			AddField(table, "Suffix", NativeType.String, false, false, false, false, 16);
			AddField(table, "FullyQualifiedName", NativeType.String, false, true, 2500);
			AddField(table, "CompanyName", NativeType.String, false, false, 100);
			// DisplayName is the only column here whose first flag is true, the same flag that
			// Name carries in most other tables.
			AddField(table, "DisplayName", NativeType.String, true, false, 500);
			AddField(table, "PrintOnCheckName", NativeType.String, false, false, 110);
			// Phone, email and web columns each map one key inside a named object, and the column
			// name joins the two with an underscore. For example, PrimaryPhone_FreeFormNumber maps
			// the FreeFormNumber key of PrimaryPhone.
			AddField(table, "PrimaryPhone_FreeFormNumber", "PrimaryPhone", "PrimaryPhone", "FreeFormNumber", NativeType.String, false, false, false, false, 30);
			AddField(table, "AlternatePhone_FreeFormNumber", "AlternatePhone", "AlternatePhone", "FreeFormNumber", NativeType.String, false, false, false, false, 30);
			AddField(table, "Mobile_FreeFormNumber", "Mobile", "Mobile", "FreeFormNumber", NativeType.String, false, false, false, false, 30);
			AddField(table, "Fax_FreeFormNumber", "Fax", "Fax", "FreeFormNumber", NativeType.String, false, false, false, false, 30);
			AddField(table, "PrimaryEmailAddr_Address", "PrimaryEmailAddr", "PrimaryEmailAddr", "Address", NativeType.String, false, false, false, false, 100);
			AddField(table, "WebAddr_URI", "WebAddr", "WebAddr", "URI", NativeType.String, false, false, false, false, 1000);
			// The default tax code reference uses the value/name split over DefaultTaxcodeRef,
			// with the second flag set on both columns.
			AddField(table, "DefaultTaxcodeRefId", "DefaultTaxcodeRef", "DefaultTaxcodeRef", "value", NativeType.Reference, false, true, false, false, 0);
			AddField(table, "DefaultTaxcodeRefName", "DefaultTaxcodeRef", "DefaultTaxcodeRef", "name", NativeType.Attr, false, true, false, false, 0);
			// Taxable is marked not to reload after an update.
			FieldDescriptor col = AddField(table, "Taxable", NativeType.Boolean, false, false, false, false, 0);
			col.SetReloadOnUpdate(false);
			// Billing and shipping addresses are flattened into one column per key, using the
			// BillAddr_ and ShipAddr_ prefixes over the BillAddr and ShipAddr objects. The Id
			// columns differ from the rest in their second flag.
			AddField(table, "BillAddr_Id", "*", "BillAddr", "Id", NativeType.String, false, true, false, false, 36);
			AddField(table, "BillAddr_Line1", "*", "BillAddr", "Line1", NativeType.String, false, false, false, false, 2000);
			AddField(table, "BillAddr_Line2", "*", "BillAddr", "Line2", NativeType.String, false, false, false, false, 2000);
			AddField(table, "BillAddr_Line3", "*", "BillAddr", "Line3", NativeType.String, false, false, false, false, 2000);
			AddField(table, "BillAddr_Line4", "*", "BillAddr", "Line4", NativeType.String, false, false, false, false, 2000);
			AddField(table, "BillAddr_Line5", "*", "BillAddr", "Line5", NativeType.String, false, false, false, false, 2000);
			AddField(table, "BillAddr_City", "*", "BillAddr", "City", NativeType.String, false, false, false, false, 255);
			AddField(table, "BillAddr_Country", "*", "BillAddr", "Country", NativeType.String, false, false, false, false, 255);
			AddField(table, "BillAddr_CountrySubDivisionCode", "*", "BillAddr", "CountrySubDivisionCode", NativeType.String, false, false, false, false, 255);
			AddField(table, "BillAddr_PostalCode", "*", "BillAddr", "PostalCode", NativeType.String, false, false, false, false, 31);
			AddField(table, "BillAddr_Note", "*", "BillAddr", "Note", NativeType.String, false, false, false, false, 2000);
			AddField(table, "BillAddr_Lat", "*", "BillAddr", "Lat", NativeType.String, false, false, false, false, 100);
			AddField(table, "BillAddr_Long", "*", "BillAddr", "Long", NativeType.String, false, false, false, false, 100);
			AddField(table, "ShipAddr_Id", "*", "ShipAddr", "Id", NativeType.String, false, true, false, false, 36);
			AddField(table, "ShipAddr_Line1", "*", "ShipAddr", "Line1", NativeType.String, false, false, false, false, 2000);
			AddField(table, "ShipAddr_Line2", "*", "ShipAddr", "Line2", NativeType.String, false, false, false, false, 2000);
			AddField(table, "ShipAddr_Line3", "*", "ShipAddr", "Line3", NativeType.String, false, false, false, false, 2000);
			AddField(table, "ShipAddr_Line4", "*", "ShipAddr", "Line4", NativeType.String, false, false, false, false, 2000);
			AddField(table, "ShipAddr_Line5", "*", "ShipAddr", "Line5", NativeType.String, false, false, false, false, 2000);
			AddField(table, "ShipAddr_City", "*", "ShipAddr", "City", NativeType.String, false, false, false, false, 500);
			AddField(table, "ShipAddr_Country", "*", "ShipAddr", "Country", NativeType.String, false, false, false, false, 255);
			AddField(table, "ShipAddr_CountrySubDivisionCode", "*", "ShipAddr", "CountrySubDivisionCode", NativeType.String, false, false, false, false, 255);
			AddField(table, "ShipAddr_PostalCode", "*", "ShipAddr", "PostalCode", NativeType.String, false, false, false, false, 31);
			AddField(table, "ShipAddr_Note", "*", "ShipAddr", "Note", NativeType.String, false, false, false, false, 2000);
			AddField(table, "ShipAddr_Lat", "*", "ShipAddr", "Lat", NativeType.String, false, false, false, false, 100);
			AddField(table, "ShipAddr_Long", "*", "ShipAddr", "Long", NativeType.String, false, false, false, false, 100);
			AddField(table, "Notes", NativeType.String, false, false, false, false, 4000);
			// BillWithParent uses the "*" form with empty object and key arguments, the same form
			// used below for OpenBalanceDate.
			AddField(table, "BillWithParent", "*", "", "", NativeType.Boolean, false, false, false, false, 0);
			AddField(table, "Job", NativeType.Boolean, false, false, false, false, 0);
			AddField(table, "IsProject", NativeType.Boolean, false, true, false, false, 0);
			// The parent, sales term and payment method references each use the value/name pair
			// over their own object.
			AddField(table, "ParentRefId", "ParentRef", "ParentRef", "value", NativeType.Reference, false, false, false, false, 0);
			AddField(table, "ParentRefName", "ParentRef", "ParentRef", "name", NativeType.Attr, false, true, false, false, 0);
			AddField(table, "Level", NativeType.Integer, false, false, false, false, 0);
			AddField(table, "SalesTermRefId", "SalesTermRef", "SalesTermRef", "value", NativeType.Reference, false, false, false, false, 0);
			AddField(table, "SalesTermRefName", "SalesTermRef", "SalesTermRef", "name", NativeType.Attr, false, true, false, false, 0);
			AddField(table, "PaymentMethodRefId", "PaymentMethodRef", "PaymentMethodRef", "value", NativeType.Reference, false, false, false, false, 0);
			AddField(table, "PaymentMethodRefName", "PaymentMethodRef", "PaymentMethodRef", "name", NativeType.Attr, false, true, false, false, 0);
			// Balance and BalanceWithJobs are both marked not to reload after an update.
			col = AddField(table, "Balance", NativeType.Double, false, true, 0);
			col.SetReloadOnUpdate(false);
			// OpenBalanceDate is made insertable but not updatable, so it can be set only when the
			// customer is created.
			col = AddField(table, "OpenBalanceDate", "*", "", "", NativeType.Date, false, true, false, false, 0);
			col.SetUpdatable(false);
			col.SetInsertable(true);
			col = AddField(table, "BalanceWithJobs", NativeType.Double, false, true, 0);
			col.SetReloadOnUpdate(false);
			AddField(table, "CurrencyRefId", "*", "CurrencyRef", "value", NativeType.Reference, false, false, false, false, 0);
			AddField(table, "CurrencyRefName", "*", "CurrencyRef", "name", NativeType.Attr, false, true, false, false, 0);
			// PreferredDeliveryMethod takes its values from a three-entry comma-separated list.
			col = AddField(table, "PreferredDeliveryMethod", NativeType.Enum, false, false, false, false, 50);
			SetEnumValues(col, "Print,Fax,Email");
			AddField(table, "ResaleNum", NativeType.String, false, false, false, false, 15);
			// CustomerTypeRefId maps the value key of CustomerTypeRef, and no matching name column
			// is added.
			AddField(table, "CustomerTypeRefId", "CustomerTypeRef", "CustomerTypeRef", "value", NativeType.Reference, false, false, false, false, 0);
		}

		#endregion
		#region CustomerType

		/// <summary>
		/// CustomerType has an active flag, but insert, update and delete are all switched off,
		/// leaving a single Name column beyond the shared fields.
		/// </summary>
		private void BuildCustomerTypeTable()
		{
			RecurringTransactionTable table = GetTable("CustomerType");
			table.SetHasActiveFlag(true);
			table.SetInsertSupported(false);
			table.SetUpdateSupported(false);
			table.SetDeleteSupported(false);
			AddIdFields(table, true);
			AddMetaDataFields(table);
			AddActiveField(table);
			AddField(table, "Name", NativeType.String, true, false, false, false, 255);
		}

		#endregion
		#region Department

		/// <summary>
		/// Department keeps all write operations, including delete, unlike Class. Its Name is
		/// required on update.
		/// </summary>
		private void BuildDepartmentTable()
		{
			RecurringTransactionTable table = GetTable("Department");
			table.SetHasActiveFlag(true);
			AddIdFields(table, true);
			AddMetaDataFields(table);
			AddActiveField(table);
			FieldDescriptor col = AddField(table, "Name", NativeType.String, true, false, true, true, 100);
			col.RequiredForUpdate = true;
			col = AddField(table, "SubDepartment", "*", "", "", NativeType.Boolean, false, true, false, false, 0);
			// ParentRefId is restricted here, and the matching name column maps the key "Name" of
			// ParentRef.
			col = AddField(table, "ParentRefId", "ParentRef", "ParentRef", "value", NativeType.Reference, false, false, false, false, 0);
			col.SetRestricted(true);
			col = AddField(table, "ParentRefName", "ParentRef", "ParentRef", "Name", NativeType.Attr, false, true, false, false, 0);
			col = AddField(table, "FullyQualifiedName", NativeType.String, false, true, 1000);
		}

		#endregion
		#region Employee

		/// <summary>
		/// Employee keeps the default write operations, but most name, title and date columns are
		/// marked not updatable, with one SetUpdatable(false) after each descriptor.
		/// </summary>
		private void BuildEmployeeTable()
		{
			RecurringTransactionTable table = GetTable("Employee");
			table.SetHasActiveFlag(true);
			AddIdFields(table, true);
			AddMetaDataFields(table);
			AddActiveField(table);
			AddField(table, "Organization", NativeType.Boolean, false, false, false, false, 0);
			FieldDescriptor col = AddField(table, "Title", NativeType.String, false, false, false, false, 15);
			col.SetUpdatable(false);
			col = AddField(table, "GivenName", NativeType.String, false, 25);
			col.SetUpdatable(false);
			col = AddField(table, "MiddleName", NativeType.String, false, 25);
			col.SetUpdatable(false);
			col = AddField(table, "FamilyName", NativeType.String, false, 25);
			col.SetUpdatable(false);
			col = AddField(table, "Suffix", NativeType.String, false, false, false, false, 10);
			col.SetUpdatable(false);
			// DisplayName is not updatable, not reloaded after an update, and restricted.
			col = AddField(table, "DisplayName", NativeType.String, false, false, 100);
			col.SetUpdatable(false);
			col.SetReloadOnUpdate(false);
			col.SetRestricted(true);
			col = AddField(table, "PrintOnCheckName", NativeType.String, false, 110);
			col.SetUpdatable(false);
			// The employee phone, mobile and email columns use the same object_key naming as
			// Customer.
			AddField(table, "PrimaryPhone_FreeFormNumber", "PrimaryPhone", "PrimaryPhone", "FreeFormNumber", NativeType.String, false, false, false, false, 21);
			AddField(table, "Mobile_FreeFormNumber", "Mobile", "Mobile", "FreeFormNumber", NativeType.String, false, false, false, false, 21);
			AddField(table, "PrimaryEmailAddr_Address", "PrimaryEmailAddr", "PrimaryEmailAddr", "Address", NativeType.String, false, false, false, false, 100);
			AddField(table, "EmployeeNumber", NativeType.String, false, false, false, false, 100);
			AddField(table, "SSN", NativeType.String, false, false, false, false, 100);
			// PrimaryAddr columns flatten one address object. The first four pass a dotted path as
			// the second argument, while the rest use "*".
			AddField(table, "PrimaryAddr_Id", "PrimaryAddr.Id", "PrimaryAddr", "Id", NativeType.String, false, true, false, false, 36);
			AddField(table, "PrimaryAddr_Line1", "PrimaryAddr.Line1", "PrimaryAddr", "Line1", NativeType.String, false, false, false, false, 2000);
			AddField(table, "PrimaryAddr_Line2", "PrimaryAddr.Line2", "PrimaryAddr", "Line2", NativeType.String, false, false, false, false, 2000);
			AddField(table, "PrimaryAddr_Line3", "PrimaryAddr.Line3", "PrimaryAddr", "Line3", NativeType.String, false, false, false, false, 2000);
			AddField(table, "PrimaryAddr_Line4", "*", "PrimaryAddr", "Line4", NativeType.String, false, false, false, false, 2000);
			AddField(table, "PrimaryAddr_Line5", "*", "PrimaryAddr", "Line5", NativeType.String, false, false, false, false, 2000);
			// City and PostalCode are restricted and get a default value through SetDefaultValue.
			// The other address columns get neither setting.
			col = AddField(table, "PrimaryAddr_City", "*", "PrimaryAddr", "City", NativeType.String, false, false, false, false, 255);
			col.SetRestricted(true);
			col.SetDefaultValue("");
			AddField(table, "PrimaryAddr_Country", "*", "PrimaryAddr", "Country", NativeType.String, false, false, false, false, 255);
			col = AddField(table, "PrimaryAddr_CountrySubDivisionCode", "*", "PrimaryAddr", "CountrySubDivisionCode", NativeType.String, false, false, false, false, 255);
			col = AddField(table, "PrimaryAddr_PostalCode", "*", "PrimaryAddr", "PostalCode", NativeType.String, false, false, false, false, 31);
			col.SetRestricted(true);
			col.SetDefaultValue("");
			AddField(table, "PrimaryAddr_Note", "*", "PrimaryAddr", "Note", NativeType.String, false, false, false, false, 2000);
			AddField(table, "PrimaryAddr_Lat", "*", "PrimaryAddr", "Lat", NativeType.String, false, false, false, false, 100);
			AddField(table, "PrimaryAddr_Long", "*", "PrimaryAddr", "Long", NativeType.String, false, false, false, false, 100);
			// BillableTime and BillRate are added with the second flag set; BillRate uses the "*"
			// form with empty object and key.
			AddField(table, "BillableTime", NativeType.Boolean, false, true, false, false, 0);
			AddField(table, "BillRate", "*", "", "", NativeType.Double, false, true, false, false, 0);
			// BirthDate, HiredDate and ReleasedDate are each marked not updatable, while Gender
			// takes its values from a two-entry list.
			col = AddField(table, "BirthDate", NativeType.Date, false, false, false, false, 0);
			col.SetUpdatable(false);
			col = AddField(table, "Gender", NativeType.Enum, false, false, false, false, 50);
			SetEnumValues(col, "Male,Female");
			col = AddField(table, "HiredDate", NativeType.Date, false, false, false, false, 0);
			col.SetUpdatable(false);
			col = AddField(table, "ReleasedDate", NativeType.Date, false, false, false, false, 0);
			col.SetUpdatable(false);
		}

		#endregion		
		#region Item

		/// <summary>
		/// Item is the only table built in this group with SetSelectProc(true). It also has an
		/// active flag and the default write operations.
		/// </summary>
		private void BuildItemTable()
		{
			RecurringTransactionTable table = GetTable("Item");
			table.SetHasActiveFlag(true);
			table.SetSelectProc(true);
			AddIdFields(table, true);
			AddMetaDataFields(table);
			AddActiveField(table);
			AddField(table, "Name", NativeType.String, true, false, 100);
			AddField(table, "Description", NativeType.String, false, false, false, false, 4000);
			AddField(table, "SubItem", "*", "", "", NativeType.Boolean, false, false, false, false, 0);
			// ParentRefId is restricted, as in Department, and paired with its name column.
			FieldDescriptor col = AddField(table, "ParentRefId", "ParentRef", "ParentRef", "value", NativeType.Reference, false, false, false, false, 0);
			col.SetRestricted(true);
			col = AddField(table, "ParentRefName", "ParentRef", "ParentRef", "name", NativeType.Attr, false, true, false, false, 0);
			col = AddField(table, "Level", NativeType.Integer, false, true, false, false, 0);
			col = AddField(table, "FullyQualifiedName", NativeType.String, false, true, 1000);
			col = AddField(table, "Taxable", NativeType.Boolean, false, false, false, false, 0);
			col = AddField(table, "SalesTaxInclusive", "*", "", "", NativeType.Boolean, false, true, false, false, 0);
			col = AddField(table, "UnitPrice", NativeType.Double, false, false, false, false, 0);
			// Type is added with its first flag set and takes its values from a three-entry
			// comma-separated list.
			col = AddField(table, "Type", NativeType.Enum, true, false, 50);
			SetEnumValues(col, "Inventory,Service,NonInventory");
			// Income, expense and asset account references, and the sales and purchase tax code
			// references below, each use the value/name pair over their own object.
			AddField(table, "IncomeAccountRefId", "IncomeAccountRef", "IncomeAccountRef", "value", NativeType.Reference, false, false, false, false, 0);
			AddField(table, "IncomeAccountRefName", "IncomeAccountRef", "IncomeAccountRef", "name", NativeType.Attr, false, true, false, false, 0);
			AddField(table, "PurchaseDesc", NativeType.String, false, false, false, false, 1000);
			AddField(table, "PurchaseTaxInclusive", "*", "", "", NativeType.Boolean, false, true, false, false, 0);
			AddField(table, "PurchaseCost", NativeType.Double, false, false, false, false, 0);
			AddField(table, "ExpenseAccountRefId", "ExpenseAccountRef", "ExpenseAccountRef", "value", NativeType.Reference, false, false, false, false, 0);
			AddField(table, "ExpenseAccountRefName", "ExpenseAccountRef", "ExpenseAccountRef", "name", NativeType.Attr, false, true, false, false, 0);
			AddField(table, "AssetAccountRefId", "AssetAccountRef", "AssetAccountRef", "value", NativeType.Reference, false, false, false, false, 0);
			AddField(table, "AssetAccountRefName", "AssetAccountRef", "AssetAccountRef", "name", NativeType.Attr, false, true, false, false, 0);
			AddField(table, "TrackQtyOnHand", NativeType.Boolean, false, false, false, false, 0);
			AddField(table, "QtyOnHand", NativeType.Double, false, false, false, false, 0);
			AddField(table, "ReorderPoint", NativeType.Double, false, false, false, false, 0);
			AddField(table, "SalesTaxCodeRefId", "SalesTaxCodeRef", "SalesTaxCodeRef", "value", NativeType.Reference, false, false, false, false, 0);
			AddField(table, "SalesTaxCodeRefName", "SalesTaxCodeRef", "SalesTaxCodeRef", "name", NativeType.Attr, false, true, false, false, 0);
			AddField(table, "PurchaseTaxCodeRefId", "PurchaseTaxCodeRef", "PurchaseTaxCodeRef", "value", NativeType.Reference, false, false, false, false, 0);
			AddField(table, "PurchaseTaxCodeRefName", "PurchaseTaxCodeRef", "PurchaseTaxCodeRef", "name", NativeType.Attr, false, true, false, false, 0);
			AddField(table, "InvStartDate", NativeType.Date, false, false, false, false, 0);
			// Sku uses the "*" form with empty object and key, and the shorter two-flag overload.
			AddField(table, "Sku", "*", "", "", NativeType.String, false, false, 100);
		}

		#endregion
		#region PaymentMethod

		/// <summary>
		/// PaymentMethod keeps the default write operations and has a required-style Name and a
		/// Type enum with two values.
		/// </summary>
		private void BuildPaymentMethodTable()
		{
			RecurringTransactionTable table = GetTable("PaymentMethod");
			table.SetHasActiveFlag(true);
			AddIdFields(table, true);
			AddMetaDataFields(table);
			AddActiveField(table);
			AddField(table, "Name", NativeType.String, true, 31);
			FieldDescriptor col = AddField(table, "Type", NativeType.Enum, false, 50);
			SetEnumValues(col, "CREDIT_CARD,NON_CREDIT_CARD");
		}

		#endregion
		#region TaxAgency

		/// <summary>
		/// TaxAgency leaves insert enabled while update and delete are switched off. No active flag
		/// and no Active field are added.
		/// </summary>
		private void BuildTaxAgencyTable()
		{
			RecurringTransactionTable table = GetTable("TaxAgency");
			table.SetUpdateSupported(false);
			table.SetDeleteSupported(false);
			AddIdFields(table, true);
			AddMetaDataFields(table);
			// DisplayName, TaxTrackedOnPurchases and TaxTrackedOnSales use the "*" form with empty
			// object and key.
			AddField(table, "DisplayName", "*", "", "", NativeType.String, true, false, false, false, 100);
			AddField(table, "TaxRegistrationNumber", NativeType.String, false, true, false, false, 100);
			AddField(table, "TaxTrackedOnPurchases", "*", "", "", NativeType.Boolean, false, true, false, false, 0);
			AddField(table, "TaxTrackedOnSales", "*", "", "", NativeType.Boolean, false, true, false, false, 0);
		}

		#endregion
		#region TaxCode

		/// <summary>
		/// TaxCode has insert, update and delete switched off, but its SyncToken and Active columns
		/// are still set to reload on update.
		/// </summary>
		private void BuildTaxCodeTable()
		{
			RecurringTransactionTable table = GetTable("TaxCode");
			table.SetHasActiveFlag(true);
			table.SetInsertSupported(false);
			table.SetUpdateSupported(false);
			table.SetDeleteSupported(false);
			// This must come before the next line, which fetches the SyncToken column by name and
			// casts it to FieldDescriptor to turn reload on update on.
			AddIdFields(table, true);
			((FieldDescriptor)table.GetColumn("SyncToken")).SetReloadOnUpdate(true);
			AddMetaDataFields(table);
			// AddActiveField returns the added descriptor, so reload on update is switched on for
			// Active in the same statement.
			AddActiveField(table).SetReloadOnUpdate(true);
			AddField(table, "Name", NativeType.String, true, 100);
			AddField(table, "Description", NativeType.String, false, 100);
			AddField(table, "Taxable", NativeType.Boolean, false, true, false, false, 0);
			AddField(table, "TaxGroup", NativeType.Boolean, false, true, false, false, 0);
		}

		#endregion
		#region TaxRate
		
		/// <summary>
		/// TaxRate has an active flag, but insert, update and delete are all switched off.
		/// </summary>
		private void BuildTaxRateTable()
		{
			RecurringTransactionTable table = GetTable("TaxRate");
			table.SetHasActiveFlag(true);
			table.SetInsertSupported(false);
			table.SetUpdateSupported(false);
			table.SetDeleteSupported(false);
			AddIdFields(table, true);
			AddMetaDataFields(table);
			AddActiveField(table);
			FieldDescriptor col = AddField(table, "Name", NativeType.String, true, 100);
			col = AddField(table, "Description", NativeType.String, false, 100);
			col = AddField(table, "RateValue", NativeType.Double, false, 0);
			// The agency and tax return line references each use the value/name pair. Both id
			// columns differ from other references in this group by having the third flag set.
			col = AddField(table, "AgencyRefId", "AgencyRef", "AgencyRef", "value", NativeType.Reference, false, false, true, false, 0);
			col = AddField(table, "AgencyRefName", "AgencyRef", "AgencyRef", "name", NativeType.Attr, false, true, false, false, 0);
			col = AddField(table, "TaxReturnLineRef_", "TaxReturnLineRef", "TaxReturnLineRef", "value", NativeType.Reference, false, false, true, false, 0);
			col = AddField(table, "TaxReturnLineRefName", "TaxReturnLineRef", "TaxReturnLineRef", "name", NativeType.Attr, false, true, false, false, 0);
			col = AddField(table, "SpecialTaxType", NativeType.String, false, 100);
			col = AddField(table, "DisplayType", NativeType.String, false, 100);
			// EffectiveTaxRate is added as an Array column with no ArrayObject or table set on it,
			// unlike BudgetDetail.
			col = AddField(table, "EffectiveTaxRate", NativeType.Array, false, false, false, false, 0);
		}

		#endregion
		#region Term

		/// <summary>
		/// Term keeps the default write operations and has an active flag. Its Type enum has two
		/// values, and it adds a set of numeric discount and due-date columns.
		/// </summary>
		private void BuildTermTable()
		{
			RecurringTransactionTable table = GetTable("Term");
			table.SetHasActiveFlag(true);
			AddIdFields(table, true);
			AddMetaDataFields(table);
			AddActiveField(table);
			AddField(table, "Name", NativeType.String, true, 100);
			// Type uses the "*" form with empty object and key, and the second flag set.
			FieldDescriptor col = AddField(table, "Type", "*", "", "", NativeType.Enum, false, true, false, false, 50);
			SetEnumValues(col, "STANDARD,DATE_DRIVEN");
			AddField(table, "DiscountPercent", NativeType.Double, false, false, false, false, 0);
			// DueDays is the only numeric column here with its first flag set, the flag that Name
			// also carries in this table.
			AddField(table, "DueDays", NativeType.Integer, true, false, false, false, 0);
			AddField(table, "DiscountDays", NativeType.Integer, false, false, false, false, 0);
			AddField(table, "DayOfMonthDue", NativeType.Integer, false, false, false, false, 0);
			AddField(table, "DueNextMonthDays", NativeType.Integer, false, false, false, false, 0);
			AddField(table, "DiscountDayOfMonth", NativeType.Integer, false, false, false, false, 0);
		}
		#endregion
	}
}
