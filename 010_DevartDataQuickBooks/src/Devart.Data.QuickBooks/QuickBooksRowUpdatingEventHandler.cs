/*
 * Signature for handlers that receive the sender and QuickBooksRowUpdatingEventArgs.
 */
namespace Devart.Data.QuickBooks
{
    public delegate void QuickBooksRowUpdatingEventHandler(object sender, QuickBooksRowUpdatingEventArgs e);
}
