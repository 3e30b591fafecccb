/*
 * Holds a static, case-insensitive catalog of four report definitions built once in the static
 * constructor: BalanceSheet, GeneralLedger, ProfitAndLoss and TransactionListWithSplits. Init
 * registers each definition, then gives it parameters that pair a user-facing name with an API
 * query name, a DbType and two boolean flags. Last it calls SetSortOption, which attaches column
 * dictionaries only to GeneralLedger and TransactionListWithSplits. GetReport and ReportExists
 * both throw ArgumentNullException on a null or empty name. GetReport also throws
 * InvalidOperationException for an unknown name, while ReportExists returns false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Devart.Data.QuickBooks
{
  internal sealed class ReportRegistry
  {
    private const string BalanceSheetName = "BalanceSheet";
    private const string GeneralLedgerName = "GeneralLedger";
    private const string ProfitAndLossName = "ProfitAndLoss";
    private const string TransactionListWithSplitsName = "TransactionListWithSplits";

    /// <summary>
    /// Keyed by report name with OrdinalIgnoreCase, so "balancesheet" finds the BalanceSheet
    /// definition.
    /// </summary>
    private static Dictionary<string, ReportDefinition> _optionCollection;

    static ReportRegistry()
    {
      // The dictionary must exist before Init runs, because Init adds to it right away.
      _optionCollection = new Dictionary<string, ReportDefinition>(StringComparer.OrdinalIgnoreCase);
      Init();
    }

    public static ICollection<ReportDefinition> GetAllReports()
    {
      // Returns a new array, so adding to it or clearing it leaves the registry unchanged; the
      // definitions themselves are shared.
      return _optionCollection.Select(x => x.Value).ToArray();
    }

    public static ReportDefinition GetReport(string name)
    {
      // An empty name is rejected with the same exception as null.
      if (string.IsNullOrEmpty(name))
        throw new ArgumentNullException("name");

      ReportDefinition option;
      if (!_optionCollection.TryGetValue(name, out option))
        throw new InvalidOperationException(string.Format("Report '{0}' does not exist.", name));

      return option;
    }

    public static bool ReportExists(string name)
    {
      if (string.IsNullOrEmpty(name))
        throw new ArgumentNullException("name");

      return _optionCollection.ContainsKey(name);
    }
    
    /// <summary>
    /// Each definition is added to the dictionary before its parameters are set. The stored
    /// reference is the same object, so later AddParameter calls still show through lookups.
    /// Dictionary.Add throws if a name is registered twice.
    /// </summary>
    private static void Init()
    {
      ReportDefinition bsOption = new ReportDefinition(ReportRegistry.BalanceSheetName);
      _optionCollection.Add(bsOption.Name, bsOption);

      // All four reports start with the same three period parameters: ReportPeriod (date_macro),
      // StartPeriod (start_date) and EndPeriod (end_date). The two dates share one flag pattern
      // and ReportPeriod has the opposite one.
      bsOption.AddParameter("ReportPeriod", "date_macro", DbType.String, true, false);
      bsOption.AddParameter("StartPeriod", "start_date", DbType.Date, false, true);
      bsOption.AddParameter("EndPeriod", "end_date", DbType.Date, false, true);
      bsOption.AddParameter("AccountingMethod", "accounting_method", DbType.String, false, false);
      bsOption.AddParameter("AdjustedGainLoss", "adjusted_gain_loss", DbType.Boolean, false, false);
      bsOption.AddParameter("Customer", "customer", DbType.String, false, false);
      bsOption.AddParameter("Vendor", "vendor", DbType.String, false, false);
      bsOption.AddParameter("Class", "class", DbType.String, false, false);
      bsOption.AddParameter("ProductAndService", "item", DbType.String, false, false);
      bsOption.AddParameter("SummarizeColumnBy", "summarize_column_by", DbType.String, false, false);
      // SortOrder is declared as Boolean here and in every other report.
      bsOption.AddParameter("SortOrder", "sort_order", DbType.Boolean, false, false);

      // SetSortOption assigns nothing for BalanceSheet, so its column dictionaries keep the values
      // the constructor gives them.
      SetSortOption(bsOption);

      ReportDefinition glOption = new ReportDefinition(ReportRegistry.GeneralLedgerName);
      _optionCollection.Add(glOption.Name, glOption);

      glOption.AddParameter("ReportPeriod", "date_macro", DbType.String, true, false);
      glOption.AddParameter("StartPeriod", "start_date", DbType.Date, false, true);
      glOption.AddParameter("EndPeriod", "end_date", DbType.Date, false, true);
      // GeneralLedger has no AdjustedGainLoss and no ProductAndService, unlike BalanceSheet, and
      // it adds the account and column parameters below.
      glOption.AddParameter("AccountingMethod", "accounting_method", DbType.String, false, false);
      // DistributionAccount maps to the API name "account", while Account maps to
      // "source_account".
      glOption.AddParameter("DistributionAccount", "account", DbType.String, false, false);
      glOption.AddParameter("Account", "source_account", DbType.String, false, false);
      glOption.AddParameter("Customer", "customer", DbType.String, false, false);
      glOption.AddParameter("Vendor", "vendor", DbType.String, false, false);
      glOption.AddParameter("Class", "class", DbType.String, false, false);
      // SelectColumns and SortBy accept the keys of the dictionaries that SetSortOption assigns to
      // this report.
      glOption.AddParameter("SelectColumns", "columns", DbType.String, false, false);
      glOption.AddParameter("SummarizeColumnBy", "summarize_column_by", DbType.String, false, false);
      glOption.AddParameter("SortOrder", "sort_order", DbType.Boolean, false, false);
      glOption.AddParameter("SortBy", "sort_by", DbType.String, false, false);
      SetSortOption(glOption);

      ReportDefinition plOption = new ReportDefinition(ReportRegistry.ProfitAndLossName);
      _optionCollection.Add(plOption.Name, plOption);

      plOption.AddParameter("ReportPeriod", "date_macro", DbType.String, true, false);
      plOption.AddParameter("StartPeriod", "start_date", DbType.Date, false, true);
      plOption.AddParameter("EndPeriod", "end_date", DbType.Date, false, true);
      plOption.AddParameter("AccountingMethod", "accounting_method", DbType.String, false, false);
      plOption.AddParameter("AdjustedGainLoss", "adjusted_gain_loss", DbType.Boolean, false, false);
      // ProfitAndLoss is the only report with an Employee parameter, and like BalanceSheet it
      // takes no SelectColumns or SortBy.
      plOption.AddParameter("DistributionAccount", "account", DbType.String, false, false);
      plOption.AddParameter("Customer", "customer", DbType.String, false, false);
      plOption.AddParameter("Vendor", "vendor", DbType.String, false, false);
      plOption.AddParameter("Employee", "employee", DbType.String, false, false);
      plOption.AddParameter("Class", "class", DbType.String, false, false);
      plOption.AddParameter("ProductAndService", "item", DbType.String, false, false);
      plOption.AddParameter("SummarizeColumnBy", "summarize_column_by", DbType.String, false, false);
      plOption.AddParameter("SortOrder", "sort_order", DbType.Boolean, false, false);
      
      // This call assigns nothing for ProfitAndLoss, because SetSortOption handles only two report
      // names.
      SetSortOption(plOption);

      ReportDefinition txOption = new ReportDefinition(ReportRegistry.TransactionListWithSplitsName);
      _optionCollection.Add(txOption.Name, txOption);

      txOption.AddParameter("ReportPeriod", "date_macro", DbType.String, true, false);
      txOption.AddParameter("StartPeriod", "start_date", DbType.Date, false, true);
      txOption.AddParameter("EndPeriod", "end_date", DbType.Date, false, true);
      // TransactionListWithSplits uses its own filters, including transaction type, source account
      // type and document number, and it has no AccountingMethod.
      txOption.AddParameter("TransactionType", "transaction_type", DbType.String, false, false);
      txOption.AddParameter("AccountType", "source_account_type", DbType.String, false, false);
      txOption.AddParameter("Name", "name", DbType.String, false, false);
      txOption.AddParameter("PaymentMethod", "payment_method", DbType.String, false, false);
      txOption.AddParameter("DocNum", "docnum", DbType.String, false, false);
      txOption.AddParameter("SelectColumns", "columns", DbType.String, false, false);
      txOption.AddParameter("SortOrder", "sort_order", DbType.Boolean, false, false);
      txOption.AddParameter("SortBy", "sort_by", DbType.String, false, false);
      // GroupBy appears only in this report.
      txOption.AddParameter("GroupBy", "group_by", DbType.String, false, false);
      
      SetSortOption(txOption);
    }

    /// <summary>
    /// Matches on the exact constant names, which are the same strings the definitions were created
    /// with.
    /// </summary>
    private static void SetSortOption(ReportDefinition option)
    {
      if (option.Name == ReportRegistry.GeneralLedgerName)
      {
        // One dictionary instance serves as both SortByColumns and SelectColumns, so any change
        // through one property also shows through the other. Keys are API column codes and values
        // are display titles.
        option.SortByColumns = option.SelectColumns = new Dictionary<string, string>()
          {
            {"tx_date", "Date"},
            {"txn_type", "Transaction Type"},
            {"doc_num", "Num"},
            {"name", "Name"},
            {"memo", "Memo/Description"},
            {"split_acc", "Split"},
            {"subt_nat_home_amount", "Amount"},
            {"rbal_nat_home_amount", "Balance"},
            {"is_adj", "Adj"},
            {"create_date", "Create Date"},
            {"create_by", "Created By"},
            {"last_mod_date", "Last Modified"},
            {"last_mod_by", "Last Modified By"},
            {"cust_name", "Customer"},
            {"vend_name", "Vendor"},
            {"emp_name", "Employee"},
            {"item_name", "Product/Service"},
            {"quantity", "Qty"},
            {"rate", "Rate"},
            {"account_name", "Account"},
            {"inv_date", "Invoice Date"},
            {"is_ar_paid", "A/R Paid"},
            {"is_ap_paid", "A/P Paid"},
            {"is_cleared", "Clr"},
            {"chk_print_state", "Check Printed"},
            {"debt_home_amt", "Debit"},
            {"credit_home_amt", "Credit"},
            {"nat_home_open_bal", "Open Balance"},
            {"exch_rate", "Exchange Rate"},
            {"currency", "Currency"},
            {"olb_status", "Online Banking"},
            {"tax_code", "Tax Name"},
            {"home_tax_amount", "Tax Amount"},
            {"home_net_amount", "Taxable Amount"},
            {"tax_amount", "Foreign Amount"},
            {"net_amount", "Foreign Net Amount"},
            {"nat_foreign_open_bal", "Foreign Open Balance"},
            {"debt_amt", "Foreign Debit"},
            {"credit_amt", "Foreign Credit"}
          };
      }
      else if (option.Name == ReportRegistry.TransactionListWithSplitsName)
      {
        // This report gets two separate dictionaries, and changing one does not affect the other.
        option.SelectColumns = new Dictionary<string, string>()
          {
            {"tx_date", "Date"},
            {"txn_type", "Transaction Type"},
            {"doc_num", "Num"},
            {"is_no_post", "Posting"},
            {"name", "Name"},
            {"memo", "Memo/Description"},
            {"account_name", "Account"},
            {"nat_home_amount", "Amount"},
            {"is_adj", "Adj"},
            {"create_date", "Create Date"},
            {"create_by", "Created By"},
            {"last_mod_date", "Last Modified"},
            {"last_mod_by", "Last Modified By"},
            {"cust_name", "Customer"},
            {"vend_name", "Vendor"},
            {"emp_name", "Employee"},
            {"item_name", "Product/Service"},
            {"quantity", "Qty"},
            {"rate", "Rate"},
            {"pmt_mthd", "Payment Method"},
            {"is_cleared", "Clr"},
            {"nat_home_open_bal", "Open Balance"},
            {"tax_type", "Taxable"},
            {"is_billable", "Billable"},
            {"debt_home_amt", "Debit"},
            {"credit_home_amt", "Credit"},
            {"exch_rate", "Exchange Rate"},
            {"currency", "Currency"},
            {"olb_status", "Online Banking"},
            {"nat_foreign_open_bal", "Foreign Open Balance"},
            {"debt_amt", "Foreign Debit"},
            {"credit_amt", "Foreign Credit"}
          };

        // The sortable columns are 12 keys, all of which also appear in SelectColumns above.
        option.SortByColumns = new Dictionary<string, string>()
          {
            {"account_name", "Account"},
            {"is_adj", "Adj"},
            {"create_date", "Create Date"},
            {"create_by", "Created By"},
            {"tx_date", "Date"},
            {"last_mod_date", "Last Modified"},
            {"last_mod_by", "Last Modified By"},
            {"name", "Name"},
            {"doc_num", "Num"},
            {"pmt_mthd", "Payment Method"},
            {"is_no_post", "Posting"},
            {"txn_type", "Transaction Type"}
          };
      }
    }
  }
}
