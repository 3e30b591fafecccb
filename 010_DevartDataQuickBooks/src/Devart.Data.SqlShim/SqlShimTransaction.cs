using System.Data;
using System.Data.Common;

namespace Devart.Data.SqlShim
{
	// QuickBooks Online has no transactions: each command is applied when it runs.
	// Commit and Rollback only end the transaction; Rollback does not undo what was sent.
	public sealed class SqlShimTransaction : DbTransaction
	{
		private readonly SqlShimConnection connection;
		private readonly IsolationLevel isolationLevel;

		internal SqlShimTransaction(SqlShimConnection connection, IsolationLevel isolationLevel)
		{
			this.connection = connection;
			this.isolationLevel = isolationLevel;
		}

		protected override DbConnection DbConnection
		{
			get { return connection; }
		}

		public override IsolationLevel IsolationLevel
		{
			get { return isolationLevel; }
		}

		public override void Commit()
		{
		}

		public override void Rollback()
		{
		}
	}
}
