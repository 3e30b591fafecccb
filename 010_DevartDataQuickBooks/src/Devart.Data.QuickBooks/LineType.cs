/*
 * Lists the kinds of transaction line, numbered from zero, ranging from expense and deposit lines
 * to journal entry lines.
 */
namespace Devart.Data.QuickBooks
{
    internal enum LineType
    {
        ItemBasedExpenseLine,
        AccountBasedExpenseLine,
        LineLinkedTxn,
        DepositLine,
        SalesItemLine,
        GroupLine,
        DescriptionOnlyLine,
        DiscountLine,
        SubTotalLine,
        JournalEntryLine
    }
}
