/*
 * Defines the columns of QuickBooks transaction entities as table metadata. Each Build method
 * fetches a named table with GetTable and fills its columns, either inline or through a Populate
 * or Add helper. Each Configure*Lines method takes one entity name and creates two tables from it.
 * The first is a child table "<entity>LineItem", linked to its parent through the "Line" path. The
 * second is a complex type "<entity>LineItemType" that cannot be queried or changed, and each
 * table then receives the columns of its allowed line types. A parent's "Line" array column names
 * that complex type as its ArrayObject, so the names on both sides must stay in step.
 */
namespace Devart.Data.QuickBooks {
    using Devart.Connectivity;
    using System;
    using System.Data.Common;
    
    
    internal sealed partial class QuickBooksSchemaBuilder : Devart.Connectivity.ConnectivityContext {
        
        /// <summary>
        /// Adds the sales-receipt column set to the table it is given, so the caller decides which
        /// table receives it. The recurring or non-recurring state of that table changes the
        /// arguments passed for a few columns.
        /// </summary>
        private void PopulateSalesReceiptFields(RecurringTransactionTable table) {
                                // Both locals hold the same value, which is true only when the
                                // table is not recurring. They are passed as a pair only to
                                // TotalAmt and Balance. Every other long-form call here passes
                                // false, false in those two slots, so in a recurring table those
                                // columns get the same arguments as the rest.
                                bool notRecurring = !(table.IsRecurring());
                                bool alsoNotRecurring = !(table.IsRecurring());
                                // The true argument matches every full transaction table in this
                                // file. CreateLineEntity passes false when it adds Id columns to a
                                // child line table.
                                this.AddIdFields(table, true);
                                this.AddMetaDataFields(table);
                                // DocNumber and TxnDate use the short AddField overload. The last
                                // argument is a length: 21 for the document number and 0 for the
                                // date, which is the value used for non-string columns throughout.
                                this.AddField(table, "DocNumber", NativeType.String, false, false, 21);
                                this.AddField(table, "TxnDate", NativeType.Date, false, false, 0);
                                // Each reference object becomes two columns. The Id column reads
                                // the object's "value" member as NativeType.Reference, and the
                                // Name column reads its "name" member as NativeType.Attr. Here
                                // "DepartmentRef" is passed as both the second and the third
                                // argument.
                                this.AddField(table, "DepartmentRefId", "DepartmentRef", "DepartmentRef", "value", NativeType.Reference, false, false, false, false, 0);
                this.AddField(table, "DepartmentRefName", "DepartmentRef", "DepartmentRef", "name", NativeType.Attr, false, true, false, false, 0);
                                this.AddField(table, "CurrencyRefId", "CurrencyRef", "CurrencyRef", "value", NativeType.Reference, false, false, false, false, 0);
                // Unlike DepartmentRefName, the currency Name column passes false as its second
                // boolean.
                this.AddField(table, "CurrencyRefName", "CurrencyRef", "CurrencyRef", "name", NativeType.Attr, false, false, false, false, 0);
                                // ExchangeRate passes true as its second boolean and has no
                                // length.
                                this.AddField(table, "ExchangeRate", NativeType.Double, false, true, false, false, 0);
                                this.AddField(table, "PrivateNote", NativeType.String, false, false, false, false, 4000);
                                // The element type name is built from the table name. If
                                // GetTableName returns "SalesReceipt", ArrayObject becomes
                                // "SalesReceiptLineItemType". That is the name CreateLineEntity
                                // gives the complex type when called with "SalesReceipt" and
                                // isItemType true. SetElementType is then given the same string.
                                FieldDescriptor field = this.AddField(table, "Line", "*", "", "", NativeType.Array, true, false, false, false, 0);
                                field.ArrayObject = (table.GetTableName() + "LineItemType");
                                field.SetElementType(field.ArrayObject);
                                // LinkedTxn uses a fixed element type name instead of one built
                                // from the table name, so every table that adds it points at the
                                // same "LinkedTxn" type.
                                field = this.AddField(table, "LinkedTxn", "LinkedTxn", "", "", NativeType.Array, false, false, false, false, 0);
                                field.ArrayObject = "LinkedTxn";
                                field.SetElementType(field.ArrayObject);
                                // Nested objects are flattened into columns. The column name joins
                                // the parts with underscores, while the third argument keeps the
                                // dotted path. For example, "TxnTaxDetail_TxnTaxCodeRefId" reads
                                // "value" under "TxnTaxDetail.TxnTaxCodeRef".
                                this.AddField(table, "TxnTaxDetail_TxnTaxCodeRefId", "*", "TxnTaxDetail.TxnTaxCodeRef", "value", NativeType.Reference, false, false, false, false, 0);
                this.AddField(table, "TxnTaxDetail_TxnTaxCodeRefName", "*", "TxnTaxDetail.TxnTaxCodeRef", "name", NativeType.Attr, false, false, false, false, 0);
                                this.AddField(table, "TxnTaxDetail_TotalTax", "*", "TxnTaxDetail", "TotalTax", NativeType.Double, false, false, false, false, 0);
                                // The TaxLine array sits under the "TxnTaxDetail" path with member
                                // "TaxLine". Its element type is the fixed name "TaxLine", which
                                // is shared with PopulatePurchaseOrderFields.
                                field = this.AddField(table, "TxnTaxDetail_TaxLine", "*", "TxnTaxDetail", "TaxLine", NativeType.Array, false, false, false, false, 0);
                                field.ArrayObject = "TaxLine";
                                field.SetElementType(field.ArrayObject);
                                // The descriptor returned by AddField is kept so NotNullOnCreate
                                // can be set on it. Among the columns this method adds,
                                // CustomerRefId is the only one given that flag.
                                field = this.AddField(table, "CustomerRefId", "CustomerRef", "CustomerRef", "value", NativeType.Reference, false, false, false, false, 0);
                field.NotNullOnCreate = true;
                this.AddField(table, "CustomerRefName", "CustomerRef", "CustomerRef", "name", NativeType.Attr, false, true, false, false, 0);
                // CustomerMemo_Value reads the "value" member of "CustomerMemo" as a plain string
                // of length 1000, not as a reference.
                this.AddField(table, "CustomerMemo_Value", "CustomerMemo", "CustomerMemo", "value", NativeType.String, false, false, false, false, 1000);
                // The BillAddr block follows one length pattern: 36 for Id, 2000 for Line1 to
                // Line5 and Note, 255 for City, Country and CountrySubDivisionCode, 31 for
                // PostalCode, and 100 for Lat and Long. Only Id passes true as the second boolean.
                this.AddField(table, "BillAddr_Id", "*", "BillAddr", "Id", NativeType.String, false, true, false, false, 36);
                this.AddField(table, "BillAddr_Line1", "*", "BillAddr", "Line1", NativeType.String, false, false, false, false, 2000);
                                this.AddField(table, "BillAddr_Line2", "*", "BillAddr", "Line2", NativeType.String, false, false, false, false, 2000);
                                this.AddField(table, "BillAddr_Line3", "*", "BillAddr", "Line3", NativeType.String, false, false, false, false, 2000);
                                this.AddField(table, "BillAddr_Line4", "*", "BillAddr", "Line4", NativeType.String, false, false, false, false, 2000);
                                this.AddField(table, "BillAddr_Line5", "*", "BillAddr", "Line5", NativeType.String, false, false, false, false, 2000);
                                this.AddField(table, "BillAddr_City", "*", "BillAddr", "City", NativeType.String, false, false, false, false, 255);
                                this.AddField(table, "BillAddr_Country", "*", "BillAddr", "Country", NativeType.String, false, false, false, false, 255);
                                this.AddField(table, "BillAddr_CountrySubDivisionCode", "*", "BillAddr", "CountrySubDivisionCode", NativeType.String, false, false, false, false, 255);
                                this.AddField(table, "BillAddr_PostalCode", "*", "BillAddr", "PostalCode", NativeType.String, false, false, false, false, 31);
                                this.AddField(table, "BillAddr_Note", "*", "BillAddr", "Note", NativeType.String, false, false, false, false, 2000);
                                this.AddField(table, "BillAddr_Lat", "*", "BillAddr", "Lat", NativeType.String, false, false, false, false, 100);
                                this.AddField(table, "BillAddr_Long", "*", "BillAddr", "Long", NativeType.String, false, false, false, false, 100);
                // ShipAddr uses the same lengths as BillAddr. Here every ShipAddr column passes
                // true as its second boolean, where only BillAddr_Id does, so the two blocks are
                // not plain copies of each other.
                this.AddField(table, "ShipAddr_Id", "*", "ShipAddr", "Id", NativeType.String, false, true, false, false, 36);
                this.AddField(table, "ShipAddr_Line1", "*", "ShipAddr", "Line1", NativeType.String, false, true, false, false, 2000);
                                this.AddField(table, "ShipAddr_Line2", "*", "ShipAddr", "Line2", NativeType.String, false, true, false, false, 2000);
                                this.AddField(table, "ShipAddr_Line3", "*", "ShipAddr", "Line3", NativeType.String, false, true, false, false, 2000);
                                this.AddField(table, "ShipAddr_Line4", "*", "ShipAddr", "Line4", NativeType.String, false, true, false, false, 2000);
                                this.AddField(table, "ShipAddr_Line5", "*", "ShipAddr", "Line5", NativeType.String, false, true, false, false, 2000);
                                this.AddField(table, "ShipAddr_City", "*", "ShipAddr", "City", NativeType.String, false, true, false, false, 255);
                                this.AddField(table, "ShipAddr_Country", "*", "ShipAddr", "Country", NativeType.String, false, true, false, false, 255);
                                this.AddField(table, "ShipAddr_CountrySubDivisionCode", "*", "ShipAddr", "CountrySubDivisionCode", NativeType.String, false, true, false, false, 255);
                                this.AddField(table, "ShipAddr_PostalCode", "*", "ShipAddr", "PostalCode", NativeType.String, false, true, false, false, 31);
                                this.AddField(table, "ShipAddr_Note", "*", "ShipAddr", "Note", NativeType.String, false, true, false, false, 2000);
                                this.AddField(table, "ShipAddr_Lat", "*", "ShipAddr", "Lat", NativeType.String, false, true, false, false, 100);
                                this.AddField(table, "ShipAddr_Long", "*", "ShipAddr", "Long", NativeType.String, false, true, false, false, 100);
                                // ClassRef and ShipMethodRef repeat the Id and Name pattern, with
                                // the Name column passing true as its second boolean.
                                this.AddField(table, "ClassRefId", "ClassRef", "ClassRef", "value", NativeType.Reference, false, false, false, false, 0);
                this.AddField(table, "ClassRefName", "ClassRef", "ClassRef", "name", NativeType.Attr, false, true, false, false, 0);
                                this.AddField(table, "ShipMethodRefId", "ShipMethodRef", "ShipMethodRef", "value", NativeType.Reference, false, false, false, false, 0);
                this.AddField(table, "ShipMethodRefName", "ShipMethodRef", "ShipMethodRef", "name", NativeType.Attr, false, true, false, false, 0);
                                this.AddField(table, "ShipDate", NativeType.Date, false, false, false, false, 0);
                                // TrackingNum is limited to a length of 20.
                                this.AddField(table, "TrackingNum", NativeType.String, false, false, false, false, 20);
                                // In a non-recurring table this passes true, true in the two slots
                                // after the second boolean. In a recurring table it passes false,
                                // false.
                                this.AddField(table, "TotalAmt", NativeType.Double, false, true, notRecurring, alsoNotRecurring, 0);
                                // HomeTotalAmt uses "*" and empty path arguments, the same form
                                // used for the other top-level scalars written with the long
                                // overload here.
                                this.AddField(table, "HomeTotalAmt", "*", "", "", NativeType.Double, false, true, false, false, 0);
                                // Enum columns keep the descriptor AddField returns and pass it to
                                // SetEnumValues with a comma-separated list. For example,
                                // "NotSet,NeedToPrint,PrintComplete" gives three values. Enum
                                // columns here have a length of 50.
                                field = this.AddField(table, "PrintStatus", NativeType.Enum, false, false, false, false, 50);
                this.SetEnumValues(field, "NotSet,NeedToPrint,PrintComplete");
                                field = this.AddField(table, "EmailStatus", NativeType.Enum, false, false, false, false, 50);
                this.SetEnumValues(field, "NotSet,NeedToSend,EmailSent");
                // BillEmail_Address reads the "Address" member of the "BillEmail" object as a
                // string of up to 100 characters.
                this.AddField(table, "BillEmail_Address", "BillEmail", "BillEmail", "Address", NativeType.String, false, false, false, false, 100);
                // DeliveryInfo_DeliveryType allows the single value "Email".
                // DeliveryInfo_DeliveryTime is a Datetime rather than a Date column.
                field = this.AddField(table, "DeliveryInfo_DeliveryType", "*", "DeliveryInfo", "DeliveryType", NativeType.Enum, false, true, false, false, 50);
                this.SetEnumValues(field, "Email");
                this.AddField(table, "DeliveryInfo_DeliveryTime", "*", "DeliveryInfo", "DeliveryTime", NativeType.Datetime, false, true, false, false, 0);
                // Balance gets the same recurring-dependent pair as TotalAmt, so both columns
                // change arguments together when the table is recurring.
                this.AddField(table, "Balance", NativeType.Double, false, true, notRecurring, alsoNotRecurring, 0);
                // PaymentMethodRef passes "*" as its second argument, where the other reference
                // objects in this method repeat the object name.
                this.AddField(table, "PaymentMethodRefId", "*", "PaymentMethodRef", "value", NativeType.Reference, false, false, false, false, 0);
                this.AddField(table, "PaymentMethodRefName", "*", "PaymentMethodRef", "name", NativeType.Attr, false, true, false, false, 0);
                this.AddField(table, "PaymentRefNum", "*", "", "", NativeType.String, false, true, false, false, 100);
                // PaymentType uses the short overload with a length of 21. It allows four values:
                // Cash, Check, CreditCard and Other.
                field = this.AddField(table, "PaymentType", NativeType.Enum, false, false, 21);
                this.SetEnumValues(field, "Cash,Check,CreditCard,Other");
                field = this.AddField(table, "TxnSource", "*", "", "", NativeType.Enum, false, true, false, false, 50);
                this.SetEnumValues(field, "IntuitPayment");
                this.AddField(table, "ApplyTaxAfterDiscount", NativeType.Boolean, false, false, false, false, 0);
                // DepositToAccountRefId passes true as its first boolean. Among this method's
                // reference columns it is the only one that does; the Line array is the other
                // column here that passes true there.
                this.AddField(table, "DepositToAccountRefId", "DepositToAccountRef", "DepositToAccountRef", "value", NativeType.Reference, true, false, false, false, 0);
                this.AddField(table, "DepositToAccountRefName", "DepositToAccountRef", "DepositToAccountRef", "name", NativeType.Attr, false, true, false, false, 0);
                                // The same three-value GlobalTaxCalculation enum closes
                                // PopulateVendorCreditFields and PopulatePurchaseOrderFields too.
                                field = this.AddField(table, "GlobalTaxCalculation", "*", "", "", NativeType.Enum, false, false, false, false, 50);
                this.SetEnumValues(field, "TaxExcluded,TaxInclusive,NotApplicable");
            }
        
        /// <summary>
        /// Adds transfer columns to the given table. It adds no Line array, so no line entity is
        /// tied to this column set.
        /// </summary>
        private void PopulateTransferFields(RecurringTransactionTable table) {
                // Here the recurring-dependent pair reaches more columns than in the sales
                // receipt: TxnDate, both account Id columns, and both currency columns.
                bool notRecurring = !(table.IsRecurring());
                                bool alsoNotRecurring = !(table.IsRecurring());
                                this.AddIdFields(table, true);
                                this.AddMetaDataFields(table);
                // TxnDate uses the long overload here so it can receive the pair, where
                // PopulateSalesReceiptFields uses the short form.
                this.AddField(table, "TxnDate", NativeType.Date, false, false, notRecurring, alsoNotRecurring, 0);
                                this.AddField(table, "PrivateNote", NativeType.String, false, false, false, false, 4000);
                // FromAccountRefId and ToAccountRefId both pass true as their first boolean,
                // together with the recurring-dependent pair. Their Name columns pass neither.
                this.AddField(table, "FromAccountRefId", "FromAccountRef", "FromAccountRef", "value", NativeType.Reference, true, false, notRecurring, alsoNotRecurring, 0);
                this.AddField(table, "FromAccountRefName", "FromAccountRef", "FromAccountRef", "name", NativeType.Attr, false, true, false, false, 0);
                this.AddField(table, "ToAccountRefId", "ToAccountRef", "ToAccountRef", "value", NativeType.Reference, true, false, notRecurring, alsoNotRecurring, 0);
                this.AddField(table, "ToAccountRefName", "ToAccountRef", "ToAccountRef", "name", NativeType.Attr, false, true, false, false, 0);
                // Amount passes true as its first boolean, the same arguments CreateLineEntity
                // uses for the Amount column of line tables.
                this.AddField(table, "Amount", NativeType.Double, true, false, false, false, 0);
                                // This enum passes length 0, unlike the enums that pass 50
                                // elsewhere. It allows four values.
                                FieldDescriptor field = this.AddField(table, "TransactionLocationType", "*", "", "", NativeType.Enum, false, false, false, false, 0);
                this.SetEnumValues(field, "WithinFrance,FranceOverseas,OutsideFranceWithEU,OutsideEU");
                // Currency columns here pass "*" as the second argument instead of "CurrencyRef".
                // The Name column also receives the recurring-dependent pair.
                this.AddField(table, "CurrencyRefId", "*", "CurrencyRef", "value", NativeType.Reference, false, false, notRecurring, alsoNotRecurring, 0);
                this.AddField(table, "CurrencyRefName", "*", "CurrencyRef", "name", NativeType.Attr, false, true, notRecurring, alsoNotRecurring, 0);
            }
        
        /// <summary>
        /// Adds vendor-credit columns to the given table. The Line array points at a complex type
        /// named after the table, as in the sales receipt.
        /// </summary>
        private void PopulateVendorCreditFields(RecurringTransactionTable table) {
                bool notRecurring = !(table.IsRecurring());
                                bool alsoNotRecurring = !(table.IsRecurring());
                                this.AddIdFields(table, true);
                                this.AddMetaDataFields(table);
                // DocNumber and TxnDate receive the recurring-dependent pair here through the long
                // overload. Their length stays 21 and 0.
                this.AddField(table, "DocNumber", NativeType.String, false, false, notRecurring, alsoNotRecurring, 21);
                this.AddField(table, "TxnDate", NativeType.Date, false, false, notRecurring, alsoNotRecurring, 0);
                                this.AddField(table, "DepartmentRefId", "DepartmentRef", "DepartmentRef", "value", NativeType.Reference, false, false, false, false, 0);
                this.AddField(table, "DepartmentRefName", "DepartmentRef", "DepartmentRef", "name", NativeType.Attr, false, true, false, false, 0);
                                this.AddField(table, "CurrencyRefId", "CurrencyRef", "CurrencyRef", "value", NativeType.Reference, false, false, false, false, 0);
                this.AddField(table, "CurrencyRefName", "CurrencyRef", "CurrencyRef", "name", NativeType.Attr, false, false, false, false, 0);
                                this.AddField(table, "ExchangeRate", NativeType.Double, false, true, false, false, 0);
                                this.AddField(table, "PrivateNote", NativeType.String, false, false, false, false, 4000);
                                // The Line element type is derived from GetTableName plus
                                // "LineItemType", so it stays in step with CreateLineEntity called
                                // with isItemType true.
                                FieldDescriptor field = this.AddField(table, "Line", "*", "", "", NativeType.Array, true, false, false, false, 0);
                                field.ArrayObject = (table.GetTableName() + "LineItemType");
                                field.SetElementType(field.ArrayObject);
                                field = this.AddField(table, "LinkedTxn", "LinkedTxn", "", "", NativeType.Array, false, false, false, false, 0);
                                field.ArrayObject = "LinkedTxn";
                                field.SetElementType(field.ArrayObject);
                                // VendorRefId passes true as its first boolean plus the pair.
                                // APAccountRefId passes the pair with false first, and TotalAmt
                                // receives the pair too.
                                this.AddField(table, "VendorRefId", "VendorRef", "VendorRef", "value", NativeType.Reference, true, false, notRecurring, alsoNotRecurring, 0);
                this.AddField(table, "VendorRefName", "VendorRef", "VendorRef", "name", NativeType.Attr, false, true, false, false, 0);
                                this.AddField(table, "APAccountRefId", "APAccountRef", "APAccountRef", "value", NativeType.Reference, false, false, notRecurring, alsoNotRecurring, 0);
                this.AddField(table, "APAccountRefName", "APAccountRef", "APAccountRef", "name", NativeType.Attr, false, true, false, false, 0);
                                this.AddField(table, "TotalAmt", NativeType.Double, false, true, notRecurring, alsoNotRecurring, 0);
                                field = this.AddField(table, "GlobalTaxCalculation", "*", "", "", NativeType.Enum, false, false, false, false, 50);
                this.SetEnumValues(field, "TaxExcluded,TaxInclusive,NotApplicable");
            }
        
        /// <summary>
        /// Adds purchase-order columns to the given table. Its line array, tax detail and currency
        /// columns follow the sales-receipt layout, with a vendor address in place of billing
        /// columns.
        /// </summary>
        private void PopulatePurchaseOrderFields(RecurringTransactionTable table) {
                                bool notRecurring = !(table.IsRecurring());
                                bool alsoNotRecurring = !(table.IsRecurring());
                                this.AddIdFields(table, true);
                                this.AddMetaDataFields(table);
                                // DocNumber and TxnDate use the short overload, so only TotalAmt
                                // receives the recurring-dependent pair in this method.
                                this.AddField(table, "DocNumber", NativeType.String, false, false, 21);
                                this.AddField(table, "TxnDate", NativeType.Date, false, false, 0);
                                this.AddField(table, "PrivateNote", NativeType.String, false, false, false, false, 4000);
                                // The Line array passes "Line" as its second argument, where the
                                // sales-receipt and vendor-credit versions pass "*". The element
                                // type is still derived from the table name.
                                FieldDescriptor field = this.AddField(table, "Line", "Line", "", "", NativeType.Array, true, false, false, false, 0);
                                field.ArrayObject = (table.GetTableName() + "LineItemType");
                                field.SetElementType(field.ArrayObject);
                                field = this.AddField(table, "LinkedTxn", "LinkedTxn", "", "", NativeType.Array, false, false, false, false, 0);
                                field.ArrayObject = "LinkedTxn";
                                field.SetElementType(field.ArrayObject);
                                this.AddField(table, "TxnTaxDetail_TxnTaxCodeRefId", "*", "TxnTaxDetail.TxnTaxCodeRef", "value", NativeType.Reference, false, false, false, false, 0);
                this.AddField(table, "TxnTaxDetail_TxnTaxCodeRefName", "*", "TxnTaxDetail.TxnTaxCodeRef", "name", NativeType.Attr, false, false, false, false, 0);
                                this.AddField(table, "TxnTaxDetail_TotalTax", "*", "TxnTaxDetail", "TotalTax", NativeType.Double, false, false, false, false, 0);
                                // TaxLine is the same shared element type used by
                                // PopulateSalesReceiptFields.
                                field = this.AddField(table, "TxnTaxDetail_TaxLine", "*", "TxnTaxDetail", "TaxLine", NativeType.Array, false, false, false, false, 0);
                                field.ArrayObject = "TaxLine";
                                field.SetElementType(field.ArrayObject);
                                this.AddField(table, "VendorRefId", "VendorRef", "VendorRef", "value", NativeType.Reference, false, false, false, false, 0);
                this.AddField(table, "VendorRefName", "VendorRef", "VendorRef", "name", NativeType.Attr, false, true, false, false, 0);
                                // APAccountRefId passes true as its first boolean and no
                                // recurring-dependent pair, the reverse of
                                // PopulateVendorCreditFields.
                                field = this.AddField(table, "APAccountRefId", "APAccountRef", "APAccountRef", "value", NativeType.Reference, true, false, false, false, 0);
                this.AddField(table, "APAccountRefName", "APAccountRef", "APAccountRef", "name", NativeType.Attr, false, true, false, false, 0);
                this.AddField(table, "TotalAmt", NativeType.Double, false, true, notRecurring, alsoNotRecurring, 0);
                this.AddField(table, "ClassRefId", "ClassRef", "ClassRef", "value", NativeType.Reference, false, false, false, false, 0);
                this.AddField(table, "ClassRefName", "ClassRef", "ClassRef", "name", NativeType.Attr, false, true, false, false, 0);
                // SalesTermRef repeats the Id and Name pattern. DueDate then uses an overload that
                // takes "*" paths, one boolean and a length.
                this.AddField(table, "SalesTermRefId", "SalesTermRef", "SalesTermRef", "value", NativeType.Reference, false, false, false, false, 0);
                this.AddField(table, "SalesTermRefName", "SalesTermRef", "SalesTermRef", "name", NativeType.Attr, false, true, false, false, 0);
                this.AddField(table, "DueDate", "*", "", "", NativeType.Date, false, 0);
                // VendorAddr uses the same lengths as BillAddr: 36, 2000, 255, 31 and 100. Only
                // its Id column passes true as the second boolean.
                this.AddField(table, "VendorAddr_Id", "*", "VendorAddr", "Id", NativeType.String, false, true, false, false, 36);
                this.AddField(table, "VendorAddr_Line1", "*", "VendorAddr", "Line1", NativeType.String, false, false, false, false, 2000);
                                this.AddField(table, "VendorAddr_Line2", "*", "VendorAddr", "Line2", NativeType.String, false, false, false, false, 2000);
                                this.AddField(table, "VendorAddr_Line3", "*", "VendorAddr", "Line3", NativeType.String, false, false, false, false, 2000);
                                this.AddField(table, "VendorAddr_Line4", "*", "VendorAddr", "Line4", NativeType.String, false, false, false, false, 2000);
                                this.AddField(table, "VendorAddr_Line5", "*", "VendorAddr", "Line5", NativeType.String, false, false, false, false, 2000);
                                this.AddField(table, "VendorAddr_City", "*", "VendorAddr", "City", NativeType.String, false, false, false, false, 255);
                                this.AddField(table, "VendorAddr_Country", "*", "VendorAddr", "Country", NativeType.String, false, false, false, false, 255);
                                this.AddField(table, "VendorAddr_CountrySubDivisionCode", "*", "VendorAddr", "CountrySubDivisionCode", NativeType.String, false, false, false, false, 255);
                                this.AddField(table, "VendorAddr_PostalCode", "*", "VendorAddr", "PostalCode", NativeType.String, false, false, false, false, 31);
                                this.AddField(table, "VendorAddr_Note", "*", "VendorAddr", "Note", NativeType.String, false, false, false, false, 2000);
                                this.AddField(table, "VendorAddr_Lat", "*", "VendorAddr", "Lat", NativeType.String, false, false, false, false, 100);
                                this.AddField(table, "VendorAddr_Long", "*", "VendorAddr", "Long", NativeType.String, false, false, false, false, 100);
                // In this method only ShipAddr_Id passes true as the second boolean. The sales
                // receipt passes true for all ShipAddr columns.
                this.AddField(table, "ShipAddr_Id", "*", "ShipAddr", "Id", NativeType.String, false, true, false, false, 36);
                this.AddField(table, "ShipAddr_Line1", "*", "ShipAddr", "Line1", NativeType.String, false, false, false, false, 2000);
                                this.AddField(table, "ShipAddr_Line2", "*", "ShipAddr", "Line2", NativeType.String, false, false, false, false, 2000);
                                this.AddField(table, "ShipAddr_Line3", "*", "ShipAddr", "Line3", NativeType.String, false, false, false, false, 2000);
                                this.AddField(table, "ShipAddr_Line4", "*", "ShipAddr", "Line4", NativeType.String, false, false, false, false, 2000);
                                this.AddField(table, "ShipAddr_Line5", "*", "ShipAddr", "Line5", NativeType.String, false, false, false, false, 2000);
                                this.AddField(table, "ShipAddr_City", "*", "ShipAddr", "City", NativeType.String, false, false, false, false, 255);
                                this.AddField(table, "ShipAddr_Country", "*", "ShipAddr", "Country", NativeType.String, false, false, false, false, 255);
                                this.AddField(table, "ShipAddr_CountrySubDivisionCode", "*", "ShipAddr", "CountrySubDivisionCode", NativeType.String, false, false, false, false, 255);
                                this.AddField(table, "ShipAddr_PostalCode", "*", "ShipAddr", "PostalCode", NativeType.String, false, false, false, false, 31);
                                this.AddField(table, "ShipAddr_Note", "*", "ShipAddr", "Note", NativeType.String, false, false, false, false, 2000);
                                this.AddField(table, "ShipAddr_Lat", "*", "ShipAddr", "Lat", NativeType.String, false, false, false, false, 100);
                                this.AddField(table, "ShipAddr_Long", "*", "ShipAddr", "Long", NativeType.String, false, false, false, false, 100);
                // ShipMethodRef passes "*" as its second argument here, while the sales receipt
                // passes "ShipMethodRef".
                this.AddField(table, "ShipMethodRefId", "*", "ShipMethodRef", "value", NativeType.Reference, false, false, false, false, 0);
                this.AddField(table, "ShipMethodRefName", "*", "ShipMethodRef", "name", NativeType.Attr, false, true, false, false, 0);
                                // POStatus passes true as its second boolean and length 0. It
                                // allows two values, Open and Closed.
                                field = this.AddField(table, "POStatus", "*", "", "", NativeType.Enum, false, true, false, false, 0);
                this.SetEnumValues(field, "Open,Closed");
                                // TaxCodeRef is a top-level reference that reads "value" and
                                // "name" under "TaxCodeRef", separate from the TxnTaxCodeRef
                                // inside TxnTaxDetail.
                                this.AddField(table, "TaxCodeRefId", "*", "TaxCodeRef", "value", NativeType.Reference, false, false, false, false, 0);
                this.AddField(table, "TaxCodeRefName", "*", "TaxCodeRef", "name", NativeType.Attr, false, true, false, false, 0);
                this.AddField(table, "CurrencyRefId", "CurrencyRef", "CurrencyRef", "value", NativeType.Reference, false, false, false, false, 0);
                this.AddField(table, "CurrencyRefName", "CurrencyRef", "CurrencyRef", "name", NativeType.Attr, false, false, false, false, 0);
                this.AddField(table, "ExchangeRate", NativeType.Double, false, true, false, false, 0);
                field = this.AddField(table, "GlobalTaxCalculation", "*", "", "", NativeType.Enum, false, false, false, false, 50);
                this.SetEnumValues(field, "TaxExcluded,TaxInclusive,NotApplicable");
            }

        /// <summary>
        /// Fetches the table named "Bill" and passes it to BuildBillSchema, which supplies its
        /// columns.
        /// </summary>
        private void BuildBill() {
                                RecurringTransactionTable table = this.GetTable("Bill");
                                this.BuildBillSchema(table);
            }
        
        /// <summary>
        /// Builds both line tables for the entity with the two expense line types. For "Bill" this
        /// creates "BillLineItem", a child table of "Bill" at path "Line", and then the complex
        /// type "BillLineItemType".
        /// </summary>
        private void ConfigureBillLines(string entityName) {
                RecurringTransactionTable table = this.CreateLineEntityWithDescription(entityName, false);
                this.AddLineFields(table, new Devart.Data.QuickBooks.LineType[] {
                        Devart.Data.QuickBooks.LineType.ItemBasedExpenseLine,
                        Devart.Data.QuickBooks.LineType.AccountBasedExpenseLine});
                                // The same line-type list is passed again so the complex type
                                // exposes the same columns as the child table.
                                table = this.CreateLineEntityWithDescription(entityName, true);
                this.AddLineFields(table, new Devart.Data.QuickBooks.LineType[] {
                        Devart.Data.QuickBooks.LineType.ItemBasedExpenseLine,
                        Devart.Data.QuickBooks.LineType.AccountBasedExpenseLine});
            }
        
        /// <summary>
        /// Builds the bill-payment columns inline, without a Populate helper and without
        /// recurring-dependent flags. DocNumber, TxnDate and TotalAmt use the short overloads.
        /// </summary>
        private void BuildBillPayment() {
                                RecurringTransactionTable table = this.GetTable("BillPayment");
                                this.AddIdFields(table, true);
                                this.AddMetaDataFields(table);
                                this.AddField(table, "DocNumber", NativeType.String, false, 21);
                                this.AddField(table, "TxnDate", NativeType.Date, false, 0);
                                this.AddField(table, "DepartmentRefId", "DepartmentRef", "DepartmentRef", "value", NativeType.Reference, false, false, false, false, 0);
                this.AddField(table, "DepartmentRefName", "DepartmentRef", "DepartmentRef", "name", NativeType.Attr, false, true, false, false, 0);
                                this.AddField(table, "CurrencyRefId", "CurrencyRef", "CurrencyRef", "value", NativeType.Reference, false, false, false, false, 0);
                this.AddField(table, "CurrencyRefName", "CurrencyRef", "CurrencyRef", "name", NativeType.Attr, false, false, false, false, 0);
                                this.AddField(table, "ExchangeRate", NativeType.Double, false, true, false, false, 0);
                                this.AddField(table, "PrivateNote", NativeType.String, false, false, false, false, 4000);
                                // The element type name is fixed as "BillPaymentLineItemType"
                                // rather than derived from GetTableName. It matches the complex
                                // type ConfigureBillPaymentLines builds when given "BillPayment".
                                // SetRequired(true) is applied to the descriptor after it is
                                // added.
                                FieldDescriptor field = this.AddField(table, "Line", "Line", "", "", NativeType.Array, true, false, false, false, 0);
                                field.ArrayObject = "BillPaymentLineItemType";
                                field.SetElementType(field.ArrayObject);
                                field.SetRequired(true);
                                // VendorRefId uses an overload with a single boolean, passed as
                                // true, and a length of 0.
                                field = this.AddField(table, "VendorRefId", "VendorRef", "VendorRef", "value", NativeType.Reference, true, 0);
                this.AddField(table, "VendorRefName", "VendorRef", "VendorRef", "name", NativeType.Attr, false, true, false, false, 0);
                                this.AddField(table, "APAccountRefId", "APAccountRef", "APAccountRef", "value", NativeType.Reference, false, false, false, false, 0);
                this.AddField(table, "APAccountRefName", "APAccountRef", "APAccountRef", "name", NativeType.Attr, false, true, false, false, 0);
                                // PayType passes true in both of its first two booleans and allows
                                // Check or CreditCard. It is followed by column groups under the
                                // "CheckPayment" and "CreditCardPayment" paths.
                                field = this.AddField(table, "PayType", "*", "", "", NativeType.Enum, true, true, false, false, 50);
                this.SetEnumValues(field, "Check,CreditCard");
                                // Two-level paths such as "CheckPayment.BankAccountRef" are
                                // flattened into column names like CheckPayment_BankAccountRefId,
                                // as with TxnTaxDetail.
                                this.AddField(table, "CheckPayment_BankAccountRefId", "*", "CheckPayment.BankAccountRef", "value", NativeType.Reference, false, false, false, false, 0);
                this.AddField(table, "CheckPayment_BankAccountRefName", "*", "CheckPayment.BankAccountRef", "name", NativeType.Attr, false, true, false, false, 0);
                                field = this.AddField(table, "CheckPayment_PrintStatus", "*", "CheckPayment", "PrintStatus", NativeType.Enum, false, false, false, false, 50);
                this.SetEnumValues(field, "NotSet,NeedToPrint,PrintComplete");
                this.AddField(table, "CreditCardPayment_CCAccountRefId", "*", "CreditCardPayment.CCAccountRef", "value", NativeType.Reference, false, false, false, false, 0);
                this.AddField(table, "CreditCardPayment_CCAccountRefName", "*", "CreditCardPayment.CCAccountRef", "name", NativeType.Attr, false, true, false, false, 0);
                // TotalAmt uses the short overload with true as its boolean. ProcessBillPayment
                // passes true as its second boolean.
                this.AddField(table, "TotalAmt", NativeType.Double, true, 0);
                this.AddField(table, "ProcessBillPayment", "*", "", "", NativeType.Boolean, false, true, false, false, 0);
            }

        /// <summary>
        /// Passes withId false, so neither table gets an Id column and the child table gets no
        /// LineId. It also calls CreateLineEntity directly, so no LineNum or Description columns
        /// are added. Both tables receive only LineLinkedTxn fields, on top of the hidden parent Id
        /// column (child table only) and Amount.
        /// </summary>
        private void ConfigureBillPaymentLines(string entityName) {
                RecurringTransactionTable table = this.CreateLineEntity(entityName, false, false);
                this.AddLineFields(table, new Devart.Data.QuickBooks.LineType[] {
                        Devart.Data.QuickBooks.LineType.LineLinkedTxn});
                                // Second call, with isItemType true, builds "<entity>LineItemType"
                                // with the same settings.
                                table = this.CreateLineEntity(entityName, true, false);
                this.AddLineFields(table, new Devart.Data.QuickBooks.LineType[] {
                        Devart.Data.QuickBooks.LineType.LineLinkedTxn});
            }
        
        /// <summary>
        /// Fetches the "CreditMemo" table and fills it through PopulateCreditMemoFields.
        /// </summary>
        private void BuildCreditMemo() {
                                RecurringTransactionTable table = this.GetTable("CreditMemo");
                                this.PopulateCreditMemoFields(table);
            }
        
        /// <summary>
        /// Credit memo lines accept five sales line types. Both tables get LineNum and Description
        /// through CreateLineEntityWithDescription.
        /// </summary>
        private void ConfigureCreditMemoLines(string entityName) {
                RecurringTransactionTable table = this.CreateLineEntityWithDescription(entityName, false);
                this.AddLineFields(table, new Devart.Data.QuickBooks.LineType[] {
                        Devart.Data.QuickBooks.LineType.SalesItemLine,
                        Devart.Data.QuickBooks.LineType.GroupLine,
                        Devart.Data.QuickBooks.LineType.DescriptionOnlyLine,
                        Devart.Data.QuickBooks.LineType.DiscountLine,
                        Devart.Data.QuickBooks.LineType.SubTotalLine});
                                table = this.CreateLineEntityWithDescription(entityName, true);
                this.AddLineFields(table, new Devart.Data.QuickBooks.LineType[] {
                        Devart.Data.QuickBooks.LineType.SalesItemLine,
                        Devart.Data.QuickBooks.LineType.GroupLine,
                        Devart.Data.QuickBooks.LineType.DescriptionOnlyLine,
                        Devart.Data.QuickBooks.LineType.DiscountLine,
                        Devart.Data.QuickBooks.LineType.SubTotalLine});
            }
        
        /// <summary>
        /// Fetches the "Deposit" table and fills it through PopulateDepositFields.
        /// </summary>
        private void BuildDeposit() {
                                RecurringTransactionTable table = this.GetTable("Deposit");
                                this.PopulateDepositFields(table);
            }
        
        /// <summary>
        /// Deposit lines combine LineLinkedTxn and DepositLine fields. The list is repeated for the
        /// complex type.
        /// </summary>
        private void ConfigureDepositLines(string entityName) {
                RecurringTransactionTable table = this.CreateLineEntityWithDescription(entityName, false);
                this.AddLineFields(table, new Devart.Data.QuickBooks.LineType[] {
                        Devart.Data.QuickBooks.LineType.LineLinkedTxn,
                        Devart.Data.QuickBooks.LineType.DepositLine});
                                table = this.CreateLineEntityWithDescription(entityName, true);
                this.AddLineFields(table, new Devart.Data.QuickBooks.LineType[] {
                        Devart.Data.QuickBooks.LineType.LineLinkedTxn,
                        Devart.Data.QuickBooks.LineType.DepositLine});
            }
        
        /// <summary>
        /// Creates or fetches one line table and sets it up. With isItemType true it is the complex
        /// type "&lt;entity&gt;LineItemType"; otherwise it is the child table
        /// "&lt;entity&gt;LineItem" under the parent entity. Id columns are added only when withId
        /// is true, the child table also gets hidden link columns, and every result gets a required
        /// Amount column. The table is returned so callers can add LineNum, Description and
        /// line-type fields.
        /// </summary>
        private RecurringTransactionTable CreateLineEntity(string entityName, bool isItemType, bool withId = true) {
            RecurringTransactionTable table;
            if (isItemType) {
                // The complex type has all four operations turned off and is marked as a complex
                // type. It is only a shape that the parent's Line array refers to.
                table = this.GetTable((entityName + "LineItemType"));
                table.SetQueryable(false);
                table.SetInsertable(false);
                table.SetUpdatable(false);
                table.SetDeletable(false);
                table.SetIsComplexType(true);
            }
            else {
                // The child table is tied to its parent by SetParentTableName(entityName) and
                // SetParentPath("Line"). For "Invoice" that means rows of "InvoiceLineItem" come
                // from the "Line" array of "Invoice", the column the Populate and Add methods
                // create.
                table = this.GetTable((entityName + "LineItem"));
                table.SetInsertable(false);
                table.SetInsertable(false);
                table.SetUpdatable(false);
                table.SetDeletable(false);
                table.SetIsChildTable(true);
                table.SetParentTableName(entityName);
                table.SetParentPath("Line");
            }
            // With withId false, as in ConfigureBillPaymentLines, both Id branches are skipped
            // entirely.
            if (withId) {
                if (isItemType) {
                    // The complex type builds its Id column by hand rather than through
                    // AddIdFields. It uses ordinal 1, the string database type from ToDbType, not
                    // read-only, primary key, required, and length 36.
                    FieldDescriptor idField = ((FieldDescriptor)(table.AddColumn("Id")));
                    idField.ApiName = "Id";
                    idField.SetOrdinal(1);
                    idField.SetDbType(ToDbType(NativeType.String));
                    idField.SetReadOnly(false);
                    idField.SetPrimaryKey(true);
                    idField.SetRequired(true);
                    idField.SetLength(36);
                }
                else {
                    // The child table reuses AddIdFields with false. It then looks up the column
                    // it created by the exact name "Id", widens it to length 73, and marks it as a
                    // surrogate key. That lookup depends on AddIdFields naming the column "Id".
                    this.AddIdFields(table, false);
                    FieldDescriptor idField = ((FieldDescriptor)(table.FindColumn("Id")));
                    idField.SetLength(73);
                    idField.SurrogateKey = true;
                }
            }
            if (!isItemType) {
                // The parent link column is named after the entity, for example "InvoiceId" for
                // "Invoice". It is length 36, passes true in all three trailing booleans, is
                // hidden, and is flagged IsParentId.
                FieldDescriptor parentIdField = this.AddField(table, (entityName + "Id"), NativeType.String, false, true, true, true, 36);
                parentIdField.SetHidden(true);
                parentIdField.IsParentId = true;
                if (withId) {
                    // LineId exists only when withId is true. It is hidden and its DmlApiName is
                    // "Id", so its DML name differs from its column name while the table's own Id
                    // column stays the surrogate key.
                    FieldDescriptor lineIdField = this.AddField(table, "LineId", NativeType.String, false, true, false, false, 36);
                    lineIdField.SetHidden(true);
                    lineIdField.DmlApiName = "Id";
                }
            }
            // Every line table gets a required Amount column as the last step, whichever branch
            // ran and whatever withId is.
            this.AddField(table, "Amount", NativeType.Double, true, false, false, false, 0).SetRequired(true);
            return table;
        }
        
        /// <summary>
        /// Calls CreateLineEntity with withId always true, then adds LineNum as a double and
        /// Description as a 4000-character string. Every Configure*Lines method in this file except
        /// ConfigureBillPaymentLines uses it, so those tables all carry Id columns.
        /// </summary>
        private RecurringTransactionTable CreateLineEntityWithDescription(string entityName, bool isItemType = false) {
            RecurringTransactionTable table = this.CreateLineEntity(entityName, isItemType, true);
            this.AddField(table, "LineNum", NativeType.Double, false, false, false, false, 0);
            this.AddField(table, "Description", NativeType.String, false, false, false, false, 4000);
            return table;
        }
        
        /// <summary>
        /// Fetches the "Estimate" table and fills it through AddEstimateColumns.
        /// </summary>
        private void BuildEstimate() {
                                RecurringTransactionTable table = this.GetTable("Estimate");
                                this.AddEstimateColumns(table);
            }
        
        /// <summary>
        /// Estimate lines accept the same five sales line types as credit memo lines.
        /// </summary>
        private void ConfigureEstimateLines(string entityName) {
                RecurringTransactionTable table = this.CreateLineEntityWithDescription(entityName, false);
                this.AddLineFields(table, new Devart.Data.QuickBooks.LineType[] {
                        Devart.Data.QuickBooks.LineType.SalesItemLine,
                        Devart.Data.QuickBooks.LineType.GroupLine,
                        Devart.Data.QuickBooks.LineType.DescriptionOnlyLine,
                        Devart.Data.QuickBooks.LineType.DiscountLine,
                        Devart.Data.QuickBooks.LineType.SubTotalLine});
                                table = this.CreateLineEntityWithDescription(entityName, true);
                this.AddLineFields(table, new Devart.Data.QuickBooks.LineType[] {
                        Devart.Data.QuickBooks.LineType.SalesItemLine,
                        Devart.Data.QuickBooks.LineType.GroupLine,
                        Devart.Data.QuickBooks.LineType.DescriptionOnlyLine,
                        Devart.Data.QuickBooks.LineType.DiscountLine,
                        Devart.Data.QuickBooks.LineType.SubTotalLine});
            }
        
        /// <summary>
        /// Fetches the "Invoice" table and fills it through AddInvoiceColumns.
        /// </summary>
        private void BuildInvoice() {
                                RecurringTransactionTable table = this.GetTable("Invoice");
                                this.AddInvoiceColumns(table);
            }
        
        /// <summary>
        /// Invoice lines take the five sales line types plus LineLinkedTxn, six in all. The list is
        /// passed identically to the child table and the complex type.
        /// </summary>
        private void ConfigureInvoiceLines(string entityName) {
                RecurringTransactionTable table = this.CreateLineEntityWithDescription(entityName, false);
                this.AddLineFields(table, new Devart.Data.QuickBooks.LineType[] {
                        Devart.Data.QuickBooks.LineType.SalesItemLine,
                        Devart.Data.QuickBooks.LineType.GroupLine,
                        Devart.Data.QuickBooks.LineType.DescriptionOnlyLine,
                        Devart.Data.QuickBooks.LineType.DiscountLine,
                        Devart.Data.QuickBooks.LineType.SubTotalLine,
                        Devart.Data.QuickBooks.LineType.LineLinkedTxn});
                                table = this.CreateLineEntityWithDescription(entityName, true);
                this.AddLineFields(table, new Devart.Data.QuickBooks.LineType[] {
                        Devart.Data.QuickBooks.LineType.SalesItemLine,
                        Devart.Data.QuickBooks.LineType.GroupLine,
                        Devart.Data.QuickBooks.LineType.DescriptionOnlyLine,
                        Devart.Data.QuickBooks.LineType.DiscountLine,
                        Devart.Data.QuickBooks.LineType.SubTotalLine,
                        Devart.Data.QuickBooks.LineType.LineLinkedTxn});
            }
        
        /// <summary>
        /// Fetches the "JournalEntry" table and fills it through AddJournalEntryColumns.
        /// </summary>
        private void BuildJournalEntry() {
                                RecurringTransactionTable table = this.GetTable("JournalEntry");
                                this.AddJournalEntryColumns(table);
            }
        
        /// <summary>
        /// Journal entry lines combine JournalEntryLine and DescriptionOnlyLine fields. As
        /// elsewhere, the child table is built first and the complex type second.
        /// </summary>
        private void ConfigureJournalEntryLines(string entityName) {
                RecurringTransactionTable table = this.CreateLineEntityWithDescription(entityName, false);
                this.AddLineFields(table, new Devart.Data.QuickBooks.LineType[] {
                        Devart.Data.QuickBooks.LineType.JournalEntryLine,
                        Devart.Data.QuickBooks.LineType.DescriptionOnlyLine});
                                table = this.CreateLineEntityWithDescription(entityName, true);
                this.AddLineFields(table, new Devart.Data.QuickBooks.LineType[] {
                        Devart.Data.QuickBooks.LineType.JournalEntryLine,
                        Devart.Data.QuickBooks.LineType.DescriptionOnlyLine});
            }
    }
}
