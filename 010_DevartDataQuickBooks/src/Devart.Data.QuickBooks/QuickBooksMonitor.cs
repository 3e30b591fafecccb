/*
 * Holds one shared internal instance of this DbMonitor subclass.
 */
using Devart.Common;

namespace Devart.Data.QuickBooks
{
	public class QuickBooksMonitor : DbMonitor
	{
		internal static readonly QuickBooksMonitor SingletonInstance = new QuickBooksMonitor();
	}
}
