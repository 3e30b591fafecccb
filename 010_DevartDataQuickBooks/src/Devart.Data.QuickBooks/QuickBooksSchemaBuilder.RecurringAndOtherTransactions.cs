namespace Devart.Data.QuickBooks
{
	internal sealed partial class QuickBooksSchemaBuilder : Devart.Connectivity.ConnectivityContext
	{
		/// <summary>
		/// Builds Payment directly instead of through a Populate helper, so no other table in this
		/// file shares these columns. Reference objects become column pairs: an Id column of type
		/// Reference that reads "value" and a Name column of type Attr that reads "name", both
		/// under the same group and path.
		/// </summary>
		private void BuildPaymentSchema()
		{
			RecurringTransactionTable table = this.GetTable("Payment");
			// Passes true like every other AddIdFields call in this file. BuildCompanyInfoSchema
			// later finds a column named "Id" after this call, which shows that a column with that
			// name comes out of it.
			this.AddIdFields(table, true);
			this.AddMetaDataFields(table);
			// Uses the shorter AddField overload, which takes the column name, type, two flags and
			// a trailing number but no group or path.
			this.AddField(table, "TxnDate", NativeType.Date, false, false, 0);
			// Holds the "value" half of the CurrencyRef pair. The next line adds the "name" half,
			// which reads from the same CurrencyRef path.
			this.AddField(table, "CurrencyRefId", "CurrencyRef", "CurrencyRef", "value", NativeType.Reference, false, false, false, false, 0);
			this.AddField(table, "CurrencyRefName", "CurrencyRef", "CurrencyRef", "name", NativeType.Attr, false, false, false, false, 0);
			this.AddField(table, "ExchangeRate", NativeType.Double, false, true, false, false, 0);
			this.AddField(table, "PrivateNote", NativeType.String, false, false, false, false, 4000);
			// The returned descriptor is kept in field so that the SetEnumValues call on the next
			// line can attach the allowed values.
			FieldDescriptor field = this.AddField(table, "TxnStatus", NativeType.Enum, false, false, false, false, 50);
			// SetEnumValues takes a comma-separated list. This list holds one entry, so PAID is
			// the only value given for TxnStatus.
			this.SetEnumValues(field, "PAID");
			// The Line array passes empty strings for path and property. The element type is set
			// through ArrayObject on the next two lines instead.
			field = this.AddField(table, "Line", "Line", "", "", NativeType.Array, false, false, false, false, 0);
			// ArrayObject has to be assigned before SetElementType runs. That call reads
			// field.ArrayObject when it executes, so swapping the two lines would pass whatever
			// value ArrayObject held before.
			field.ArrayObject = "PaymentLineItemType";
			field.SetElementType(field.ArrayObject);
			// CustomerRefId is the only reference in Payment whose first flag is true. The other
			// Id columns pass false there.
			this.AddField(table, "CustomerRefId", "CustomerRef", "CustomerRef", "value", NativeType.Reference, true, false, false, false, 0);
			this.AddField(table, "CustomerRefName", "CustomerRef", "CustomerRef", "name", NativeType.Attr, false, true, false, false, 0);
			this.AddField(table, "ARAccountRefId", "ARAccountRef", "ARAccountRef", "value", NativeType.Reference, false, false, false, false, 0);
			this.AddField(table, "ARAccountRefName", "ARAccountRef", "ARAccountRef", "name", NativeType.Attr, false, true, false, false, 0);
			this.AddField(table, "DepositToAccountRefId", "DepositToAccountRef", "DepositToAccountRef", "value", NativeType.Reference, false, false, false, false, 0);
			this.AddField(table, "DepositToAccountRefName", "DepositToAccountRef", "DepositToAccountRef", "name", NativeType.Attr, false, true, false, false, 0);
			this.AddField(table, "PaymentMethodRefId", "PaymentMethodRef", "PaymentMethodRef", "value", NativeType.Reference, false, false, false, false, 0);
			this.AddField(table, "PaymentMethodRefName", "PaymentMethodRef", "PaymentMethodRef", "name", NativeType.Attr, false, true, false, false, 0);
			this.AddField(table, "PaymentRefNum", NativeType.String, false, false, 100);
			// TotalAmt sets the last two flags to true, unlike ExchangeRate and UnappliedAmt,
			// which set only the second flag.
			this.AddField(table, "TotalAmt", NativeType.Double, false, false, true, true, 0);
			this.AddField(table, "UnappliedAmt", NativeType.Double, false, true, false, false, 0);
			this.AddField(table, "ProcessPayment", NativeType.Boolean, false, true, false, false, 0);
		}

		/// <summary>
		/// Creates the two linked-transaction line entities for entityName through
		/// CreateLineEntity. The second argument is false on the first call and true on the second,
		/// and the third argument is false on both. Each entity receives only LineLinkedTxn fields.
		/// </summary>
		private void AddLinkedTxnLines(string entityName)
		{
			RecurringTransactionTable lineTable = this.CreateLineEntity(entityName, false, false);
			this.AddLineFields(lineTable, new LineType[]
			{
				LineType.LineLinkedTxn
			});
			// lineTable is reused. The first entity's fields are already added by this point, so
			// reassigning the variable loses nothing.
			lineTable = this.CreateLineEntity(entityName, true, false);
			this.AddLineFields(lineTable, new LineType[]
			{
				LineType.LineLinkedTxn
			});
		}

		/// <summary>
		/// PopulatePurchaseFields also fills PurchaseRecurringTransaction, so a change there
		/// reaches both tables.
		/// </summary>
		private void BuildPurchaseSchema()
		{
			RecurringTransactionTable table = this.GetTable("Purchase");
			this.PopulatePurchaseFields(table);
		}

		/// <summary>
		/// Has the same body as AddItemAndAccountExpenseLines and AddBillExpenseLines: two
		/// described line entities, each with item-based and account-based expense line fields.
		/// Editing one of the three leaves the other two unchanged.
		/// </summary>
		private void AddPurchaseExpenseLines(string entityName)
		{
			RecurringTransactionTable lineTable = this.CreateLineEntityWithDescription(entityName, false);
			this.AddLineFields(lineTable, new LineType[]
			{
				LineType.ItemBasedExpenseLine,
				LineType.AccountBasedExpenseLine
			});
			// Second entity for the same name, with true in place of false. Otherwise it is
			// identical to the first.
			lineTable = this.CreateLineEntityWithDescription(entityName, true);
			this.AddLineFields(lineTable, new LineType[]
			{
				LineType.ItemBasedExpenseLine,
				LineType.AccountBasedExpenseLine
			});
		}

		/// <summary>
		/// PopulatePurchaseOrderFields also fills PurchaseOrderRecurringTransaction.
		/// </summary>
		private void BuildPurchaseOrderSchema()
		{
			RecurringTransactionTable table = this.GetTable("PurchaseOrder");
			this.PopulatePurchaseOrderFields(table);
		}

		private void AddItemAndAccountExpenseLines(string entityName)
		{
			RecurringTransactionTable lineTable = this.CreateLineEntityWithDescription(entityName, false);
			this.AddLineFields(lineTable, new LineType[]
			{
				LineType.ItemBasedExpenseLine,
				LineType.AccountBasedExpenseLine
			});
			lineTable = this.CreateLineEntityWithDescription(entityName, true);
			this.AddLineFields(lineTable, new LineType[]
			{
				LineType.ItemBasedExpenseLine,
				LineType.AccountBasedExpenseLine
			});
		}

		/// <summary>
		/// Unlike the other recurring builders, this one passes the table to a BuildBillSchema
		/// overload rather than to a Populate helper. The base columns go in first and the
		/// recurring columns are appended after them.
		/// </summary>
		private void BuildBillRecurringSchema()
		{
			RecurringTransactionTable table = this.GetTable("BillRecurringTransaction");
			this.BuildBillSchema(table);
			this.AddRecurringInfoColumns(table);
		}

		/// <summary>
		/// Every recurring builder below follows one pattern: GetTable with the
		/// "*RecurringTransaction" name, then the base entity's helper, then
		/// AddRecurringInfoColumns. AddRecurringInfoColumns must come last because it overrides the
		/// table's updatable setting.
		/// </summary>
		private void BuildPurchaseRecurringSchema()
		{
			RecurringTransactionTable table = this.GetTable("PurchaseRecurringTransaction");
			this.PopulatePurchaseFields(table);
			this.AddRecurringInfoColumns(table);
		}

		private void BuildCreditMemoRecurringSchema()
		{
			RecurringTransactionTable table = this.GetTable("CreditMemoRecurringTransaction");
			this.PopulateCreditMemoFields(table);
			this.AddRecurringInfoColumns(table);
		}

		private void BuildDepositRecurringSchema()
		{
			RecurringTransactionTable table = this.GetTable("DepositRecurringTransaction");
			this.PopulateDepositFields(table);
			this.AddRecurringInfoColumns(table);
		}

		/// <summary>
		/// AddEstimateColumns is called only here in this file. This table therefore shares no
		/// builder with a non-recurring entity shown here.
		/// </summary>
		private void BuildEstimateRecurringSchema()
		{
			RecurringTransactionTable table = this.GetTable("EstimateRecurringTransaction");
			this.AddEstimateColumns(table);
			this.AddRecurringInfoColumns(table);
		}

		/// <summary>
		/// AddInvoiceColumns likewise appears only in this recurring builder within this file.
		/// </summary>
		private void BuildInvoiceRecurringSchema()
		{
			RecurringTransactionTable table = this.GetTable("InvoiceRecurringTransaction");
			this.AddInvoiceColumns(table);
			this.AddRecurringInfoColumns(table);
		}

		/// <summary>
		/// The journal entry columns come from AddJournalEntryColumns, with the recurring block
		/// added after them.
		/// </summary>
		private void BuildJournalEntryRecurringSchema()
		{
			RecurringTransactionTable table = this.GetTable("JournalEntryRecurringTransaction");
			this.AddJournalEntryColumns(table);
			this.AddRecurringInfoColumns(table);
		}

		/// <summary>
		/// AddRefundReceiptColumns is also used by BuildRefundReceiptSchema, so both tables get the
		/// same base columns.
		/// </summary>
		private void BuildRefundReceiptRecurringSchema()
		{
			RecurringTransactionTable table = this.GetTable("RefundReceiptRecurringTransaction");
			this.AddRefundReceiptColumns(table);
			this.AddRecurringInfoColumns(table);
		}

		/// <summary>
		/// Shares PopulateSalesReceiptFields with BuildSalesReceiptSchema.
		/// </summary>
		private void BuildSalesReceiptRecurringSchema()
		{
			RecurringTransactionTable table = this.GetTable("SalesReceiptRecurringTransaction");
			this.PopulateSalesReceiptFields(table);
			this.AddRecurringInfoColumns(table);
		}

		/// <summary>
		/// Shares PopulateTransferFields with BuildTransferSchema.
		/// </summary>
		private void BuildTransferRecurringSchema()
		{
			RecurringTransactionTable table = this.GetTable("TransferRecurringTransaction");
			this.PopulateTransferFields(table);
			this.AddRecurringInfoColumns(table);
		}

		/// <summary>
		/// Shares PopulateVendorCreditFields with BuildVendorCreditSchema.
		/// </summary>
		private void BuildVendorCreditRecurringSchema()
		{
			RecurringTransactionTable table = this.GetTable("VendorCreditRecurringTransaction");
			this.PopulateVendorCreditFields(table);
			this.AddRecurringInfoColumns(table);
		}

		private void BuildPurchaseOrderRecurringSchema()
		{
			RecurringTransactionTable table = this.GetTable("PurchaseOrderRecurringTransaction");
			this.PopulatePurchaseOrderFields(table);
			this.AddRecurringInfoColumns(table);
		}

		/// <summary>
		/// Appends the recurring-template columns and first marks the table as not updatable. Every
		/// caller runs this after the base helper, so the false here replaces any updatable setting
		/// the base helper made. Each column uses "*" as its group. Its name joins the path and
		/// property with underscores; for example, path "RecurringInfo.ScheduleInfo" with property
		/// "StartDate" gives RecurringInfo_ScheduleInfo_StartDate.
		/// </summary>
		private void AddRecurringInfoColumns(RecurringTransactionTable table)
		{
			table.SetUpdatable(false);
			// The RecurDataRef value/name pair is typed String here, not Reference/Attr as the
			// other ref pairs in this file are.
			this.AddField(table, "RecurDataRef_Value", "*", "RecurDataRef", "value", NativeType.String, false, false, false, false, 200);
			this.AddField(table, "RecurDataRef_Name", "*", "RecurDataRef", "name", NativeType.String, false, false, false, false, 2000);
			// Name and RecurType are the only columns in this block with the first flag set to
			// true.
			this.AddField(table, "RecurringInfo_Name", "*", "RecurringInfo", "Name", NativeType.String, true, false, false, false, 2000);
			// RecurType also sets the last two flags to true. Its three allowed values are
			// assigned on the next line.
			FieldDescriptor field = this.AddField(table, "RecurringInfo_RecurType", "*", "RecurringInfo", "RecurType", NativeType.Enum, true, false, true, true, 0);
			this.SetEnumValues(field, "Automated,Reminded,Unscheduled");
			this.AddField(table, "RecurringInfo_Active", "*", "RecurringInfo", "Active", NativeType.Boolean, false, false, false, false, 0);
			field = this.AddField(table, "RecurringInfo_ScheduleInfo_DayOfWeek", "*", "RecurringInfo.ScheduleInfo", "DayOfWeek", NativeType.Enum, false, false, false, false, 0);
			// The weekday list is passed in the order written, not in calendar order. Anything
			// that relies on the position of an enum value would see this order.
			this.SetEnumValues(field, "Monday,Wednesday,Saturday,Thursday,Tuesday,Friday,Sunday");
			this.AddField(table, "RecurringInfo_ScheduleInfo_StartDate", "*", "RecurringInfo.ScheduleInfo", "StartDate", NativeType.Date, false, false, false, false, 0);
			this.AddField(table, "RecurringInfo_ScheduleInfo_MaxOccurrences", "*", "RecurringInfo.ScheduleInfo", "MaxOccurrences", NativeType.Integer, false, false, false, false, 0);
			this.AddField(table, "RecurringInfo_ScheduleInfo_RemindDays", "*", "RecurringInfo.ScheduleInfo", "RemindDays", NativeType.Integer, false, false, false, false, 0);
			field = this.AddField(table, "RecurringInfo_ScheduleInfo_IntervalType", "*", "RecurringInfo.ScheduleInfo", "IntervalType", NativeType.Enum, false, false, false, false, 0);
			this.SetEnumValues(field, "Yearly,Monthly,Weekly,Daily");
			this.AddField(table, "RecurringInfo_ScheduleInfo_WeekOfMonth", "*", "RecurringInfo.ScheduleInfo", "WeekOfMonth", NativeType.Integer, false, false, false, false, 0);
			field = this.AddField(table, "RecurringInfo_ScheduleInfo_MonthOfYear", "*", "RecurringInfo.ScheduleInfo", "MonthOfYear", NativeType.Enum, false, false, false, false, 0);
			// The month names here are not in calendar order either. Compare FiscalYearStartMonth
			// in BuildCompanyInfoSchema, which lists the same names from January to December.
			this.SetEnumValues(field, "October,September,June,March,December,April,July,January,February,May,August,November");
			this.AddField(table, "RecurringInfo_ScheduleInfo_DaysBefore", "*", "RecurringInfo.ScheduleInfo", "DaysBefore", NativeType.Integer, false, false, false, false, 0);
			this.AddField(table, "RecurringInfo_ScheduleInfo_NextDate", "*", "RecurringInfo.ScheduleInfo", "NextDate", NativeType.Date, false, false, false, false, 0);
			this.AddField(table, "RecurringInfo_ScheduleInfo_NumInterval", "*", "RecurringInfo.ScheduleInfo", "NumInterval", NativeType.Integer, false, false, false, false, 0);
			this.AddField(table, "RecurringInfo_ScheduleInfo_EndDate", "*", "RecurringInfo.ScheduleInfo", "EndDate", NativeType.Date, false, false, false, false, 0);
			// PreviousDate is the only ScheduleInfo column whose second flag is true.
			this.AddField(table, "RecurringInfo_ScheduleInfo_PreviousDate", "*", "RecurringInfo.ScheduleInfo", "PreviousDate", NativeType.Date, false, true, false, false, 0);
			this.AddField(table, "RecurringInfo_ScheduleInfo_DayOfMonth", "*", "RecurringInfo.ScheduleInfo", "DayOfMonth", NativeType.Integer, false, false, false, false, 0);
		}

		private void BuildRefundReceiptSchema()
		{
			RecurringTransactionTable table = this.GetTable("RefundReceipt");
			this.AddRefundReceiptColumns(table);
		}

		/// <summary>
		/// Builds two described line entities, each with five sales line types.
		/// AddSalesReceiptLines has the identical body, so the two must be edited separately to
		/// stay aligned.
		/// </summary>
		private void AddSalesTransactionLines(string entityName)
		{
			RecurringTransactionTable lineTable = this.CreateLineEntityWithDescription(entityName, false);
			this.AddLineFields(lineTable, new LineType[]
			{
				LineType.SalesItemLine,
				LineType.GroupLine,
				LineType.DescriptionOnlyLine,
				LineType.DiscountLine,
				LineType.SubTotalLine
			});
			// The second entity differs from the first only by passing true to
			// CreateLineEntityWithDescription.
			lineTable = this.CreateLineEntityWithDescription(entityName, true);
			this.AddLineFields(lineTable, new LineType[]
			{
				LineType.SalesItemLine,
				LineType.GroupLine,
				LineType.DescriptionOnlyLine,
				LineType.DiscountLine,
				LineType.SubTotalLine
			});
		}

		/// <summary>
		/// Shares PopulateSalesReceiptFields with the sales receipt recurring builder.
		/// </summary>
		private void BuildSalesReceiptSchema()
		{
			RecurringTransactionTable table = this.GetTable("SalesReceipt");
			this.PopulateSalesReceiptFields(table);
		}

		/// <summary>
		/// Same line-type set as AddSalesTransactionLines: SalesItemLine, GroupLine,
		/// DescriptionOnlyLine, DiscountLine and SubTotalLine.
		/// </summary>
		private void AddSalesReceiptLines(string entityName)
		{
			RecurringTransactionTable lineTable = this.CreateLineEntityWithDescription(entityName, false);
			this.AddLineFields(lineTable, new LineType[]
			{
				LineType.SalesItemLine,
				LineType.GroupLine,
				LineType.DescriptionOnlyLine,
				LineType.DiscountLine,
				LineType.SubTotalLine
			});
			lineTable = this.CreateLineEntityWithDescription(entityName, true);
			this.AddLineFields(lineTable, new LineType[]
			{
				LineType.SalesItemLine,
				LineType.GroupLine,
				LineType.DescriptionOnlyLine,
				LineType.DiscountLine,
				LineType.SubTotalLine
			});
		}

		/// <summary>
		/// Builds TimeActivity directly, with id and metadata columns first, then the activity
		/// fields. NameOf is an enum limited to Vendor and Employee, and the EmployeeRef and
		/// VendorRef Id columns both get SetRestricted(true).
		/// </summary>
		private void BuildTimeActivitySchema()
		{
			RecurringTransactionTable table = this.GetTable("TimeActivity");
			this.AddIdFields(table, true);
			this.AddMetaDataFields(table);
			// Uses the overload with a single flag before the trailing number, the shortest
			// AddField form in this file.
			this.AddField(table, "TxnDate", NativeType.Date, false, 0);
			// NameOf passes "*" as group and empty path and property, and its first flag is true.
			FieldDescriptor field = this.AddField(table, "NameOf", "*", "", "", NativeType.Enum, true, false, false, false, 50);
			this.SetEnumValues(field, "Vendor,Employee");
			// field is reassigned to the EmployeeRefId descriptor so that SetRestricted on the
			// next line applies to that column and not to NameOf.
			field = this.AddField(table, "EmployeeRefId", "*", "EmployeeRef", "value", NativeType.Reference, false, false, false, false, 0);
			field.SetRestricted(true);
			this.AddField(table, "EmployeeRefName", "*", "EmployeeRef", "name", NativeType.Attr, false, true, false, false, 0);
			// Same pattern for VendorRefId: the descriptor is captured and then restricted.
			field = this.AddField(table, "VendorRefId", "*", "VendorRef", "value", NativeType.Reference, false, false, false, false, 0);
			field.SetRestricted(true);
			this.AddField(table, "VendorRefName", "*", "VendorRef", "name", NativeType.Attr, false, true, false, false, 0);
			this.AddField(table, "CustomerRefId", "CustomerRef", "CustomerRef", "value", NativeType.Reference, false, false, false, false, 0);
			this.AddField(table, "CustomerRefName", "CustomerRef", "CustomerRef", "name", NativeType.Attr, false, true, false, false, 0);
			this.AddField(table, "DepartmentRefId", "DepartmentRef", "DepartmentRef", "value", NativeType.Reference, false, false, false, false, 0);
			this.AddField(table, "DepartmentRefName", "DepartmentRef", "DepartmentRef", "name", NativeType.Attr, false, true, false, false, 0);
			this.AddField(table, "ItemRefId", "ItemRef", "ItemRef", "value", NativeType.Reference, false, false, false, false, 0);
			this.AddField(table, "ItemRefName", "ItemRef", "ItemRef", "name", NativeType.Attr, false, true, false, false, 0);
			this.AddField(table, "ClassRefId", "ClassRef", "ClassRef", "value", NativeType.Reference, false, false, false, false, 0);
			this.AddField(table, "ClassRefName", "ClassRef", "ClassRef", "name", NativeType.Attr, false, true, false, false, 0);
			// BillableStatus gets its three allowed values from the SetEnumValues call that
			// follows.
			field = this.AddField(table, "BillableStatus", NativeType.Enum, false, false, 50);
			this.SetEnumValues(field, "NotBillable,Billable,HasBeenBilled");
			this.AddField(table, "Taxable", NativeType.Boolean, false, 0);
			this.AddField(table, "HourlyRate", NativeType.Double, false, 0);
			this.AddField(table, "CostRate", NativeType.Double, false, 0);
			// The duration parts Hours, Minutes, BreakHours and BreakMinutes are separate Integer
			// columns, each with group "*" and empty path and property.
			this.AddField(table, "Hours", "*", "", "", NativeType.Integer, false, false, false, false, 0);
			this.AddField(table, "Minutes", "*", "", "", NativeType.Integer, false, false, false, false, 0);
			this.AddField(table, "BreakHours", "*", "", "", NativeType.Integer, false, false, false, false, 0);
			this.AddField(table, "BreakMinutes", "*", "", "", NativeType.Integer, false, false, false, false, 0);
			this.AddField(table, "StartTime", NativeType.Datetime, false, false, false, false, 0);
			this.AddField(table, "EndTime", NativeType.Datetime, false, false, false, false, 0);
			this.AddField(table, "Description", NativeType.String, false, false, false, false, 4000);
			// PayrollItemRef follows the value/name pair pattern, but its Id-side column is named
			// without the "Id" suffix.
			this.AddField(table, "PayrollItemRef", "PayrollItemRef", "PayrollItemRef", "value", NativeType.Reference, false, false, false, false, 0);
			this.AddField(table, "PayrollItemRefName", "PayrollItemRef", "PayrollItemRef", "name", NativeType.Attr, false, true, false, false, 0);
			this.AddField(table, "TransactionLocationType", NativeType.String, false, false, false, false, 50);
		}

		/// <summary>
		/// Shares PopulateVendorCreditFields with VendorCreditRecurringTransaction.
		/// </summary>
		private void BuildVendorCreditSchema()
		{
			RecurringTransactionTable table = this.GetTable("VendorCredit");
			this.PopulateVendorCreditFields(table);
		}

		/// <summary>
		/// Same body as AddPurchaseExpenseLines and AddItemAndAccountExpenseLines.
		/// </summary>
		private void AddBillExpenseLines(string entityName)
		{
			RecurringTransactionTable lineTable = this.CreateLineEntityWithDescription(entityName, false);
			this.AddLineFields(lineTable, new LineType[]
			{
				LineType.ItemBasedExpenseLine,
				LineType.AccountBasedExpenseLine
			});
			lineTable = this.CreateLineEntityWithDescription(entityName, true);
			this.AddLineFields(lineTable, new LineType[]
			{
				LineType.ItemBasedExpenseLine,
				LineType.AccountBasedExpenseLine
			});
		}

		/// <summary>
		/// Makes no GetTable call. It creates only the true-flagged described line entity named
		/// "Group" and gives it just SalesItemLine fields. The false-flagged entity that the other
		/// line helpers also create is not built here.
		/// </summary>
		private void BuildGroupSchema()
		{
			RecurringTransactionTable lineTable = this.CreateLineEntityWithDescription("Group", true);
			this.AddLineFields(lineTable, new LineType[]
			{
				LineType.SalesItemLine
			});
		}

		/// <summary>
		/// Shares PopulateTransferFields with TransferRecurringTransaction.
		/// </summary>
		private void BuildTransferSchema()
		{
			RecurringTransactionTable table = this.GetTable("Transfer");
			this.PopulateTransferFields(table);
		}

		/// <summary>
		/// Builds Attachable directly: id and metadata columns, file and location string columns,
		/// then an AttachableRef array.
		/// </summary>
		private void BuildAttachableSchema()
		{
			RecurringTransactionTable table = this.GetTable("Attachable");
			this.AddIdFields(table, true);
			this.AddMetaDataFields(table);
			this.AddField(table, "FileName", NativeType.String, false, false, 1000);
			// FileAccessUri, TempDownloadUri and the two thumbnail URI columns set the second flag
			// to true. FileName and the descriptive columns leave it false.
			this.AddField(table, "FileAccessUri", NativeType.String, false, true, 1000);
			this.AddField(table, "TempDownloadUri", NativeType.String, false, true, 1000);
			this.AddField(table, "Size", NativeType.Double, false, false, 0);
			this.AddField(table, "ContentType", NativeType.String, false, false, 100);
			this.AddField(table, "Category", NativeType.String, false, false, 100);
			this.AddField(table, "Lat", NativeType.String, false, false, 100);
			this.AddField(table, "Long", NativeType.String, false, false, 100);
			this.AddField(table, "PlaceName", NativeType.String, false, false, 2000);
			this.AddField(table, "Tag", NativeType.String, false, false, 2000);
			this.AddField(table, "Note", NativeType.String, false, false, 2000);
			this.AddField(table, "ThumbnailFileAccessUri", NativeType.String, false, true, 1000);
			this.AddField(table, "ThumbnailTempDownloadUri", NativeType.String, false, true, 1000);
			// The array's ArrayObject uses the same name as the column. As in Payment, ArrayObject
			// must be assigned before SetElementType reads it.
			FieldDescriptor field = this.AddField(table, "AttachableRef", "AttachableRef", "", "", NativeType.Array, false, false, false, false, 0);
			field.ArrayObject = "AttachableRef";
			field.SetElementType(field.ArrayObject);
		}

		/// <summary>
		/// CompanyInfo is made non-selectable, non-updatable and non-insertable before any column
		/// is added. Every column added afterwards sets the second flag to true.
		/// </summary>
		private void BuildCompanyInfoSchema()
		{
			RecurringTransactionTable table = this.GetTable("CompanyInfo");
			table.SetSelectable(false);
			table.SetUpdatable(false);
			table.SetInsertable(false);
			this.AddIdFields(table, true);
			// This lookup has to run after AddIdFields, because the "Id" column does not exist
			// before that call. If FindColumn returned null, the cast would give null and the next
			// line would throw a NullReferenceException.
			FieldDescriptor field = (FieldDescriptor)table.FindColumn("Id");
			// Filtering and sorting are turned off only for Id. The other CompanyInfo columns are
			// not changed here.
			field.SetFilterable(false);
			field.SetSortable(false);
			this.AddMetaDataFields(table);
			this.AddField(table, "CompanyName", "*", "", "", NativeType.String, false, true, false, false, 1024);
			this.AddField(table, "LegalName", "*", "", "", NativeType.String, false, true, false, false, 1024);
			// Three address blocks follow, CompanyAddr, CustomerCommunicationAddr and LegalAddr,
			// with the same sub-properties: Id (36), Line1 to Line5, City, Country,
			// CountrySubDivisionCode, PostalCode (31), Note, Lat and Long.
			this.AddField(table, "CompanyAddr_Id", "*", "CompanyAddr", "Id", NativeType.String, false, true, false, false, 36);
			this.AddField(table, "CompanyAddr_Line1", "*", "CompanyAddr", "Line1", NativeType.String, false, true, false, false, 500);
			this.AddField(table, "CompanyAddr_Line2", "*", "CompanyAddr", "Line2", NativeType.String, false, true, false, false, 500);
			this.AddField(table, "CompanyAddr_Line3", "*", "CompanyAddr", "Line3", NativeType.String, false, true, false, false, 500);
			this.AddField(table, "CompanyAddr_Line4", "*", "CompanyAddr", "Line4", NativeType.String, false, true, false, false, 500);
			this.AddField(table, "CompanyAddr_Line5", "*", "CompanyAddr", "Line5", NativeType.String, false, true, false, false, 500);
			this.AddField(table, "CompanyAddr_City", "*", "CompanyAddr", "City", NativeType.String, false, true, false, false, 255);
			this.AddField(table, "CompanyAddr_Country", "*", "CompanyAddr", "Country", NativeType.String, false, true, false, false, 255);
			this.AddField(table, "CompanyAddr_CountrySubDivisionCode", "*", "CompanyAddr", "CountrySubDivisionCode", NativeType.String, false, true, false, false, 255);
			this.AddField(table, "CompanyAddr_PostalCode", "*", "CompanyAddr", "PostalCode", NativeType.String, false, true, false, false, 31);
			this.AddField(table, "CompanyAddr_Note", "*", "CompanyAddr", "Note", NativeType.String, false, true, false, false, 2000);
			this.AddField(table, "CompanyAddr_Lat", "*", "CompanyAddr", "Lat", NativeType.String, false, true, false, false, 100);
			this.AddField(table, "CompanyAddr_Long", "*", "CompanyAddr", "Long", NativeType.String, false, true, false, false, 100);
			this.AddField(table, "CustomerCommunicationAddr_Id", "*", "CustomerCommunicationAddr", "Id", NativeType.String, false, true, false, false, 36);
			this.AddField(table, "CustomerCommunicationAddr_Line1", "*", "CustomerCommunicationAddr", "Line1", NativeType.String, false, true, false, false, 500);
			this.AddField(table, "CustomerCommunicationAddr_Line2", "*", "CustomerCommunicationAddr", "Line2", NativeType.String, false, true, false, false, 500);
			this.AddField(table, "CustomerCommunicationAddr_Line3", "*", "CustomerCommunicationAddr", "Line3", NativeType.String, false, true, false, false, 500);
			this.AddField(table, "CustomerCommunicationAddr_Line4", "*", "CustomerCommunicationAddr", "Line4", NativeType.String, false, true, false, false, 500);
			this.AddField(table, "CustomerCommunicationAddr_Line5", "*", "CustomerCommunicationAddr", "Line5", NativeType.String, false, true, false, false, 500);
			this.AddField(table, "CustomerCommunicationAddr_City", "*", "CustomerCommunicationAddr", "City", NativeType.String, false, true, false, false, 255);
			this.AddField(table, "CustomerCommunicationAddr_Country", "*", "CustomerCommunicationAddr", "Country", NativeType.String, false, true, false, false, 255);
			this.AddField(table, "CustomerCommunicationAddr_CountrySubDivisionCode", "*", "CustomerCommunicationAddr", "CountrySubDivisionCode", NativeType.String, false, true, false, false, 255);
			this.AddField(table, "CustomerCommunicationAddr_PostalCode", "*", "CustomerCommunicationAddr", "PostalCode", NativeType.String, false, true, false, false, 31);
			this.AddField(table, "CustomerCommunicationAddr_Note", "*", "CustomerCommunicationAddr", "Note", NativeType.String, false, true, false, false, 2000);
			this.AddField(table, "CustomerCommunicationAddr_Lat", "*", "CustomerCommunicationAddr", "Lat", NativeType.String, false, true, false, false, 100);
			this.AddField(table, "CustomerCommunicationAddr_Long", "*", "CustomerCommunicationAddr", "Long", NativeType.String, false, true, false, false, 100);
			this.AddField(table, "LegalAddr_Id", "*", "LegalAddr", "Id", NativeType.String, false, true, false, false, 36);
			// LegalAddr lines pass 2000 as the trailing number, where the other two address blocks
			// pass 500 for their lines.
			this.AddField(table, "LegalAddr_Line1", "*", "LegalAddr", "Line1", NativeType.String, false, true, false, false, 2000);
			this.AddField(table, "LegalAddr_Line2", "*", "LegalAddr", "Line2", NativeType.String, false, true, false, false, 2000);
			this.AddField(table, "LegalAddr_Line3", "*", "LegalAddr", "Line3", NativeType.String, false, true, false, false, 2000);
			this.AddField(table, "LegalAddr_Line4", "*", "LegalAddr", "Line4", NativeType.String, false, true, false, false, 2000);
			this.AddField(table, "LegalAddr_Line5", "*", "LegalAddr", "Line5", NativeType.String, false, true, false, false, 2000);
			this.AddField(table, "LegalAddr_City", "*", "LegalAddr", "City", NativeType.String, false, true, false, false, 255);
			this.AddField(table, "LegalAddr_Country", "*", "LegalAddr", "Country", NativeType.String, false, true, false, false, 255);
			this.AddField(table, "LegalAddr_CountrySubDivisionCode", "*", "LegalAddr", "CountrySubDivisionCode", NativeType.String, false, true, false, false, 255);
			this.AddField(table, "LegalAddr_PostalCode", "*", "LegalAddr", "PostalCode", NativeType.String, false, true, false, false, 31);
			this.AddField(table, "LegalAddr_Note", "*", "LegalAddr", "Note", NativeType.String, false, true, false, false, 2000);
			this.AddField(table, "LegalAddr_Lat", "*", "LegalAddr", "Lat", NativeType.String, false, true, false, false, 100);
			this.AddField(table, "LegalAddr_Long", "*", "LegalAddr", "Long", NativeType.String, false, true, false, false, 100);
			this.AddField(table, "PrimaryPhone_FreeFormNumber", "*", "PrimaryPhone", "FreeFormNumber", NativeType.String, false, true, false, false, 21);
			this.AddField(table, "CompanyStartDate", "*", "", "", NativeType.Datetime, false, true, false, false, 0);
			// EmployerId uses the overload without group and path, unlike the "*"-grouped columns
			// around it.
			this.AddField(table, "EmployerId", NativeType.String, false, true, false, false, 36);
			// FiscalYearStartMonth passes 1000 as the trailing number and lists its months in
			// calendar order.
			field = this.AddField(table, "FiscalYearStartMonth", "*", "", "", NativeType.Enum, false, true, false, false, 1000);
			this.SetEnumValues(field, "January,February,March,April,May,June,July,August,September,October,November,December");
			this.AddField(table, "Country", "*", "", "", NativeType.String, false, true, false, false, 1000);
			this.AddField(table, "Email_Address", "*", "Email", "Address", NativeType.String, false, true, false, false, 100);
			// The column name ends in Address, but the property it reads under WebAddr is "URI".
			this.AddField(table, "WebAddr_Address", "*", "WebAddr", "URI", NativeType.String, false, true, false, false, 1000);
			this.AddField(table, "SupportedLanguages", "*", "", "", NativeType.String, false, true, false, false, 1000);
		}
	}
}
