/*
 * Declares column metadata for the tables of a QuickBooks data schema. Each Build method fetches a
 * table by name, turns off direct select, update and insert on it, marks most of them embedded,
 * and declares columns through a chain of AddField overloads. All of those overloads end in the
 * most general one, which works out nullability, insertability, decimal precision and default
 * sizes from the native type. Shared helpers add the Id and SyncToken keys, the MetaData
 * timestamps, the Active flag, custom fields taken from context preferences, and enum value lists.
 * AddReferenceLinks and AddChildLinks match column names by convention, so they can only link
 * columns that earlier steps have already declared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Devart.Connectivity;


namespace Devart.Data.QuickBooks
{
	internal sealed partial class QuickBooksSchemaBuilder : ConnectivityContext
	{
		/// <summary>
		/// Preference columns all go through the general AddField with isReadOnly true and with
		/// filtering and sorting off. As a result each one is neither updatable nor insertable,
		/// since none is required, and each is nullable unless it is an Array.
		/// </summary>
		private void BuildPreferences()
		{
			var preferences = GetTable("Preferences");
			preferences.SetSelectable(false);
			preferences.SetUpdatable(false);
			preferences.SetInsertable(false);
			AddIdFields(preferences);

			// FindColumn relies on AddIdFields having already created "Id". This call must stay
			// after it. The cast assumes the column is a FieldDescriptor.
			var idField = (FieldDescriptor)preferences.FindColumn("Id");
			idField.SetFilterable(false);
			idField.SetSortable(false);

			AddMetaDataFields(preferences);

			// A parent path such as "AccountingInfoPrefs" tells the reader which nested node holds
			// the child value. The column name itself is only the flattened form, joined with an
			// underscore.
			AddField(preferences, "AccountingInfoPrefs_UseAccountNumbers", "*", "AccountingInfoPrefs", "UseAccountNumbers", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "AccountingInfoPrefs_TrackDepartments", "*", "AccountingInfoPrefs", "TrackDepartments", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "AccountingInfoPrefs_ClassTrackingPerTxnLine", "*", "AccountingInfoPrefs", "ClassTrackingPerTxnLine", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "AccountingInfoPrefs_ClassTrackingPerTxn", "*", "AccountingInfoPrefs", "ClassTrackingPerTxn", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "AccountingInfoPrefs_FirstMonthOfFiscalYear", "*", "AccountingInfoPrefs", "FirstMonthOfFiscalYear", NativeType.String, false, true, false, false, 50);
			AddField(preferences, "AccountingInfoPrefs_TaxYearMonth", "*", "AccountingInfoPrefs", "TaxYearMonth", NativeType.String, false, true, false, false, 50);
			AddField(preferences, "AccountingInfoPrefs_TaxForm", "*", "AccountingInfoPrefs", "TaxForm", NativeType.String, false, true, false, false, 1000);
			AddField(preferences, "AccountingInfoPrefs_BookCloseDate", "*", "AccountingInfoPrefs", "BookCloseDate", NativeType.Date, false, true, false, false);
			AddField(preferences, "AccountingInfoPrefs_CustomerTerminology", "*", "AccountingInfoPrefs", "CustomerTerminology", NativeType.String, false, true, false, false, 1000);
			AddField(preferences, "AccountingInfoPrefs_DepartmentTerminology", "*", "AccountingInfoPrefs", "DepartmentTerminology", NativeType.String, false, true, false, false, 50);
			AddField(preferences, "ProductAndServicesPrefs_ForSales", "*", "ProductAndServicesPrefs", "ForSales", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "ProductAndServicesPrefs_ForPurchase", "*", "ProductAndServicesPrefs", "ForPurchase", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "ProductAndServicesPrefs_QuantityWithPriceAndRate", "*", "ProductAndServicesPrefs", "QuantityWithPriceAndRate", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "ProductAndServicesPrefs_QuantityOnHand", "*", "ProductAndServicesPrefs", "QuantityOnHand", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "ProductAndServicesPrefs_RevenueRecognition", "*", "ProductAndServicesPrefs", "RevenueRecognition", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "ProductAndServicesPrefs_RevenueRecognitionFrequency", "*", "ProductAndServicesPrefs", "RevenueRecognitionFrequency", NativeType.String, false, true, false, false, 50);
			// Array type sets the array flag, which makes the column non-nullable. With no size
			// given it gets Int32.MaxValue. The column is named in the plural while it reads the
			// singular node "CustomField".
			AddField(preferences, "SalesFormsPrefs_CustomFields", "*", "SalesFormsPrefs", "CustomField", NativeType.Array, false, true, false, false);
			AddField(preferences, "SalesFormsPrefs_UsingProgressInvoicing", "*", "SalesFormsPrefs", "UsingProgressInvoicing", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "SalesFormsPrefs_CustomTxnNumbers", "*", "SalesFormsPrefs", "CustomTxnNumbers", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "SalesFormsPrefs_EmailCopyToCompany", "*", "SalesFormsPrefs", "EmailCopyToCompany", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "SalesFormsPrefs_AllowDeposit", "*", "SalesFormsPrefs", "AllowDeposit", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "SalesFormsPrefs_AllowDiscount", "*", "SalesFormsPrefs", "AllowDiscount", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "SalesFormsPrefs_DefaultDiscountAccount", "*", "SalesFormsPrefs", "DefaultDiscountAccount", NativeType.String, false, true, false, false, 1000);
			AddField(preferences, "SalesFormsPrefs_AllowEstimates", "*", "SalesFormsPrefs", "AllowEstimates", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "SalesFormsPrefs_EstimateMessage", "*", "SalesFormsPrefs", "EstimateMessage", NativeType.String, false, true, false, false, 1000);
			AddField(preferences, "SalesFormsPrefs_ETransactionEnabledStatus", "*", "SalesFormsPrefs", "ETransactionEnabledStatus", NativeType.String, false, true, false, false, 255);
			AddField(preferences, "SalesFormsPrefs_ETransactionAttachPDF", "*", "SalesFormsPrefs", "ETransactionAttachPDF", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "SalesFormsPrefs_ETransactionPaymentEnabled", "*", "SalesFormsPrefs", "ETransactionPaymentEnabled", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "SalesFormsPrefs_IPNSupportEnabled", "*", "SalesFormsPrefs", "IPNSupportEnabled", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "SalesFormsPrefs_AllowServiceDate", "*", "SalesFormsPrefs", "AllowServiceDate", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "SalesFormsPrefs_AllowShipping", "*", "SalesFormsPrefs", "AllowShipping", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "SalesFormsPrefs_DefaultShippingAccount", "*", "SalesFormsPrefs", "DefaultShippingAccount", NativeType.String, false, true, false, false, 1000);
			// A dotted parent splits into two ParentNodes, "SalesFormsPrefs" and "DefaultTerms".
			// The Reference column reads the node's "value" and defaults to size 36. The Attr
			// column beside it reads "name" and defaults to size 500.
			AddField(preferences, "SalesFormsPrefs_DefaultTerms_Id", "*", "SalesFormsPrefs.DefaultTerms", "value", NativeType.Reference, false, true, false, false);
			AddField(preferences, "SalesFormsPrefs_DefaultTerms_Name", "*", "SalesFormsPrefs.DefaultTerms", "name", NativeType.Attr, false, true, false, false);
			AddField(preferences, "SalesFormsPrefs_AutoApplyCredit", "*", "SalesFormsPrefs", "AutoApplyCredit", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "SalesFormsPrefs_AutoApplyPayments", "*", "SalesFormsPrefs", "AutoApplyPayments", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "SalesFormsPrefs_UsingPriceLevels", "*", "SalesFormsPrefs", "UsingPriceLevels", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "SalesFormsPrefs_DefaultCustomerMessage", "*", "SalesFormsPrefs", "DefaultCustomerMessage", NativeType.String, false, true, false, false, 1000);
			AddField(preferences, "EmailMessagesPrefs_InvoiceMessage", "*", "EmailMessagesPrefs.InvoiceMessage", "Message", NativeType.String, false, true, false, false, 1000);
			AddField(preferences, "EmailMessagesPrefs_EstimateMessage", "*", "EmailMessagesPrefs.EstimateMessage", "Message", NativeType.String, false, true, false, false, 1000);
			AddField(preferences, "EmailMessagesPrefs_SalesReceiptMessage", "*", "EmailMessagesPrefs.SalesReceiptMessage", "Message", NativeType.String, false, true, false, false, 1000);
			AddField(preferences, "EmailMessagesPrefs_StatementMessage", "*", "EmailMessagesPrefs.StatementMessage", "Message", NativeType.String, false, true, false, false, 1000);
			AddField(preferences, "VendorAndPurchasesPrefs_CustomFields", "*", "VendorAndPurchasesPrefs", "POCustomField", NativeType.Array, false, true, false, false);
			AddField(preferences, "VendorAndPurchasesPrefs_DefaultMarkupAccount_Id", "*", "VendorAndPurchasesPrefs.DefaultMarkupAccount", "value", NativeType.Reference, false, true, false, false);
			AddField(preferences, "VendorAndPurchasesPrefs_DefaultMarkupAccount_Name", "*", "VendorAndPurchasesPrefs.DefaultMarkupAccount", "name", NativeType.Attr, false, true, false, false);
			AddField(preferences, "VendorAndPurchasesPrefs_TrackingByCustomer", "*", "VendorAndPurchasesPrefs", "TrackingByCustomer", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "VendorAndPurchasesPrefs_BillableExpenseTracking", "*", "VendorAndPurchasesPrefs", "BillableExpenseTracking", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "VendorAndPurchasesPrefs_DefaultTerms_Id", "*", "VendorAndPurchasesPrefs.DefaultTerms", "value", NativeType.Reference, false, true, false, false);
			AddField(preferences, "VendorAndPurchasesPrefs_DefaultTerms_Name", "*", "VendorAndPurchasesPrefs.DefaultTerms", "name", NativeType.Attr, false, true, false, false);
			AddField(preferences, "VendorAndPurchasesPrefs_DefaultMarkup", "*", "VendorAndPurchasesPrefs", "DefaultMarkup", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "VendorAndPurchasesPrefs_TPAREnabled", "*", "VendorAndPurchasesPrefs", "TPAREnabled", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "TimeTrackingPrefs_UseServices", "*", "TimeTrackingPrefs", "UseServices", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "TimeTrackingPrefs_BillCustomers", "*", "TimeTrackingPrefs", "BillCustomers", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "TimeTrackingPrefs_ShowBillRateToAll", "*", "TimeTrackingPrefs", "ShowBillRateToAll", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "TimeTrackingPrefs_WorkWeekStartDate", "*", "TimeTrackingPrefs", "WorkWeekStartDate", NativeType.String, false, true, false, false, 50);
			AddField(preferences, "TimeTrackingPrefs_MarkTimeEntriesBillable", "*", "TimeTrackingPrefs", "MarkTimeEntriesBillable", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "TaxPrefs_PartnerTaxEnabled", "*", "TaxPrefs", "PartnerTaxEnabled", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "TaxPrefs_UsingSalesTax", "*", "TaxPrefs", "UsingSalesTax", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "TaxPrefs_TaxGroupCode", "*", "TaxPrefs.TaxGroupCodeRef", "value", NativeType.Reference, false, true, false, false);
			AddField(preferences, "CurrencyPrefs_MultiCurrencyEnabled", "*", "CurrencyPrefs", "MultiCurrencyEnabled", NativeType.Boolean, false, true, false, false);
			AddField(preferences, "CurrencyPrefs_HomeCurrency", "*", "CurrencyPrefs.HomeCurrency", "value", NativeType.Reference, false, true, false, false);
			AddField(preferences, "ReportPrefs_ReportBasis", "*", "ReportPrefs", "ReportBasis", NativeType.String, false, true, false, false, 50);
			AddField(preferences, "ReportPrefs_CalcAgingReportFromTxnDate", "*", "ReportPrefs", "CalcAgingReportFromTxnDate", NativeType.Boolean, false, true, false, false);
		}

		/// <summary>
		/// LinkedTxn columns are not read-only, so they stay insertable and updatable. TxnId and
		/// TxnType are required and so non-nullable. With an empty parent, ParentNodes is never
		/// assigned.
		/// </summary>
		private void BuildLinkedTxn()
		{
			var linkedTxn = GetTable("LinkedTxn");
			linkedTxn.SetSelectable(false);
			linkedTxn.SetUpdatable(false);
			linkedTxn.SetInsertable(false);
			linkedTxn.SetEmbedded(true);

			AddField(linkedTxn, "TxnId", "*", "", "", NativeType.String, true, false, false, false, 36);
			var txnType = AddField(linkedTxn, "TxnType", "*", "", "", NativeType.Enum, true, false, false, false);
			// TxnType reaches this call with size 0, because AddField gives no default size to
			// Enum. SetEnumValues therefore sets the size to the longest name,
			// "PayrollLiabilityCheck", which is 21.
			SetEnumValues(txnType, "APCreditCard,ARRefundCreditCard,Bill,BillPaymentCheck,BuildAssembly,CarryOver,CashPurchase,Charge,Check,CreditMemo,Deposit,EFPLiabilityCheck,EFTBillPayment,EFTRefund,Estimate,InventoryAdjustment,InventoryTransfer,Invoice,ItemReceipt,JournalEntry,LiabilityAdjustment,Paycheck,PayrollLiabilityCheck,Purchase,PurchaseOrder,PriorPayment,ReceivePayment,RefundCheck,RefundReceipt,SalesOrder,SalesReceipt,SalesTaxPaymentCheck,Transfer,TimeActivity,VendorCredit,YTDAdjustment");
			AddField(linkedTxn, "TxnLineId", "*", "", "", NativeType.String, false, false, false, false, 36);
		}

		/// <summary>
		/// Like LinkedTxn, the table is embedded and closed to direct access. Here TxnId is
		/// read-only and not required, so it is neither insertable nor updatable.
		/// </summary>
		private void BuildTaxLine()
		{
			var taxLine = GetTable("TaxLine");
			taxLine.SetSelectable(false);
			taxLine.SetUpdatable(false);
			taxLine.SetInsertable(false);
			taxLine.SetEmbedded(true);

			AddField(taxLine, "TxnId", "*", "", "", NativeType.String, false, true, false, false, 36);

			// This short overload keeps the column name as the ApiName and sets no parent. Double
			// maps to DbType.Decimal, so the column gets precision 22 and scale 4.
			AddField(taxLine, "Amount", NativeType.Double, false, false, false, false);
			// DetailType is an Enum with an explicit size of 50, and no enum values are set for it
			// here.
			AddField(taxLine, "DetailType", NativeType.Enum, true, false, false, false, 50);
			AddField(taxLine, "TaxLineDetail_PercentBased", "*", "TaxLineDetail", "PercentBased", NativeType.Boolean, false, false, false, false);
			AddField(taxLine, "TaxLineDetail_NetAmountTaxable", "*", "TaxLineDetail", "NetAmountTaxable", NativeType.Double, false, false, false, false);
			AddField(taxLine, "TaxLineDetail_TaxInclusiveAmount", "*", "TaxLineDetail", "TaxInclusiveAmount", NativeType.Double, false, false, false, false);
			AddField(taxLine, "TaxLineDetail_OverrideDeltaAmount", "*", "TaxLineDetail", "OverrideDeltaAmount", NativeType.Double, false, false, false, false);
			AddField(taxLine, "TaxLineDetail_TaxPercent", "*", "TaxLineDetail", "TaxPercent", NativeType.Double, false, false, false, false);
			// The tax rate Id is required and writable, while its name is read-only. A row can
			// therefore set the reference but not the display name.
			AddField(taxLine, "TaxLineDetail_TaxRateRefId", "*", "TaxLineDetail.TaxRateRef", "value", NativeType.Reference, true, false, false, false);
			AddField(taxLine, "TaxLineDetail_TaxRateRefName", "*", "TaxLineDetail.TaxRateRef", "name", NativeType.Attr, false, true, false, false);
		}

		/// <summary>
		/// Every column is read-only. The reference Ids are also required, and in AddField that
		/// makes them insertable (read-only true with required true gives insertable true) but
		/// still not updatable.
		/// </summary>
		private void BuildBudgetDetail()
		{
			var budgetDetail = GetTable("BudgetDetail");
			budgetDetail.SetSelectable(false);
			budgetDetail.SetUpdatable(false);
			budgetDetail.SetInsertable(false);
			budgetDetail.SetEmbedded(true);

			AddField(budgetDetail, "BudgetDate", NativeType.Date, false, true, false, false);
			AddField(budgetDetail, "Amount", NativeType.Double, false, true, false, false);
			AddField(budgetDetail, "AccountRefId", "*", "AccountRef", "value", NativeType.Reference, true, true, false, false);
			AddField(budgetDetail, "AccountRefName", "*", "AccountRef", "name", NativeType.Attr, false, true, false, false);
			AddField(budgetDetail, "CustomerRefId", "*", "CustomerRef", "value", NativeType.Reference, true, true, false, false);
			AddField(budgetDetail, "CustomerRefName", "*", "CustomerRef", "name", NativeType.Attr, false, true, false, false);
			AddField(budgetDetail, "ClassRefId", "*", "ClassRef", "value", NativeType.Reference, true, true, false, false);
			AddField(budgetDetail, "ClassRefName", "*", "ClassRef", "name", NativeType.Attr, false, true, false, false);
			AddField(budgetDetail, "DepartmentRefId", "*", "DepartmentRef", "value", NativeType.Reference, true, true, false, false);
			AddField(budgetDetail, "DepartmentRefName", "*", "DepartmentRef", "name", NativeType.Attr, false, true, false, false);
		}

		/// <summary>
		/// Unlike the other reference pairs, EntityRefName reads the "type" attribute of EntityRef
		/// rather than "name". Both EntityRef columns are required.
		/// </summary>
		private void BuildAttachableRef()
		{
			var attachableRef = GetTable("AttachableRef");
			attachableRef.SetSelectable(false);
			attachableRef.SetUpdatable(false);
			attachableRef.SetInsertable(false);
			attachableRef.SetEmbedded(true);

			AddField(attachableRef, "EntityRefId", "*", "EntityRef", "value", NativeType.Reference, true, false, false, false);
			AddField(attachableRef, "EntityRefName", "*", "EntityRef", "type", NativeType.Attr, true, false, false, false);
			AddField(attachableRef, "LineInfo", NativeType.String, false, false, false, false);
			AddField(attachableRef, "IncludeOnSend", NativeType.Boolean, false, false, false, false);
			AddField(attachableRef, "Inactive", NativeType.Boolean, false, false, false, false);
			AddField(attachableRef, "NoRefOnly", NativeType.Boolean, false, false, false, false);
		}

		/// <summary>
		/// Sets properties directly instead of going through AddField, so nullability, filtering
		/// and sorting on Id are left as GetOrCreateColumn supplies them. Id becomes both key and
		/// pseudo-key, is never written by inserts or updates, has size 36 and defaults to "0".
		/// Pass addSyncToken false for tables that have no SyncToken column.
		/// </summary>
		private void AddIdFields(RecurringTransactionTable table, bool addSyncToken = true)
		{
			FieldDescriptor field;

			field = (FieldDescriptor)table.GetOrCreateColumn("Id");
			field.ApiName = "Id";
			field.SetNativeType((int)NativeType.String);
			field.SetDbType(ToDbType(NativeType.String));
			field.SetPseudoKey(true);
			field.SetKey(true);
			field.SetInsertable(false);
			field.SetUpdatable(false);
			field.SetSize(36);
			field.SetDefaultValue("0");

			if (addSyncToken)
			{
				// SyncToken is optional and excluded from filtering, sorting and writes. It has
				// size 20 and also defaults to "0".
				field = (FieldDescriptor)table.GetOrCreateColumn("SyncToken");
				field.ApiName = "SyncToken";
				field.SetNativeType((int)NativeType.String);
				field.SetDbType(ToDbType(NativeType.String));
				field.SetRequired(false);
				field.SetSortable(false);
				field.SetFilterable(false);
				field.SetInsertable(false);
				field.SetUpdatable(false);
				field.SetSize(20);
				field.SetDefaultValue("0");
			}
		}

		/// <summary>
		/// Both timestamps sit under the "MetaData" node and can be neither inserted nor updated.
		/// CreateTime carries the dotted path as its ApiName, while LastUpdatedTime uses "*" like
		/// the other nested columns in this file.
		/// </summary>
		private void AddMetaDataFields(RecurringTransactionTable table)
		{
			var field = (FieldDescriptor)table.GetOrCreateColumn("MetaData_CreateTime");
			field.ApiName = "MetaData.CreateTime";
			field.ParentFieldName = "MetaData";
			field.ChildFieldName = "CreateTime";
			field.ParentNodes = new[] { "MetaData" };
			field.SetNativeType((int)NativeType.Datetime);
			field.SetDbType(ToDbType(NativeType.Datetime));
			field.SetInsertable(false);
			field.SetUpdatable(false);

			field = (FieldDescriptor)table.GetOrCreateColumn("MetaData_LastUpdatedTime");
			field.ApiName = "*";
			field.ParentFieldName = "MetaData";
			field.ChildFieldName = "LastUpdatedTime";
			field.ParentNodes = new[] { "MetaData" };
			field.SetNativeType((int)NativeType.Datetime);
			field.SetDbType(ToDbType(NativeType.Datetime));
			field.SetInsertable(false);
			field.SetUpdatable(false);
		}

		/// <summary>
		/// Active is non-nullable and can be changed by updates but not set on insert. It can be
		/// filtered on but not sorted. The descriptor is returned so a caller can adjust it
		/// further.
		/// </summary>
		private FieldDescriptor AddActiveField(RecurringTransactionTable table)
		{
			var field = (FieldDescriptor)table.GetOrCreateColumn("Active");
			field.ApiName = "Active";
			field.SetNativeType((int)NativeType.Boolean);
			field.SetDbType(ToDbType(NativeType.Boolean));
			field.SetInsertable(false);
			field.SetUpdatable(true);
			field.SetRequired(false);
			field.SetNullable(false);
			field.SetFilterable(true);
			field.SetSortable(false);

			return field;
		}

		/// <summary>
		/// Defaults isReadOnly to false, which means the column can be inserted and updated.
		/// </summary>
		private FieldDescriptor AddField(RecurringTransactionTable table, string fieldName, NativeType nativeType, bool isRequired, int size = 0)
		{
			return AddField(table, fieldName, nativeType, isRequired, false, size);
		}

		/// <summary>
		/// Defaults both filtering and sorting to on.
		/// </summary>
		private FieldDescriptor AddField(RecurringTransactionTable table, string fieldName, NativeType nativeType, bool isRequired, bool isReadOnly, int size = 0)
		{
			return AddField(table, fieldName, nativeType, isRequired, isReadOnly, true, true, size);
		}

		/// <summary>
		/// Uses the column name as the ApiName and sets empty parent and child names, so the column
		/// maps to a top-level value.
		/// </summary>
		private FieldDescriptor AddField(RecurringTransactionTable table, string fieldName, NativeType nativeType, bool isRequired, bool isReadOnly, bool isFilterable, bool isSortable, int size = 0)
		{
			return AddField(table, fieldName, fieldName, "", "", nativeType, isRequired, isReadOnly, isFilterable, isSortable, size);
		}

		/// <summary>
		/// Nested-path form of the chain, defaulting isReadOnly to false.
		/// </summary>
		private FieldDescriptor AddField(RecurringTransactionTable table, string fieldName, string apiName, string parentFieldName, string childFieldName, NativeType nativeType, bool isRequired, int size = 0)
		{
			return AddField(table, fieldName, apiName, parentFieldName, childFieldName, nativeType, isRequired, false, size);
		}

		/// <summary>
		/// Nested-path form that defaults filtering and sorting to on.
		/// </summary>
		private FieldDescriptor AddField(RecurringTransactionTable table, string fieldName, string apiName, string parentFieldName, string childFieldName, NativeType nativeType, bool isRequired, bool isReadOnly, int size = 0)
		{
			return AddField(table, fieldName, apiName, parentFieldName, childFieldName, nativeType, isRequired, isReadOnly, true, true, size);
		}

		/// <summary>
		/// The single place where column flags are derived from the arguments. It reuses an
		/// existing column of the same name if GetOrCreateColumn returns one, so a second call
		/// overwrites the earlier settings.
		/// </summary>
		private FieldDescriptor AddField(RecurringTransactionTable table, string fieldName, string apiName, string parentFieldName, string childFieldName, NativeType nativeType, bool isRequired, bool isReadOnly, bool isFilterable, bool isSortable, int size = 0)
		{
			var field = (FieldDescriptor)table.GetOrCreateColumn(fieldName);
			field.ApiName = apiName;
			field.SetArray(nativeType == NativeType.Array);
			field.ParentFieldName = parentFieldName;
			field.ChildFieldName = childFieldName;
			// ParentNodes is assigned only when a parent path is given. On an empty parent,
			// whatever value the column already had is left in place.
			if (!string.IsNullOrEmpty(parentFieldName))
				field.ParentNodes = parentFieldName.Split('.');
			field.SetNativeType((int)nativeType);
			field.SetDbType(ToDbType(nativeType));
			field.SetRequired(isRequired);
			// This reads back the required and array flags set just above, so it must stay after
			// both. Only columns that are neither required nor arrays are nullable.
			field.SetNullable(!field.IsRequired() && !field.IsArray());
			// A required column stays insertable even when read-only. With isReadOnly true and
			// isRequired true, the column is insertable but not updatable. The non-short-circuit
			// operator gives the same result as "||" here.
			field.SetInsertable(!isReadOnly | isRequired);
			field.SetUpdatable(!isReadOnly);
			field.SetFilterable(isFilterable);
			field.SetSortable(isSortable);
			field.SetSize(size);
			// Only the Double native type maps to Decimal, so it is the only type that receives
			// scale 4 and precision 22.
			if (field.GetDbType() == DbType.Decimal)
			{
				field.SetScale(4);
				field.SetPrecision(22);
			}
			// Defaults apply only when no size was passed. An explicit size such as 1000 is kept.
			// String, Enum, Boolean and date types stay at 0 here.
			if (field.GetSize() == 0)
			{
				if (field.GetNativeType() == (int)NativeType.Reference)
					field.SetSize(36);
				else if (field.GetNativeType() == (int)NativeType.Attr)
					field.SetSize(500);
				else if (field.GetNativeType() == (int)NativeType.Array)
					field.SetSize(Int32.MaxValue);
			}

			return field;
		}

		/// <summary>
		/// Adds a foreign key for each reference column of the entity. A column qualifies if it is
		/// a Reference ending in "RefId" with no underscore in its name, or if it is the parent-id
		/// column of a line-item entity. Because "&amp;&amp;" binds tighter than "||", a column
		/// that matches the parent-id name qualifies whatever its type.
		/// </summary>
		private void AddReferenceLinks(QuickBooksSchemaBuilder metaData, EntityBase entity)
		{
			ColumnMetadata field;

			string fieldName = "";
			// For an entity named "InvoiceLineItem", the text before "LineItem" plus "Id" gives
			// "InvoiceId". For other entities the name stays empty.
			if (entity.GetName().EndsWith("LineItem"))
				fieldName = entity.GetName().Substring(0, entity.GetName().IndexOf("LineItem")) + "Id";
			else
				fieldName = "";

			foreach (ColumnMetadata keyField in entity.GetColumns())
			{
				string keyFieldName = keyField.GetName();
				if (keyField.GetNativeType() == (int)NativeType.Reference && keyFieldName.EndsWith("RefId") && !keyFieldName.Contains("_") || keyFieldName == fieldName)
				{
					// Currency references never get a foreign key.
					if (keyFieldName == "CurrencyRefId")
						continue;
					field = keyField;

					// With no line-item name, the code strips "RefId" (five characters), so
					// "CustomerRefId" becomes "Customer". For a line item's parent column it
					// strips "Id" (two characters), so "InvoiceId" becomes "Invoice".
					string baseName = fieldName == "" ? keyFieldName.Substring(0, keyFieldName.Length - 5) : keyFieldName.Substring(0, keyFieldName.Length - 2);
					string tableName = baseName;
					switch (tableName)
					{
						// A "Parent" reference points back to the entity's own table.
						case "Parent":
							tableName = entity.GetName();
							break;
						case "SalesTerm":
							tableName = "Term";
							break;
						case "IncomeAccount":
						case "ExpenseAccount":
						case "APAccount":
						case "DepositToAccount":
						case "ARAccount":
						case "AssetAccount":
						case "CashBackAccount":
						case "FromAccount":
						case "ToAccount":
							tableName = "Account";
							break;
						case "Agency":
							tableName = "TaxAgency";
							break;
						case "DefaultTaxcode":
						case "SalesTaxCode":
						case "PurchaseTaxCode":
							tableName = "TaxCode";
							break;
						// Inside the foreach, "continue" skips to the next column, so these bases
						// get no foreign key.
						case "TaxReturnLine":
						case "ShipMethod":
						case "Entity":
						case "RemitTo":
							continue;
					}
					// The target schema is looked up by the mapped table name, but the foreign key
					// itself is named after the unmapped base name.
					EntitySchema lnTable = metaData.GetSchema(tableName);

					KeyPair lnKeyPair = entity.AddForeignKey(baseName);
					lnKeyPair.SetKeyField(field);
					lnKeyPair.SetReferencedTable(lnTable.GetName());
					lnKeyPair.SetReferencedField("Id");
				}
			}
		}

		/// <summary>
		/// Adds a child relation from this table's Id to every column in any schema that refers to
		/// it. Same-named schemas contribute their "ParentRefId" columns. Line-item schemas
		/// contribute the column named after the table plus "Id". Other schemas contribute columns
		/// named after the table plus "RefId".
		/// </summary>
		private void AddChildLinks(ConnectivityContext metaData, EntityBase table)
		{
			// Every branch in the loop below assigns keyFields, so matches never carry over from
			// one schema to the next.
			ColumnMetadata[] keyFields = null;
			string desc = "";
			string descId = "";
			descId = table.GetName() + "RefId";
			desc = "";
			foreach (EntitySchema srctable in metaData.GetSchemas())
			{
				if (srctable.GetName() == table.GetName())
					keyFields = srctable.GetColumns().Where(c => c.GetName() == "ParentRefId").ToArray();
				else
				{
					// For a line-item schema the code looks only for the exact parent-id column,
					// such as "AccountId" when the table is Account.
					if (srctable.GetName().EndsWith("LineItem"))
						desc = table.GetName() + "Id";
					else
						desc = "";
					if (desc != "")
						keyFields = srctable.GetColumns().Where(c => c.GetName() == desc).ToArray();
					else if (table.GetName() == "Account" || table.GetName() == "Term")
						keyFields = srctable.GetColumns().Where(c => c.GetName().EndsWith(descId)).ToArray();
					else
						keyFields = srctable.GetColumns().Where(c => c.GetName() == descId).ToArray();
				}
				// Each matching column adds its own relation, so a schema that refers to Account
				// through several columns gets one relation per column.
				if (keyFields != null && keyFields.Length > 0)
					foreach (ColumnMetadata keyField in keyFields)
					{
						KeyPair keypair = table.AddChildRelation(srctable.GetName());
						keypair.SetKeyField(table.FindColumn("Id"));
						keypair.SetReferencedTable(srctable.GetName());
						keypair.SetReferencedField(keyField.GetName());
					}
			}
		}

		/// <summary>
		/// Only tables whose base name is a sales form (Invoice, SalesReceipt, RefundReceipt,
		/// CreditMemo, Estimate) or PurchaseOrder get custom columns. Any other table is left
		/// unchanged.
		/// </summary>
		private void AddCustomFields(RecurringTransactionTable table)
		{
			if ((table.GetBaseName() == "Invoice") || (table.GetBaseName() == "SalesReceipt") || (table.GetBaseName() == "RefundReceipt") || (table.GetBaseName() == "CreditMemo") || (table.GetBaseName() == "Estimate"))
			{
				FieldDescriptor customField;
				foreach (CustomFieldPreferences.CustomFieldItem item in context.GetCustomFieldPreferences().GetSalesFields())
				{
					// The column name joins the item's Name and Value, for example "SalesCustom" +
					// Name + "_" + Value. The ApiName and CustomFieldId then carry the Value and
					// the Name separately, and the size is fixed at 31 instead of AddField's 0.
					customField = AddField(table, "SalesCustom" + item.Name + "_" + item.Value, NativeType.String, false, false);
					customField.ApiName = item.Value;
					customField.IsCustomField = true;
					customField.CustomFieldId = item.Name;
					customField.SetSize(31);
					customField.SetFilterable(false);
					customField.SetReadOnly(false);
					customField.SetSortable(false);
				}
			}
			else if (table.GetBaseName() == "PurchaseOrder")
			{
				// Same steps as for sales forms, but using the purchase custom fields and a
				// "PurchaseCustom" prefix.
				foreach (CustomFieldPreferences.CustomFieldItem item in context.GetCustomFieldPreferences().GetPurchaseFields())
				{
					var customField1 = AddField(table, "PurchaseCustom" + item.Name + "_" + item.Value, NativeType.String, false, false);
					customField1.ApiName = item.Value;
					customField1.IsCustomField = true;
					customField1.CustomFieldId = item.Name;
					customField1.SetSize(31);
					customField1.SetFilterable(false);
					customField1.SetReadOnly(false);
					customField1.SetSortable(false);
				}
			}
		}

		/// <summary>
		/// Builds a comma-led list of detail-type names. For example, SalesItemLine and
		/// DiscountLine give ",SalesItemLineDetail,DiscountLineDetail". The leading empty entry is
		/// dropped when SetEnumValues splits the list.
		/// </summary>
		private void SetAllowedLineTypes(IEnumValueSource field, params LineType[] lineTypes)
		{
			string values = string.Empty;
			foreach (LineType lineType in lineTypes)
			{
				values += ",";

				switch (lineType)
				{
					case LineType.ItemBasedExpenseLine:
						values += "ItemBasedExpenseLineDetail";
						break;
					case LineType.AccountBasedExpenseLine:
						values += "AccountBasedExpenseLineDetail";
						break;
					case LineType.SalesItemLine:
						values += "SalesItemLineDetail";
						break;
					case LineType.GroupLine:
						values += "GroupLineDetail";
						break;
					// This is the only mapping without a "Detail" suffix.
					case LineType.DescriptionOnlyLine:
						values += "DescriptionOnly";
						break;
					case LineType.DiscountLine:
						values += "DiscountLineDetail";
						break;
					case LineType.SubTotalLine:
						values += "SubTotalLineDetail";
						break;
					case LineType.DepositLine:
						values += "DepositLineDetail";
						break;
					case LineType.JournalEntryLine:
						values += "JournalEntryLineDetail";
						break;
				}
			}

			// A line type not named in the switch adds only a comma, which the split discards.
			// With no line types at all, the field is left untouched.
			SetEnumValues(field, values);
		}

		/// <summary>
		/// Each entry is used as both its value and its display text, in the order given. If
		/// nothing is left after removing empty entries, the field is not marked as an enum.
		/// </summary>
		private void SetEnumValues(IEnumValueSource field, string values)
		{
			var arr = values.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			if (arr.Length > 0)
			{
				MetaDataEnumValue[] enumValues = new MetaDataEnumValue[arr.Length];
				for (int i = 0; i < arr.Length; i++)
				{
					enumValues[i] = new MetaDataEnumValue();
					enumValues[i].SetValue(arr[i]);
					enumValues[i].SetDisplayValue(arr[i]);
				}
				field.SetIsEnum(true);
				field.SetEnumValues(enumValues);
				// A size already set, such as 50 on DetailType, is kept. Otherwise the size
				// becomes the longest entry: "SalesItemLineDetail,DiscountLineDetail" gives 19.
				if (field.GetSize() <= 0)
					field.SetSize(arr.Max(p => p.Length));
			}
		}

		/// <summary>
		/// Reference, Attr, Array and Enum are all stored as strings. Double becomes Decimal, which
		/// triggers the fixed precision in AddField. Any other native type throws
		/// NotSupportedException, so a new type must be added here before it can be used in
		/// AddField.
		/// </summary>
		private static DbType ToDbType(NativeType nativeType)
		{
			switch (nativeType)
			{
				case NativeType.String:
					return DbType.String;
				case NativeType.Boolean:
					return DbType.Boolean;
				case NativeType.Date:
					return DbType.Date;
				case NativeType.Datetime:
					return DbType.DateTime;
				case NativeType.Integer:
					return DbType.Int32;
				case NativeType.Double:
					return DbType.Decimal;
				case NativeType.Reference:
				case NativeType.Attr:
				case NativeType.Array:
					return DbType.String;
				case NativeType.Enum:
					return DbType.String;
				default:
					throw new NotSupportedException(String.Format("Unexpected Native QuickBooks type '{0}'.", nativeType));
			}
		}
	}
}
