/*
 * A base DbCommand that stores command text and settings. ExecuteNonQuery and ExecuteScalar are
 * built on ExecuteDbDataReader, which throws here until a derived command overrides it.
 */
using System;
using System.Data;
using System.Data.Common;

namespace Devart.Common
{
	public abstract class DbCommandBase : DbCommand
	{
		private string commandText = "";

		public override string CommandText
		{
			get { return commandText; }
			// Null is stored as "", so CommandText never returns null.
			set { commandText = value ?? ""; }
		}

		public override int CommandTimeout { get; set; }

		public override CommandType CommandType { get; set; } = CommandType.Text;

		public override bool DesignTimeVisible { get; set; }

		public override UpdateRowSource UpdatedRowSource { get; set; }

		// The number of result sets the command gives.
		public virtual int GetResultCount()
		{
			return 1;
		}

		public virtual void ResetState()
		{
		}

		public override void Cancel()
		{
		}

		public override void Prepare()
		{
		}

		protected override DbParameter CreateDbParameter()
		{
			// Derived commands that take parameters must override this.
			throw new NotSupportedException();
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			throw new NotSupportedException();
		}

		public override int ExecuteNonQuery()
		{
			using (DbDataReader reader = ExecuteDbDataReader(CommandBehavior.Default))
			{
				// All rows are read through before RecordsAffected is taken.
				while (reader.Read())
				{
				}
				return reader.RecordsAffected;
			}
		}

		public override object ExecuteScalar()
		{
			using (DbDataReader reader = ExecuteDbDataReader(CommandBehavior.Default))
				return reader.Read() && reader.FieldCount > 0 ? reader.GetValue(0) : null;
		}
	}
}
