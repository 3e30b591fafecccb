/*
 * Signature for handlers that receive the sender and QuickBooksRowUpdatedEventArgs.
 */
namespace Devart.Data.QuickBooks
{
    public delegate void QuickBooksRowUpdatedEventHandler(object sender, QuickBooksRowUpdatedEventArgs e);
}
