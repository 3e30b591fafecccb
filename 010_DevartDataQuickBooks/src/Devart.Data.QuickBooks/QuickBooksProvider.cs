
/*
 * A single shared options object that supplies this data provider's factory, monitor, settings
 * parser and connection objects to the base options class.
 */
using System.Data.Common;

namespace Devart.Data.QuickBooks
{
	internal class QuickBooksProvider : Devart.Data.ProviderOptions
	{
		public static QuickBooksProvider Instance = new QuickBooksProvider();

		/// <summary>
		/// Private, so other code goes through the shared Instance.
		/// </summary>
		private QuickBooksProvider()
		{
		}

		public override DbProviderFactory GetProviderFactory()
		{
			return QuickBooksProviderFactory.Instance;
		}

		internal override Devart.Common.DbMonitor GetMonitor()
		{
			return QuickBooksMonitor.SingletonInstance;
		}

		protected override Devart.Common.DbConnectionOptions CreateConnectionOptions(string connectionString, Devart.Common.DbConnectionOptions options)
		{
			// The options argument is not used; a new settings object is parsed from the
			// connection string on each call.
			return new QuickBooksSettings(connectionString);
		}

		internal override Devart.Data.IInnerConnection CreateConnection(Devart.Data.IConnectionSettings settings)
		{
			quickbookslv.ch(1);
			// The cast goes through object and throws InvalidCastException at run time if settings
			// is not the provider's own settings type.
			return new ConnectionContext((QuickBooksSettings)(object)settings);
		}

		protected override string GetProviderName()
		{
			return "QuickBooks";
		}
	}
}
