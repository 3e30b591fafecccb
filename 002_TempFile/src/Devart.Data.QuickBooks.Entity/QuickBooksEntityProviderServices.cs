/*
 * Binds the shared entity provider base to the connection type in this namespace: it names the
 * accepted manifest class, wraps converted statements in StatementCommand, and uses one fixed
 * token string for both manifest lookup and manifest creation.
 */
using System;
using System.Data.Common;
using System.Data.Common.CommandTrees;
using System.Data.Metadata.Edm;
using Devart.Common.Entity;
using Devart.Connectivity.Sql.Expressions;
namespace Devart.Data.QuickBooks.Entity
{
	public sealed class QuickBooksEntityProviderServices : CloudEntityProviderServices
	{
		/// <summary>
		/// Single shared instance, created once by the static constructor.
		/// </summary>
		public static readonly QuickBooksEntityProviderServices Instance;
		static QuickBooksEntityProviderServices ()
		{
			QuickBooksEntityProviderServices.Instance = new QuickBooksEntityProviderServices();
		}
		protected override Type ProviderManifestType
		{
			get
			{
				return typeof(QuickBooksProviderManifest);
			}
		}
		internal override SqlShimCommand CreateCommand(SqlNode statement)
		{
			return new StatementCommand(statement);
		}
		protected override string GetDbProviderManifestToken(DbConnection connection)
		{
			if (connection == null)
			{
				throw new ArgumentNullException("connection");
			}
			// Only this provider's own connection type is accepted; any other connection gets the
			// base class's wrong-connection error.
			if (!(connection is QuickBooksConnection))
			{
				throw this.CreateWrongConnectionException(connection);
			}
			return "QuickBooks";
		}
		protected override DbProviderManifest GetDbProviderManifest(string versionHint)
		{
			// The version hint is ignored, and a new manifest is built on each call.
			return new QuickBooksProviderManifest("QuickBooks");
		}
	}
}
