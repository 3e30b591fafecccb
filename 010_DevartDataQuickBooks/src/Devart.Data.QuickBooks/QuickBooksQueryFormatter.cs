/*
 * Formats values into QuickBooks query text and turns the finished text into URL query parameters.
 * FormatValue adjusts certain columns, lets the base command format the value, records when a key
 * value is not a positive integer, and quotes everything except booleans and 32-bit integers.
 * WriteValue appends that result to the command text.
 */
namespace Devart.Data.QuickBooks
{
    using Devart.Connectivity;
    using System;
    using System.Data;
    using System.Globalization;
    using System.Runtime.CompilerServices;

    internal class QuickBooksQueryFormatter : DmlCommand
    {
        private bool required;
        private string extraQuery;
        private bool hasInvalidNumber;

        public QuickBooksQueryFormatter()
        {
            // T and Z appear literally in the output, giving for example 2020-01-31T08:05:00Z.
            this.SetDateFormat("yyyy-MM-dd");
            this.SetDateTimeFormat("yyyy-MM-ddTHH:mm:ssZ");
        }

        public bool GetRequired()
        {
            return this.required;
        }

        public void SetRequired(bool value)
        {
            this.required = value;
        }

        public string GetExtraQuery()
        {
            return this.extraQuery;
        }

        public void SetExtraQuery(string value)
        {
            this.extraQuery = value;
        }

        public bool GetHasInvalidNumber()
        {
            return this.hasInvalidNumber;
        }

        private void SetHasInvalidNumber(bool value)
        {
            this.hasInvalidNumber = value;
        }

        public void WriteValue(object value, DbType dbType = DbType.String, ColumnNameInfo column = null)
        {
            base.AppendText(this.FormatValue(value, dbType, column));
        }

        protected override string FormatValue(object value, DbType dbType, ColumnNameInfo column)
        {
            if (column != null)
            {
                if (((column.GetTableName() == "Vendor") && (column.GetName() == "Balance")) || ((column.GetTableName() == "Account") && (column.GetName() == "CurrentBalance")))
                {
                    // Vendor Balance and Account CurrentBalance are negated before formatting, so
                    // 150 is written as -150.
                    value = decimal.Negate(Convert.ToDecimal(value, CultureInfo.InvariantCulture));
                }
                else if (((FieldDescriptor) column).IsPseudoKey() || (column.GetNativeType() == (int)NativeType.Reference))
                {
                    if (((value == null) || (value is DBNull)) || (Convert.ToString(value, CultureInfo.InvariantCulture).Trim() == string.Empty))
                    {
                        // A blank pseudo-key or reference value becomes "0". If that column is
                        // also a key, the check below flags it, because 0 is not positive.
                        value = "0";
                    }
                }
            }
            string formatted = base.FormatValue(value, dbType, column);
            if (column != null)
            {
                if (((ColumnMetadata) column).IsKey())
                {
                    long num;
                    if (!long.TryParse(formatted, out num) || (num <= 0L))
                    {
                        // Once set, the flag stays true for this instance, since the private
                        // setter is only ever called with true.
                        this.SetHasInvalidNumber(true);
                    }
                }
            }
            if ((dbType != DbType.Boolean) && (dbType != DbType.Int32))
            {
                // For example, O'Neil becomes 'O\'Neil'.
                return ("'" + formatted.Replace("'", "\\'") + "'");
            }
            return formatted;
        }

        public override object BuildUrlParameters(CompiledStatement statement)
        {
            string parameters = Uri.EscapeDataString((string) base.BuildText(statement));
            // Apostrophes that EscapeDataString leaves as they are become %27.
            parameters = parameters.Replace("'", Uri.HexEscape('\''));
            parameters = parameters + $"&minorversion={65}";
            if (!string.IsNullOrEmpty(this.GetExtraQuery()))
            {
                // The extra query is appended after escaping, so it goes out exactly as stored.
                parameters = parameters + "&" + this.GetExtraQuery();
            }
            return parameters;
        }
    }
}
