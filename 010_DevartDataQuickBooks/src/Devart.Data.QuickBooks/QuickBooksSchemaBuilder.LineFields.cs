/*
 * Adds the columns that describe transaction lines to a schema table, one group per requested line
 * type. Unless LineLinkedTxn is the only type asked for, it first adds a DetailType discriminator
 * column listing all the types, then walks lineTypes in order and appends each type's columns.
 * Each column maps a flat name to a dotted path and a property in the nested line record, and a
 * reference becomes an Id column read from value plus a Name column read from name. An unsupported
 * type throws ArgumentException after the columns of earlier types are already added.
 */
using System;
using Devart.Connectivity;

namespace Devart.Data.QuickBooks
{
	internal sealed partial class QuickBooksSchemaBuilder : ConnectivityContext
	{
		/// <summary>
		/// lineTypes is a params array, so callers list types as separate arguments; an explicit
		/// null array throws NullReferenceException at the Length check, and an empty array still
		/// gets the DetailType column but no line columns.
		/// </summary>
		private void AddLineFields(RecurringTransactionTable table, params LineType[] lineTypes)
		{
			// Holds the AddField result only where a column needs a follow-up call (discriminator,
			// value list or array element type); other calls discard it.
			FieldDescriptor field;
			// Worked cases: {LineLinkedTxn} skips DetailType, so the table gets just the LinkedTxn
			// array; {SalesItemLine, LineLinkedTxn} has Length 2 and does get it; an empty array
			// passes because Length != 1 short-circuits before lineTypes[0] is read.
			if (lineTypes.Length != 1 || lineTypes[0] != LineType.LineLinkedTxn)
			{
				// DetailType uses the overload without path or property, typed NativeType.Enum
				// with 50 as its last argument, and it is the only column in this method with the
				// first flag set.
				field = this.AddField(table, "DetailType", NativeType.Enum, true, false, false, false, 50);
				// Flagged as the discriminator before its allowed types are set; no other column
				// here gets this flag.
				field.SetDiscriminator(true);
				// Receives the whole lineTypes array, including LineLinkedTxn when it is mixed
				// with other types.
				this.SetAllowedLineTypes(field, lineTypes);
			}
			// AddField is called in the order the types are listed, and within each case the
			// columns follow a fixed order.
			foreach (LineType lineType in lineTypes)
			{
				// Each case adds the columns for one line type; the column name prefix usually
				// mirrors the detail object in the path, as in SalesItemLineDetail_Qty read from
				// property Qty of SalesItemLineDetail.
				switch (lineType)
				{
				case LineType.ItemBasedExpenseLine:
					// References come in pairs from the same path: the Id column reads value as
					// NativeType.Reference and the Name column reads name as NativeType.Attr with
					// the second flag set, as every Name column here does. The third argument is
					// "*" for all columns except the LinkedTxn array.
					this.AddField(table, "ItemBasedExpenseLineDetail_ItemRefId", "*", "ItemBasedExpenseLineDetail.ItemRef", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "ItemBasedExpenseLineDetail_ItemRefName", "*", "ItemBasedExpenseLineDetail.ItemRef", "name", NativeType.Attr, false, true, false, false, 0);
					this.AddField(table, "ItemBasedExpenseLineDetail_ClassRefId", "*", "ItemBasedExpenseLineDetail.ClassRef", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "ItemBasedExpenseLineDetail_ClassRefName", "*", "ItemBasedExpenseLineDetail.ClassRef", "name", NativeType.Attr, false, true, false, false, 0);
					// Plain values such as UnitPrice and Qty are read straight from the detail
					// object as Double.
					this.AddField(table, "ItemBasedExpenseLineDetail_UnitPrice", "*", "ItemBasedExpenseLineDetail", "UnitPrice", NativeType.Double, false, false, false, false, 0);
					// This top-level PriceLevelRef leaves the second flag clear, while the one
					// nested in MarkupInfo sets it.
					this.AddField(table, "ItemBasedExpenseLineDetail_PriceLevelRefId", "*", "ItemBasedExpenseLineDetail.PriceLevelRef", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "ItemBasedExpenseLineDetail_PriceLevelRefName", "*", "ItemBasedExpenseLineDetail.PriceLevelRef", "name", NativeType.Attr, false, true, false, false, 0);
					// MarkupInfo is a nested object, so its paths gain a segment, and its
					// PriceLevelRef goes one level deeper:
					// ItemBasedExpenseLineDetail.MarkupInfo.PriceLevelRef, property value.
					this.AddField(table, "ItemBasedExpenseLineDetail_MarkupInfo_PercentBased", "*", "ItemBasedExpenseLineDetail.MarkupInfo", "PercentBased", NativeType.Boolean, false, false, false, false, 0);
					this.AddField(table, "ItemBasedExpenseLineDetail_MarkupInfo_Value", "*", "ItemBasedExpenseLineDetail.MarkupInfo", "Value", NativeType.Double, false, false, false, false, 0);
					this.AddField(table, "ItemBasedExpenseLineDetail_MarkupInfo_Percent", "*", "ItemBasedExpenseLineDetail.MarkupInfo", "Percent", NativeType.Double, false, false, false, false, 0);
					this.AddField(table, "ItemBasedExpenseLineDetail_MarkupInfo_PriceLevelRefId", "*", "ItemBasedExpenseLineDetail.MarkupInfo.PriceLevelRef", "value", NativeType.Reference, false, true, false, false, 0);
					this.AddField(table, "ItemBasedExpenseLineDetail_MarkupInfo_PriceLevelRefName", "*", "ItemBasedExpenseLineDetail.MarkupInfo.PriceLevelRef", "name", NativeType.Attr, false, true, false, false, 0);
					this.AddField(table, "ItemBasedExpenseLineDetail_Qty", "*", "ItemBasedExpenseLineDetail", "Qty", NativeType.Double, false, false, false, false, 0);
					this.AddField(table, "ItemBasedExpenseLineDetail_TaxCodeRefId", "*", "ItemBasedExpenseLineDetail.TaxCodeRef", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "ItemBasedExpenseLineDetail_TaxCodeRefName", "*", "ItemBasedExpenseLineDetail.TaxCodeRef", "name", NativeType.Attr, false, true, false, false, 0);
					this.AddField(table, "ItemBasedExpenseLineDetail_CustomerRefId", "*", "ItemBasedExpenseLineDetail.CustomerRef", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "ItemBasedExpenseLineDetail_CustomerRefName", "*", "ItemBasedExpenseLineDetail.CustomerRef", "name", NativeType.Attr, false, true, false, false, 0);
					// BillableStatus is typed String rather than Enum and receives its allowed
					// values as one comma-separated string; the same three values recur for
					// account-based and journal-entry lines.
					field = this.AddField(table, "ItemBasedExpenseLineDetail_BillableStatus", "*", "ItemBasedExpenseLineDetail", "BillableStatus", NativeType.String, false, false, false, false, 50);
					this.SetEnumValues(field, "Billable,NotBillable,HasBeenBilled");
					// TaxInclusiveAmt closes this group, giving 19 columns for an item-based
					// expense line.
					this.AddField(table, "ItemBasedExpenseLineDetail_TaxInclusiveAmt", "*", "ItemBasedExpenseLineDetail", "TaxInclusiveAmt", NativeType.Double, false, false, false, false, 0);
					break;
				// Shares the customer, class, billable status, markup and tax columns with the
				// item-based case but has no item, unit price, price level or quantity columns;
				// instead it adds AccountRef and TaxAmount.
				case LineType.AccountBasedExpenseLine:
					this.AddField(table, "AccountBasedExpenseLineDetail_CustomerRefId", "*", "AccountBasedExpenseLineDetail.CustomerRef", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "AccountBasedExpenseLineDetail_CustomerRefName", "*", "AccountBasedExpenseLineDetail.CustomerRef", "name", NativeType.Attr, false, true, false, false, 0);
					this.AddField(table, "AccountBasedExpenseLineDetail_ClassRefId", "*", "AccountBasedExpenseLineDetail.ClassRef", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "AccountBasedExpenseLineDetail_ClassRefName", "*", "AccountBasedExpenseLineDetail.ClassRef", "name", NativeType.Attr, false, true, false, false, 0);
					this.AddField(table, "AccountBasedExpenseLineDetail_AccountRefId", "*", "AccountBasedExpenseLineDetail.AccountRef", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "AccountBasedExpenseLineDetail_AccountRefName", "*", "AccountBasedExpenseLineDetail.AccountRef", "name", NativeType.Attr, false, true, false, false, 0);
					// SetEnumValues applies to the field just returned, so this pair of calls must
					// stay together and in this order.
					field = this.AddField(table, "AccountBasedExpenseLineDetail_BillableStatus", "*", "AccountBasedExpenseLineDetail", "BillableStatus", NativeType.String, false, false, false, false, 50);
					this.SetEnumValues(field, "Billable,NotBillable,HasBeenBilled");
					this.AddField(table, "AccountBasedExpenseLineDetail_MarkupInfo_PercentBased", "*", "AccountBasedExpenseLineDetail.MarkupInfo", "PercentBased", NativeType.Boolean, false, false, false, false, 0);
					this.AddField(table, "AccountBasedExpenseLineDetail_MarkupInfo_Value", "*", "AccountBasedExpenseLineDetail.MarkupInfo", "Value", NativeType.Double, false, false, false, false, 0);
					this.AddField(table, "AccountBasedExpenseLineDetail_MarkupInfo_Percent", "*", "AccountBasedExpenseLineDetail.MarkupInfo", "Percent", NativeType.Double, false, false, false, false, 0);
					this.AddField(table, "AccountBasedExpenseLineDetail_MarkupInfo_PriceLevelRefId", "*", "AccountBasedExpenseLineDetail.MarkupInfo.PriceLevelRef", "value", NativeType.Reference, false, true, false, false, 0);
					this.AddField(table, "AccountBasedExpenseLineDetail_MarkupInfo_PriceLevelRefName", "*", "AccountBasedExpenseLineDetail.MarkupInfo.PriceLevelRef", "name", NativeType.Attr, false, true, false, false, 0);
					this.AddField(table, "AccountBasedExpenseLineDetail_TaxAmount", "*", "AccountBasedExpenseLineDetail", "TaxAmount", NativeType.Double, false, false, false, false, 0);
					this.AddField(table, "AccountBasedExpenseLineDetail_TaxCodeRefId", "*", "AccountBasedExpenseLineDetail.TaxCodeRef", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "AccountBasedExpenseLineDetail_TaxCodeRefName", "*", "AccountBasedExpenseLineDetail.TaxCodeRef", "name", NativeType.Attr, false, true, false, false, 0);
					this.AddField(table, "AccountBasedExpenseLineDetail_TaxInclusiveAmt", "*", "AccountBasedExpenseLineDetail", "TaxInclusiveAmt", NativeType.Double, false, false, false, false, 0);
					break;
				// Like the item-based case it has item, class, price level, markup and quantity
				// columns, but has no customer or billable status and adds ItemAccountRef,
				// ServiceDate, DiscountAmt and DiscountRate, 21 columns in all.
				case LineType.SalesItemLine:
					this.AddField(table, "SalesItemLineDetail_ItemRefId", "*", "SalesItemLineDetail.ItemRef", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "SalesItemLineDetail_ItemRefName", "*", "SalesItemLineDetail.ItemRef", "name", NativeType.Attr, false, true, false, false, 0);
					this.AddField(table, "SalesItemLineDetail_ClassRefId", "*", "SalesItemLineDetail.ClassRef", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "SalesItemLineDetail_ClassRefName", "*", "SalesItemLineDetail.ClassRef", "name", NativeType.Attr, false, true, false, false, 0);
					this.AddField(table, "SalesItemLineDetail_UnitPrice", "*", "SalesItemLineDetail", "UnitPrice", NativeType.Double, false, false, false, false, 0);
					this.AddField(table, "SalesItemLineDetail_PriceLevelRefId", "*", "SalesItemLineDetail.PriceLevelRef", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "SalesItemLineDetail_PriceLevelRefName", "*", "SalesItemLineDetail.PriceLevelRef", "name", NativeType.Attr, false, true, false, false, 0);
					this.AddField(table, "SalesItemLineDetail_MarkupInfo_PercentBased", "*", "SalesItemLineDetail.MarkupInfo", "PercentBased", NativeType.Boolean, false, false, false, false, 0);
					this.AddField(table, "SalesItemLineDetail_MarkupInfo_Value", "*", "SalesItemLineDetail.MarkupInfo", "Value", NativeType.Double, false, false, false, false, 0);
					this.AddField(table, "SalesItemLineDetail_MarkupInfo_Percent", "*", "SalesItemLineDetail.MarkupInfo", "Percent", NativeType.Double, false, false, false, false, 0);
					this.AddField(table, "SalesItemLineDetail_MarkupInfo_PriceLevelRefId", "*", "SalesItemLineDetail.MarkupInfo.PriceLevelRef", "value", NativeType.Reference, false, true, false, false, 0);
					this.AddField(table, "SalesItemLineDetail_MarkupInfo_PriceLevelRefName", "*", "SalesItemLineDetail.MarkupInfo.PriceLevelRef", "name", NativeType.Attr, false, true, false, false, 0);
					this.AddField(table, "SalesItemLineDetail_Qty", "*", "SalesItemLineDetail", "Qty", NativeType.Double, false, false, false, false, 0);
					this.AddField(table, "SalesItemLineDetail_ItemAccountRefId", "*", "SalesItemLineDetail.ItemAccountRef", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "SalesItemLineDetail_ItemAccountRefName", "*", "SalesItemLineDetail.ItemAccountRef", "name", NativeType.Attr, false, true, false, false, 0);
					this.AddField(table, "SalesItemLineDetail_TaxCodeRefId", "*", "SalesItemLineDetail.TaxCodeRef", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "SalesItemLineDetail_TaxCodeRefName", "*", "SalesItemLineDetail.TaxCodeRef", "name", NativeType.Attr, false, true, false, false, 0);
					// Besides the one in the description-only case, this is the only
					// NativeType.Date column in the method.
					this.AddField(table, "SalesItemLineDetail_ServiceDate", "*", "SalesItemLineDetail", "ServiceDate", NativeType.Date, false, false, false, false, 0);
					this.AddField(table, "SalesItemLineDetail_TaxInclusiveAmt", "*", "SalesItemLineDetail", "TaxInclusiveAmt", NativeType.Double, false, false, false, false, 0);
					this.AddField(table, "SalesItemLineDetail_DiscountAmt", "*", "SalesItemLineDetail", "DiscountAmt", NativeType.Double, false, false, false, false, 0);
					this.AddField(table, "SalesItemLineDetail_DiscountRate", "*", "SalesItemLineDetail", "DiscountRate", NativeType.Double, false, false, false, false, 0);
					break;
				// This case reads from DescriptionLineDetail and adds just a service date and a
				// tax code pair.
				case LineType.DescriptionOnlyLine:
					this.AddField(table, "DescriptionLineDetail_ServiceDate", "*", "DescriptionLineDetail", "ServiceDate", NativeType.Date, false, false, false, false, 0);
					this.AddField(table, "DescriptionLineDetail_TaxCodeRefId", "*", "DescriptionLineDetail.TaxCodeRef", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "DescriptionLineDetail_TaxCodeRefName", "*", "DescriptionLineDetail.TaxCodeRef", "name", NativeType.Attr, false, true, false, false, 0);
					break;
				// The discount reference lives under DiscountLineDetail.Discount.DiscountRef; this
				// Id and the DiscountAccountRef Id set the second flag, unlike the class and tax
				// code Ids.
				case LineType.DiscountLine:
					this.AddField(table, "DiscountLineDetail_Discount_DiscountRefId", "*", "DiscountLineDetail.Discount.DiscountRef", "value", NativeType.Reference, false, true, false, false, 0);
					this.AddField(table, "DiscountLineDetail_Discount_DiscountRefName", "*", "DiscountLineDetail.Discount.DiscountRef", "Name", NativeType.Attr, false, true, false, false, 0);
					// PercentBased and DiscountPercent are plain values read directly from
					// DiscountLineDetail.
					this.AddField(table, "DiscountLineDetail_PercentBased", "*", "DiscountLineDetail", "PercentBased", NativeType.Boolean, false, false, false, false, 0);
					this.AddField(table, "DiscountLineDetail_DiscountPercent", "*", "DiscountLineDetail", "DiscountPercent", NativeType.Double, false, false, false, false, 0);
					this.AddField(table, "DiscountLineDetail_DiscountAccountRefId", "*", "DiscountLineDetail.DiscountAccountRef", "value", NativeType.Reference, false, true, false, false, 0);
					this.AddField(table, "DiscountLineDetail_DiscountAccountRefName", "*", "DiscountLineDetail.DiscountAccountRef", "name", NativeType.Attr, false, true, false, false, 0);
					this.AddField(table, "DiscountLineDetail_ClassRefId", "*", "DiscountLineDetail.ClassRef", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "DiscountLineDetail_ClassRefName", "*", "DiscountLineDetail.ClassRef", "name", NativeType.Attr, false, true, false, false, 0);
					this.AddField(table, "DiscountLineDetail_TaxCodeRefId", "*", "DiscountLineDetail.TaxCodeRef", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "DiscountLineDetail_TaxCodeRefName", "*", "DiscountLineDetail.TaxCodeRef", "name", NativeType.Attr, false, true, false, false, 0);
					break;
				// A subtotal line carries only an item reference pair.
				case LineType.SubTotalLine:
					this.AddField(table, "SubtotalLineDetail_ItemRefId", "*", "SubTotalLineDetail.ItemRef", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "SubtotalLineDetail_ItemRefName", "*", "SubTotalLineDetail.ItemRef", "name", NativeType.Attr, false, true, false, false, 0);
					break;
				// The deposit Entity reference yields three columns, reading value, name and type
				// from DepositLineDetail.Entity, with type stored as NativeType.Attr like the
				// name.
				case LineType.DepositLine:
					this.AddField(table, "DepositLineDetail_EntityId", "*", "DepositLineDetail.Entity", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "DepositLineDetail_EntityName", "*", "DepositLineDetail.Entity", "name", NativeType.Attr, false, true, false, false, 0);
					this.AddField(table, "DepositLineDetail_EntityType", "*", "DepositLineDetail.Entity", "type", NativeType.Attr, false, true, false, false, 0);
					this.AddField(table, "DepositLineDetail_ClassRefId", "*", "DepositLineDetail.ClassRef", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "DepositLineDetail_ClassRefName", "*", "DepositLineDetail.ClassRef", "name", NativeType.Attr, false, true, false, false, 0);
					this.AddField(table, "DepositLineDetail_AccountRefId", "*", "DepositLineDetail.AccountRef", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "DepositLineDetail_AccountRefName", "*", "DepositLineDetail.AccountRef", "name", NativeType.Attr, false, true, false, false, 0);
					this.AddField(table, "DepositLineDetail_PaymentMethodRefId", "*", "DepositLineDetail.PaymentMethodRef", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "DepositLineDetail_PaymentMethodRefName", "*", "DepositLineDetail.PaymentMethodRef", "name", NativeType.Attr, false, true, false, false, 0);
					// CheckNum uses the shorter AddField overload, with two flags and 100 as the
					// last argument.
					this.AddField(table, "DepositLineDetail_CheckNum", "*", "DepositLineDetail", "CheckNum", NativeType.String, false, false, 100);
					// TxnType is declared NativeType.Enum with 0 as its last argument, unlike the
					// String columns with value lists, which pass 50; its allowed values follow as
					// one long list.
					field = this.AddField(table, "DepositLineDetail_TxnType", "*", "DepositLineDetail", "TxnType", NativeType.Enum, false, false, false, false, 0);
					this.SetEnumValues(field, "APCreditCard,ARRefundCreditCard,Bill,BillPaymentCheck,BuildAssembly,CarryOver,CashPurchase,Charge,Check,CreditMemo,Deposit,EFPLiabilityCheck,EFTBillPayment,EFTRefund,Estimate,InventoryAdjustment,InventoryTransfer,Invoice,ItemReceipt,JournalEntry,LiabilityAdjustment,Paycheck,PayrollLiabilityCheck,Purchase,PurchaseOrder,PriorPayment,ReceivePayment,RefundCheck,RefundReceipt,SalesOrder,SalesReceipt,SalesTaxPaymentCheck,Transfer,TimeActivity,VendorCredit,YTDAdjustment");
					this.AddField(table, "DepositLineDetail_TaxCodeRefId", "*", "DepositLineDetail.TaxCodeRef", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "DepositLineDetail_TaxCodeRefName", "*", "DepositLineDetail.TaxCodeRef", "name", NativeType.Attr, false, true, false, false, 0);
					// TaxApplicableOn accepts Sales or Purchase, here and in the journal-entry
					// case.
					field = this.AddField(table, "DepositLineDetail_TaxApplicableOn", "*", "DepositLineDetail", "TaxApplicableOn", NativeType.String, false, false, false, false, 50);
					this.SetEnumValues(field, "Sales,Purchase");
					break;
				// Adds one array column named LinkedTxn with an empty path and property; when this
				// is the only type, it is the only column the method adds.
				case LineType.LineLinkedTxn:
					field = this.AddField(table, "LinkedTxn", "LinkedTxn", "", "", NativeType.Array, false, false, false, false, 0);
					// ArrayObject must be set first because the next line passes its value to
					// SetElementType; swapping them would pass whatever the field held before.
					field.ArrayObject = "LinkedTxn";
					field.SetElementType(field.ArrayObject);
					break;
				// Journal entry lines add posting type, entity type and EntityRef, account, class,
				// department and tax columns plus billable status; DepartmentRef appears only in
				// this case.
				case LineType.JournalEntryLine:
					field = this.AddField(table, "JournalEntryLineDetail_PostingType", "*", "JournalEntryLineDetail", "PostingType", NativeType.String, false, false, false, false, 50);
					this.SetEnumValues(field, "Credit,Debit");
					// Type is read from the nested Entity object, the same object whose EntityRef
					// supplies the next two columns, and is limited to Vendor, Employee or
					// Customer.
					field = this.AddField(table, "JournalEntryLineDetail_Type", "*", "JournalEntryLineDetail.Entity", "Type", NativeType.String, false, false, false, false, 50);
					this.SetEnumValues(field, "Vendor,Employee,Customer");
					// EntityRef sits one level below Entity, so its path is
					// JournalEntryLineDetail.Entity.EntityRef.
					this.AddField(table, "JournalEntryLineDetail_EntityRefId", "*", "JournalEntryLineDetail.Entity.EntityRef", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "JournalEntryLineDetail_EntityRefName", "*", "JournalEntryLineDetail.Entity.EntityRef", "name", NativeType.Attr, false, true, false, false, 0);
					this.AddField(table, "JournalEntryLineDetail_AccountRefId", "*", "JournalEntryLineDetail.AccountRef", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "JournalEntryLineDetail_AccountRefName", "*", "JournalEntryLineDetail.AccountRef", "name", NativeType.Attr, false, true, false, false, 0);
					this.AddField(table, "JournalEntryLineDetail_ClassRefId", "*", "JournalEntryLineDetail.ClassRef", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "JournalEntryLineDetail_ClassRefName", "*", "JournalEntryLineDetail.ClassRef", "name", NativeType.Attr, false, true, false, false, 0);
					this.AddField(table, "JournalEntryLineDetail_DepartmentRefId", "*", "JournalEntryLineDetail.DepartmentRef", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "JournalEntryLineDetail_DepartmentRefName", "*", "JournalEntryLineDetail.DepartmentRef", "name", NativeType.Attr, false, true, false, false, 0);
					this.AddField(table, "JournalEntryLineDetail_TaxCodeRefId", "*", "JournalEntryLineDetail.TaxCodeRef", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "JournalEntryLineDetail_TaxCodeRefName", "*", "JournalEntryLineDetail.TaxCodeRef", "name", NativeType.Attr, false, true, false, false, 0);
					field = this.AddField(table, "JournalEntryLineDetail_TaxApplicableOn", "*", "JournalEntryLineDetail", "TaxApplicableOn", NativeType.String, false, false, false, false, 50);
					this.SetEnumValues(field, "Sales,Purchase");
					this.AddField(table, "JournalEntryLineDetail_TaxAmount", "*", "JournalEntryLineDetail", "TaxAmount", NativeType.Double, false, false, false, false, 0);
					field = this.AddField(table, "JournalEntryLineDetail_BillableStatus", "*", "JournalEntryLineDetail", "BillableStatus", NativeType.String, false, false, false, false, 50);
					this.SetEnumValues(field, "Billable,NotBillable,HasBeenBilled");
					break;
				// A group line adds a quantity, a group item reference pair and a nested Line
				// array.
				case LineType.GroupLine:
					this.AddField(table, "GroupLineDetail_Quantity", "*", "GroupLineDetail", "Quantity", NativeType.Double, false, false, false, false, 0);
					this.AddField(table, "GroupLineDetail_GroupItemRefId", "*", "GroupLineDetail.GroupItemRef", "value", NativeType.Reference, false, false, false, false, 0);
					this.AddField(table, "GroupLineDetail_GroupItemRefName", "*", "GroupLineDetail.GroupItemRef", "name", NativeType.Attr, false, true, false, false, 0);
					// Line is an array of GroupLineItemType elements; as with LinkedTxn,
					// ArrayObject is set before SetElementType reads it.
					field = this.AddField(table, "GroupLineDetail_Line", "*", "GroupLineDetail", "Line", NativeType.Array, false, false, false, false, 0);
					field.ArrayObject = "GroupLineItemType";
					field.SetElementType(field.ArrayObject);
					break;
				// Any other value ends the method with ArgumentException whose message shows the
				// value's ToString; the DetailType column and the columns of types listed earlier
				// stay added, so with {SalesItemLine, x} the 21 sales columns are already in place
				// when x fails.
				default:
					throw new ArgumentException(string.Format("type {0} is not supported", lineType));
				}
			}
		}
	}
}
