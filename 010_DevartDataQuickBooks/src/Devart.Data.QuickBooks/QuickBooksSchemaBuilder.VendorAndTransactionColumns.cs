/*
 * Defines the columns of the vendor table and of four transaction tables by calling the shared
 * AddField, AddIdFields and AddMetaDataFields helpers on a RecurringTransactionTable.
 * BuildVendorSchema looks its table up by name, while the four transaction builders take a table
 * from the caller. Each transaction builder derives two nullability flags from
 * table.IsRecurring(), so one method can describe both a recurring and a non-recurring table, and
 * only the columns that receive those flags differ. Nested objects are flattened into columns
 * whose names join the object path and property with an underscore. Each reference becomes an
 * Id/Name pair, and repeating parts become Array columns tied to a registered array object name.
 */
using System;
using Devart.Connectivity;

namespace Devart.Data.QuickBooks
{
  internal sealed partial class QuickBooksSchemaBuilder : ConnectivityContext
  {
    /// <summary>
    /// Fetches the Vendor table by name instead of taking it as a parameter. Unlike the transaction
    /// builders it computes no IsRecurring flags, so every column here is declared the same way
    /// whatever the table's recurring state. SetHasActiveFlag(true) is paired with AddActiveField
    /// below, so the flag and its column are set up in the same pass.
    /// </summary>
    private void BuildVendorSchema()
    {
      RecurringTransactionTable table = GetTable("Vendor");
      table.SetHasActiveFlag(true);
      // Id and metadata columns go in before any entity-specific column. Every builder in this
      // file keeps that order and passes true to AddIdFields.
      AddIdFields(table, true);
      AddMetaDataFields(table);
      AddActiveField(table);

      // Title and Suffix use the long AddField overload with four false flags and a size of 16,
      // while the name parts use the short overload with a size of 100. Across the file the
      // trailing number is a positive size for string and enum columns and 0 for dates, numbers,
      // booleans, references and attributes.
      AddField(table, "Title", NativeType.String, false, false, false, false, 16);
      AddField(table, "GivenName", NativeType.String, false, 100);
      AddField(table, "MiddleName", NativeType.String, false, 100);
      AddField(table, "FamilyName", NativeType.String, false, 100);
      AddField(table, "Suffix", NativeType.String, false, false, false, false, 16);
      AddField(table, "CompanyName", NativeType.String, false, 100);
      // DisplayName is the only column in this method passed true as the first flag, and the only
      // one made sortable, via SetSortable on the returned descriptor.
      AddField(table, "DisplayName", NativeType.String, true, 500).SetSortable(true);
      AddField(table, "PrintOnCheckName", NativeType.String, false, 110);
      // Phone, email and web columns flatten single-property child objects: the column name is the
      // parent and the property joined by an underscore. For example, PrimaryPhone_FreeFormNumber
      // maps to object PrimaryPhone, property FreeFormNumber. Here the parent name is repeated in
      // the second argument rather than given as "*".
      AddField(table, "PrimaryPhone_FreeFormNumber", "PrimaryPhone", "PrimaryPhone", "FreeFormNumber", NativeType.String, false, false, false, false, 30);
      AddField(table, "AlternatePhone_FreeFormNumber", "AlternatePhone", "AlternatePhone", "FreeFormNumber", NativeType.String, false, false, false, false, 30);
      AddField(table, "Mobile_FreeFormNumber", "Mobile", "Mobile", "FreeFormNumber", NativeType.String, false, false, false, false, 30);
      AddField(table, "Fax_FreeFormNumber", "Fax", "Fax", "FreeFormNumber", NativeType.String, false, false, false, false, 30);
      AddField(table, "PrimaryEmailAddr_Address", "PrimaryEmailAddr", "PrimaryEmailAddr", "Address", NativeType.String, false, false, false, false, 100);
      AddField(table, "WebAddr_URI", "WebAddr", "WebAddr", "URI", NativeType.String, false, false, false, false, 1000);

      // The billing address is flattened into thirteen columns that pass "*" as the second
      // argument and BillAddr as the path. Only BillAddr_Id passes true in the second flag
      // position, and its size of 36 is much smaller than the 2000 used for the free-text lines.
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

      AddField(table, "TaxIdentifier", NativeType.String, false, false, false, false, 20);
      // Each reference is split into two columns read from the same parent: a Reference column for
      // its value and an Attr column for its name. For example, TermRef yields TermRefId from
      // value and TermRefName from name. The name column passes true in the second flag position,
      // as many Attr columns in this file do.
      AddField(table, "TermRefId", "TermRef", "TermRef", "value", NativeType.Reference, false, false, false, false, 0);
      AddField(table, "TermRefName", "TermRef", "TermRef", "name", NativeType.Attr, false, true, false, false, 0);
      // Balance is marked not insertable through SetInsertable(false) on the returned descriptor,
      // so that setting lives on the field object rather than in the AddField arguments.
      AddField(table, "Balance", NativeType.Double, false, 0).SetInsertable(false);
      AddField(table, "AcctNum", NativeType.String, false, false, false, false, 100);
      AddField(table, "Vendor1099", NativeType.Boolean, false, false, false, false, 0);
      // CurrencyRefName here passes true in the second flag position, whereas the transaction
      // builders below pass false for the same column.
      AddField(table, "CurrencyRefId", "CurrencyRef", "CurrencyRef", "value", NativeType.Reference, false, false, false, false, 0);
      AddField(table, "CurrencyRefName", "CurrencyRef", "CurrencyRef", "name", NativeType.Attr, false, true, false, false, 0);
    }
    
    /// <summary>
    /// Builds the bill columns on a table supplied by the caller, so the same layout can be applied
    /// to more than one table. For a non-recurring table both flags are true; for a recurring one
    /// both are false. Only DocNumber, VendorRefId, APAccountRefId, TotalAmt, SalesTermRefId and
    /// Balance receive them, so only those columns change between the two.
    /// </summary>
    private void BuildBillSchema(RecurringTransactionTable table)
    {
      // Both flags come from the same expression, so within this method they always hold equal
      // values. They are passed side by side to the columns that take them.
      bool nullable = !table.IsRecurring();
      bool nullableSimpleType = !table.IsRecurring();
      AddIdFields(table, true);
      AddMetaDataFields(table);
      // Here DocNumber takes the nullability flags with a size of 21. PopulatePurchaseFields and
      // PopulateCreditMemoFields add the same column through a shorter overload that omits them.
      AddField(table, "DocNumber", NativeType.String, false, false, nullable, nullableSimpleType, 21);
      AddField(table, "TxnDate", NativeType.Date, false, false, 0);
      AddField(table, "DepartmentRefId", "DepartmentRef", "DepartmentRef", "value", NativeType.Reference, false, false, false, false, 0);
      AddField(table, "DepartmentRefName", "DepartmentRef", "DepartmentRef", "name", NativeType.Attr, false, true, false, false, 0);
      AddField(table, "CurrencyRefId", "CurrencyRef", "CurrencyRef", "value", NativeType.Reference, false, false, false, false, 0);
      AddField(table, "CurrencyRefName", "CurrencyRef", "CurrencyRef", "name", NativeType.Attr, false, false, false, false, 0);
      AddField(table, "ExchangeRate", NativeType.Double, false, true, false, false, 0);
      AddField(table, "PrivateNote", NativeType.String, false, false, false, false, 4000);

      // Line is an Array column whose element type name is built from the record name; a record
      // name of Bill would give BillLineItemType. The name is stored on ArrayObject and then
      // passed to RegisterArrayObject, so the descriptor and the registration use one string. Line
      // passes true as its first flag, as VendorRefId does below.
      FieldDescriptor detail = AddField(table, "Line", "*", "", "", NativeType.Array, true, false, false, false, 0);
      detail.ArrayObject = table.GetRecordName() + "LineItemType";
      detail.RegisterArrayObject(detail.ArrayObject);

      // LinkedTxn and TxnTaxDetail_TaxLine use fixed element type names rather than ones derived
      // from the record name, so they register the same name whichever table is being built.
      detail = AddField(table, "LinkedTxn", "*", "", "", NativeType.Array, false, false, false, false, 0);
      detail.ArrayObject = "LinkedTxn";
      detail.RegisterArrayObject(detail.ArrayObject);

      // TxnTaxDetail columns reach two levels deep. The path uses a dot between nested objects
      // while the column name uses underscores, so TxnTaxDetail_TxnTaxCodeRefId reads value from
      // TxnTaxCodeRef inside TxnTaxDetail.
      AddField(table, "TxnTaxDetail_TxnTaxCodeRefId", "*", "TxnTaxDetail.TxnTaxCodeRef", "value", NativeType.Reference, false, false, false, false, 0);
      AddField(table, "TxnTaxDetail_TxnTaxCodeRefName", "*", "TxnTaxDetail.TxnTaxCodeRef", "name", NativeType.Attr, false, false, false, false, 0);
      AddField(table, "TxnTaxDetail_TotalTax", "*", "TxnTaxDetail", "TotalTax", NativeType.Double, false, false, false, false, 0);

      // The tax lines are an array nested under TxnTaxDetail, so unlike Line and LinkedTxn this
      // array column has a non-empty path.
      detail = AddField(table, "TxnTaxDetail_TaxLine", "*", "TxnTaxDetail", "TaxLine", NativeType.Array, false, false, false, false, 0);
      detail.ArrayObject = "TaxLine";
      detail.RegisterArrayObject(detail.ArrayObject);

      // VendorRefId is flagged true in the first position and also given the nullability flags, so
      // for a recurring table its last two flags become false.
      AddField(table, "VendorRefId", "VendorRef", "VendorRef", "value", NativeType.Reference, true, false, nullable, nullableSimpleType, 0);
      AddField(table, "VendorRefName", "VendorRef", "VendorRef", "name", NativeType.Attr, false, true, false, false, 0);
      AddField(table, "APAccountRefId", "APAccountRef", "APAccountRef", "value", NativeType.Reference, false, false, nullable, nullableSimpleType, 0);
      AddField(table, "APAccountRefName", "APAccountRef", "APAccountRef", "name", NativeType.Attr, false, true, false, false, 0);
      AddField(table, "TotalAmt", NativeType.Double, false, true, nullable, nullableSimpleType, 0);

      // GlobalTaxCalculation is an Enum column of size 50. Its allowed values are set afterwards
      // on the returned descriptor as one comma-separated string, here three values. The same
      // pattern appears in every transaction builder.
      FieldDescriptor column = AddField(table, "GlobalTaxCalculation", "*", "", "", NativeType.Enum, false, false, false, false, 50);
      SetEnumValues(column, "TaxExcluded,TaxInclusive,NotApplicable");
      AddField(table, "SalesTermRefId", "SalesTermRef", "SalesTermRef", "value", NativeType.Reference, false, false, nullable, nullableSimpleType, 0);
      AddField(table, "SalesTermRefName", "SalesTermRef", "SalesTermRef", "name", NativeType.Attr, false, true, false, false, 0);
      AddField(table, "DueDate", NativeType.Date, false, 0);
      AddField(table, "Balance", NativeType.Double, false, true, nullable, nullableSimpleType, 0);
    }

    /// <summary>
    /// Builds the purchase columns on the given table. It repeats the header, Line, LinkedTxn and
    /// tax-detail sequence of BuildBillSchema, then adds account, payment type, entity and remit-to
    /// address columns. Only TotalAmt receives the IsRecurring-derived flags, so recurring and
    /// non-recurring purchase tables differ in that one column.
    /// </summary>
    private void PopulatePurchaseFields(RecurringTransactionTable table)
    {
      bool nullable = !table.IsRecurring();
      bool nullableSimpleType = !table.IsRecurring();
      AddIdFields(table, true);
      AddMetaDataFields(table);
      AddField(table, "DocNumber", NativeType.String, false, false, 21);
      AddField(table, "TxnDate", NativeType.Date, false, false, 0);
      AddField(table, "DepartmentRefId", "DepartmentRef", "DepartmentRef", "value", NativeType.Reference, false, false, false, false, 0);
      AddField(table, "DepartmentRefName", "DepartmentRef", "DepartmentRef", "name", NativeType.Attr, false, true, false, false, 0);
      AddField(table, "CurrencyRefId", "CurrencyRef", "CurrencyRef", "value", NativeType.Reference, false, false, false, false, 0);
      AddField(table, "CurrencyRefName", "CurrencyRef", "CurrencyRef", "name", NativeType.Attr, false, false, false, false, 0);
      AddField(table, "ExchangeRate", NativeType.Double, false, true, false, false, 0);
      AddField(table, "PrivateNote", NativeType.String, false, false, false, false, 4000);

      FieldDescriptor detail = AddField(table, "Line", "*", "", "", NativeType.Array, true, false, false, false, 0);
      detail.ArrayObject = table.GetRecordName() + "LineItemType";
      detail.RegisterArrayObject(detail.ArrayObject);

      // Unlike BuildBillSchema, which passes "*" here, LinkedTxn repeats its own name in the
      // second argument.
      detail = AddField(table, "LinkedTxn", "LinkedTxn", "", "", NativeType.Array, false, false, false, false, 0);
      detail.ArrayObject = "LinkedTxn";
      detail.RegisterArrayObject(detail.ArrayObject);

      AddField(table, "TxnTaxDetail_TxnTaxCodeRefId", "*", "TxnTaxDetail.TxnTaxCodeRef", "value", NativeType.Reference, false, false, false, false, 0);
      AddField(table, "TxnTaxDetail_TxnTaxCodeRefName", "*", "TxnTaxDetail.TxnTaxCodeRef", "name", NativeType.Attr, false, false, false, false, 0);
      AddField(table, "TxnTaxDetail_TotalTax", "*", "TxnTaxDetail", "TotalTax", NativeType.Double, false, false, false, false, 0);

      detail = AddField(table, "TxnTaxDetail_TaxLine", "*", "TxnTaxDetail", "TaxLine", NativeType.Array, false, false, false, false, 0);
      detail.ArrayObject = "TaxLine";
      detail.RegisterArrayObject(detail.ArrayObject);

      // AccountRefId and PaymentType pass true in the first flag position. PaymentType's three
      // allowed values are attached by SetEnumValues on the descriptor returned by the short
      // overload.
      AddField(table, "AccountRefId", "AccountRef", "AccountRef", "value", NativeType.Reference, true, false, false, false, 0);
      AddField(table, "AccountRefName", "AccountRef", "AccountRef", "name", NativeType.Attr, false, true, false, false, 0);
      detail = AddField(table, "PaymentType", NativeType.Enum, true, false, 50);
      SetEnumValues(detail, "Cash,Check,CreditCard");
      AddField(table, "EntityRefId", "EntityRef", "EntityRef", "value", NativeType.Reference, false, false, false, false, 0);
      AddField(table, "EntityRefName", "EntityRef", "EntityRef", "name", NativeType.Attr, false, true, false, false, 0);
      AddField(table, "Credit", NativeType.Boolean, false, true, false, false, 0);

      FieldDescriptor column = AddField(table, "GlobalTaxCalculation", "*", "", "", NativeType.Enum, false, false, false, false, 50);
      SetEnumValues(column, "TaxExcluded,TaxInclusive,NotApplicable");

      // All thirteen remit-to address columns pass true in the second flag position, whereas in
      // the BillAddr blocks only the Id column does.
      AddField(table, "RemitToAddr_Id", "*", "RemitToAddr", "Id", NativeType.String, false, true, false, false, 36);
      AddField(table, "RemitToAddr_Line1", "*", "RemitToAddr", "Line1", NativeType.String, false, true, false, false, 2000);
      AddField(table, "RemitToAddr_Line2", "*", "RemitToAddr", "Line2", NativeType.String, false, true, false, false, 2000);
      AddField(table, "RemitToAddr_Line3", "*", "RemitToAddr", "Line3", NativeType.String, false, true, false, false, 2000);
      AddField(table, "RemitToAddr_Line4", "*", "RemitToAddr", "Line4", NativeType.String, false, true, false, false, 2000);
      AddField(table, "RemitToAddr_Line5", "*", "RemitToAddr", "Line5", NativeType.String, false, true, false, false, 2000);
      AddField(table, "RemitToAddr_City", "*", "RemitToAddr", "City", NativeType.String, false, true, false, false, 255);
      AddField(table, "RemitToAddr_Country", "*", "RemitToAddr", "Country", NativeType.String, false, true, false, false, 255);
      AddField(table, "RemitToAddr_CountrySubDivisionCode", "*", "RemitToAddr", "CountrySubDivisionCode", NativeType.String, false, true, false, false, 255);
      AddField(table, "RemitToAddr_PostalCode", "*", "RemitToAddr", "PostalCode", NativeType.String, false, true, false, false, 31);
      AddField(table, "RemitToAddr_Note", "*", "RemitToAddr", "Note", NativeType.String, false, true, false, false, 2000);
      AddField(table, "RemitToAddr_Lat", "*", "RemitToAddr", "Lat", NativeType.String, false, true, false, false, 100);
      AddField(table, "RemitToAddr_Long", "*", "RemitToAddr", "Long", NativeType.String, false, true, false, false, 100);

      AddField(table, "TotalAmt", NativeType.Double, false, true, nullable, nullableSimpleType, 0);

      // PrintStatus is an Enum like GlobalTaxCalculation, with values NotSet, NeedToPrint and
      // PrintComplete. PopulateCreditMemoFields declares the same column with the same list.
      FieldDescriptor printStatusColumn = AddField(table, "PrintStatus", NativeType.Enum, false, false, false, false, 50);
      SetEnumValues(printStatusColumn, "NotSet,NeedToPrint,PrintComplete");
    }

    /// <summary>
    /// Builds the credit memo columns on the given table. It adds the shared header, Line and
    /// tax-detail columns (without LinkedTxn), then customer, billing and shipping addresses,
    /// status enums, and payment and deposit references. ClassRefId and SalesTermRefId receive
    /// nullable but a literal false in the next position, while TotalAmt and Balance receive both
    /// flags, so four columns depend on IsRecurring here.
    /// </summary>
    private void PopulateCreditMemoFields(RecurringTransactionTable table)
    {
      bool nullable = !table.IsRecurring();
      bool nullableSimpleType = !table.IsRecurring();
      AddIdFields(table, true);
      AddMetaDataFields(table);
      AddField(table, "DocNumber", NativeType.String, false, false, 21);
      AddField(table, "TxnDate", NativeType.Date, false, false, 0);
      AddField(table, "DepartmentRefId", "DepartmentRef", "DepartmentRef", "value", NativeType.Reference, false, false, false, false, 0);
      AddField(table, "DepartmentRefName", "DepartmentRef", "DepartmentRef", "name", NativeType.Attr, false, true, false, false, 0);
      AddField(table, "CurrencyRefId", "CurrencyRef", "CurrencyRef", "value", NativeType.Reference, false, false, false, false, 0);
      AddField(table, "CurrencyRefName", "CurrencyRef", "CurrencyRef", "name", NativeType.Attr, false, false, false, false, 0);
      AddField(table, "ExchangeRate", NativeType.Double, false, true, false, false, 0);
      AddField(table, "PrivateNote", NativeType.String, false, false, false, false, 4000);

      FieldDescriptor detail = AddField(table, "Line", "*", "", "", NativeType.Array, true, false, false, false, 0);
      detail.ArrayObject = table.GetRecordName() + "LineItemType";
      detail.RegisterArrayObject(detail.ArrayObject);

      AddField(table, "TxnTaxDetail_TxnTaxCodeRefId", "*", "TxnTaxDetail.TxnTaxCodeRef", "value", NativeType.Reference, false, false, false, false, 0);
      AddField(table, "TxnTaxDetail_TxnTaxCodeRefName", "*", "TxnTaxDetail.TxnTaxCodeRef", "name", NativeType.Attr, false, false, false, false, 0);
      AddField(table, "TxnTaxDetail_TotalTax", "*", "TxnTaxDetail", "TotalTax", NativeType.Double, false, false, false, false, 0);

      detail = AddField(table, "TxnTaxDetail_TaxLine", "*", "TxnTaxDetail", "TaxLine", NativeType.Array, false, false, false, false, 0);
      detail.ArrayObject = "TaxLine";
      detail.RegisterArrayObject(detail.ArrayObject);

      // CustomerRefId is the only reference in this method passed true in the first flag position.
      AddField(table, "CustomerRefId", "CustomerRef", "CustomerRef", "value", NativeType.Reference, true, false, false, false, 0);
      AddField(table, "CustomerRefName", "CustomerRef", "CustomerRef", "name", NativeType.Attr, false, true, false, false, 0);
      // CustomerMemo_Value reads the lower-case property value from CustomerMemo, the same
      // property name the Reference columns use.
      AddField(table, "CustomerMemo_Value", "CustomerMemo", "CustomerMemo", "value", NativeType.String, false, false, false, false, 1000);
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

      // The shipping address follows the billing address names and sizes, but every ShipAddr
      // column passes true in the second flag position, not only ShipAddr_Id.
      AddField(table, "ShipAddr_Id", "*", "ShipAddr", "Id", NativeType.String, false, true, false, false, 36);
      AddField(table, "ShipAddr_Line1", "*", "ShipAddr", "Line1", NativeType.String, false, true, false, false, 2000);
      AddField(table, "ShipAddr_Line2", "*", "ShipAddr", "Line2", NativeType.String, false, true, false, false, 2000);
      AddField(table, "ShipAddr_Line3", "*", "ShipAddr", "Line3", NativeType.String, false, true, false, false, 2000);
      AddField(table, "ShipAddr_Line4", "*", "ShipAddr", "Line4", NativeType.String, false, true, false, false, 2000);
      AddField(table, "ShipAddr_Line5", "*", "ShipAddr", "Line5", NativeType.String, false, true, false, false, 2000);
      AddField(table, "ShipAddr_City", "*", "ShipAddr", "City", NativeType.String, false, true, false, false, 255);
      AddField(table, "ShipAddr_Country", "*", "ShipAddr", "Country", NativeType.String, false, true, false, false, 255);
      AddField(table, "ShipAddr_CountrySubDivisionCode", "*", "ShipAddr", "CountrySubDivisionCode", NativeType.String, false, true, false, false, 255);
      AddField(table, "ShipAddr_PostalCode", "*", "ShipAddr", "PostalCode", NativeType.String, false, true, false, false, 31);
      AddField(table, "ShipAddr_Note", "*", "ShipAddr", "Note", NativeType.String, false, true, false, false, 2000);
      AddField(table, "ShipAddr_Lat", "*", "ShipAddr", "Lat", NativeType.String, false, true, false, false, 100);
      AddField(table, "ShipAddr_Long", "*", "ShipAddr", "Long", NativeType.String, false, true, false, false, 100);

      // ClassRefId passes nullable but a literal false instead of nullableSimpleType, so for a
      // non-recurring table its two flags are true and false.
      AddField(table, "ClassRefId", "ClassRef", "ClassRef", "value", NativeType.Reference, false, false, nullable, false, 0);
      AddField(table, "ClassRefName", "ClassRef", "ClassRef", "name", NativeType.Attr, false, true, false, false, 0);
      AddField(table, "SalesTermRefId", "SalesTermRef", "SalesTermRef", "value", NativeType.Reference, false, false, nullable, false, 0);
      // SalesTermRefName uses the short overload with no trailing flag pair, unlike the other Attr
      // columns in this method.
      AddField(table, "SalesTermRefName", "SalesTermRef", "SalesTermRef", "name", NativeType.Attr, false, true, 0);
      AddField(table, "TotalAmt", NativeType.Double, false, true, nullable, nullableSimpleType, 0);
      // HomeTotalAmt passes "*" with empty path and property strings, the same form used for the
      // Line array and the GlobalTaxCalculation enum.
      AddField(table, "HomeTotalAmt", "*", "", "", NativeType.Double, false, true, false, false, 0);

      FieldDescriptor column = AddField(table, "GlobalTaxCalculation", "*", "", "", NativeType.Enum, false, false, false, false, 50);
      SetEnumValues(column, "TaxExcluded,TaxInclusive,NotApplicable");
      AddField(table, "ApplyTaxAfterDiscount", NativeType.Boolean, false, false, false, false, 0);

      FieldDescriptor printStatusColumn = AddField(table, "PrintStatus", NativeType.Enum, false, false, false, false, 50);
      SetEnumValues(printStatusColumn, "NotSet,NeedToPrint,PrintComplete");

      // EmailStatus is a third status-style Enum, with values NotSet, NeedToSend and EmailSent.
      FieldDescriptor emailStatusColumn = AddField(table, "EmailStatus", NativeType.Enum, false, false, false, false, 50);
      SetEnumValues(emailStatusColumn, "NotSet,NeedToSend,EmailSent");

      AddField(table, "BillEmail_Address", "BillEmail", "BillEmail", "Address", NativeType.String, false, false, false, false, 100);
      AddField(table, "Balance", NativeType.Double, false, true, nullable, nullableSimpleType, 0);
      // PaymentMethodRef uses "*" as the second argument, while DepositToAccountRef just below
      // repeats its own name. Both still map to value and name properties.
      AddField(table, "PaymentMethodRefId", "*", "PaymentMethodRef", "value", NativeType.Reference, false, false, false, false, 0);
      AddField(table, "PaymentMethodRefName", "*", "PaymentMethodRef", "name", NativeType.Attr, false, true, false, false, 0);
      AddField(table, "DepositToAccountRefId", "DepositToAccountRef", "DepositToAccountRef", "value", NativeType.Reference, false, false, false, false, 0);
      AddField(table, "DepositToAccountRefName", "DepositToAccountRef", "DepositToAccountRef", "name", NativeType.Attr, false, true, false, false, 0);
      // RemainingCredit uses the short overload with true in the second flag position and no
      // nullability flags, so it does not depend on IsRecurring.
      AddField(table, "RemainingCredit", NativeType.Double, false, true, 0);
    }

    /// <summary>
    /// Builds the deposit columns on the given table. It has no DocNumber, ExchangeRate or
    /// LinkedTxn columns. Instead it adds TxnStatus, DepositToAccountRefId with true in the first
    /// flag position, TxnSource, cash-back fields and a location enum. Only TotalAmt receives the
    /// IsRecurring-derived flags.
    /// </summary>
    private void PopulateDepositFields(RecurringTransactionTable table)
    {
      bool nullable = !table.IsRecurring();
      bool nullableSimpleType = !table.IsRecurring();
      AddIdFields(table, true);
      AddMetaDataFields(table);
      AddField(table, "TxnDate", NativeType.Date, false, false, 0);
      AddField(table, "DepartmentRefId", "DepartmentRef", "DepartmentRef", "value", NativeType.Reference, false, false, false, false, 0);
      AddField(table, "DepartmentRefName", "DepartmentRef", "DepartmentRef", "name", NativeType.Attr, false, true, false, false, 0);
      AddField(table, "CurrencyRefId", "CurrencyRef", "CurrencyRef", "value", NativeType.Reference, false, false, false, false, 0);
      AddField(table, "CurrencyRefName", "CurrencyRef", "CurrencyRef", "name", NativeType.Attr, false, false, false, false, 0);
      AddField(table, "PrivateNote", NativeType.String, false, false, false, false, 4000);

      // TxnStatus lists seven allowed values in one string. No other builder in this file declares
      // this column.
      FieldDescriptor column = AddField(table, "TxnStatus", NativeType.Enum, false, false, false, false, 50);
      SetEnumValues(column, "Draft,Overdue,Pending,Payable,Paid,Trash,Unpaid");

      FieldDescriptor detail = AddField(table, "Line", "*", "", "", NativeType.Array, true, false, false, false, 0);
      detail.ArrayObject = table.GetRecordName() + "LineItemType";
      detail.RegisterArrayObject(detail.ArrayObject);

      AddField(table, "TxnTaxDetail_TxnTaxCodeRefId", "*", "TxnTaxDetail.TxnTaxCodeRef", "value", NativeType.Reference, false, false, false, false, 0);
      AddField(table, "TxnTaxDetail_TxnTaxCodeRefName", "*", "TxnTaxDetail.TxnTaxCodeRef", "name", NativeType.Attr, false, false, false, false, 0);
      AddField(table, "TxnTaxDetail_TotalTax", "*", "TxnTaxDetail", "TotalTax", NativeType.Double, false, false, false, false, 0);

      detail = AddField(table, "TxnTaxDetail_TaxLine", "*", "TxnTaxDetail", "TaxLine", NativeType.Array, false, false, false, false, 0);
      detail.ArrayObject = "TaxLine";
      detail.RegisterArrayObject(detail.ArrayObject);

      AddField(table, "DepositToAccountRefId", "DepositToAccountRef", "DepositToAccountRef", "value", NativeType.Reference, true, false, false, false, 0);
      AddField(table, "DepositToAccountRefName", "DepositToAccountRef", "DepositToAccountRef", "name", NativeType.Attr, false, true, false, false, 0);
      // The column variable is reused for each enum: TxnSource, TransactionLocationType and
      // GlobalTaxCalculation each get their values through SetEnumValues right after their own
      // AddField. Moving a SetEnumValues call would attach the values to the wrong descriptor.
      // TxnSource has a single allowed value.
      column = AddField(table, "TxnSource", "*", "", "", NativeType.Enum, false, false, false, false, 50);
      SetEnumValues(column, "IntuitPayment");
      // The cash-back columns flatten the CashBack object. AccountRef inside it is read through
      // the dotted path CashBack.AccountRef, while Amount and Memo sit directly under CashBack.
      AddField(table, "CashBackAccountRefId", "*", "CashBack.AccountRef", "value", NativeType.Reference, false, false, false, false, 0);
      AddField(table, "CashBackAccountRefName", "*", "CashBack.AccountRef", "name", NativeType.Attr, false, true, false, false, 0);
      AddField(table, "CashBackAmount", "*", "CashBack", "Amount", NativeType.Double, false, false, false, false, 0);
      AddField(table, "CashBackMemo", "*", "CashBack", "Memo", NativeType.String, false, false, false, false, 1000);
      // TotalAmt here passes false in the second flag position, where the other builders pass
      // true, and it is the one column in this method taking the IsRecurring flags.
      AddField(table, "TotalAmt", NativeType.Double, false, false, nullable, nullableSimpleType, 0);
      AddField(table, "HomeTotalAmt", "*", "", "", NativeType.Double, false, true, false, false, 0);

      // TransactionLocationType lists four allowed values and, like GlobalTaxCalculation, passes
      // "*" with empty path and property strings.
      column = AddField(table, "TransactionLocationType", "*", "", "", NativeType.Enum, false, false, false, false, 50);
      SetEnumValues(column, "WithinFrance,FranceOverseas,OutsideFranceWithEU,OutsideEU");

      column = AddField(table, "GlobalTaxCalculation", "*", "", "", NativeType.Enum, false, false, false, false, 50);
      SetEnumValues(column, "TaxExcluded,TaxInclusive,NotApplicable");
    }

  }
}
