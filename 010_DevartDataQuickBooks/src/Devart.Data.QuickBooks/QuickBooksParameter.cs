/*
 * A property-bag parameter with defaults of Input direction, Current source version and String
 * type. Null names and source columns are stored as "", so readers never see null. Clone is
 * MemberwiseClone, a shallow copy: the clone shares the same Value object.
 */
using System;
using System.Data;
using System.Data.Common;

namespace Devart.Data.QuickBooks
{
	public class QuickBooksParameter : Devart.Common.DbParameterBase, ICloneable
	{
		private string parameterName = "";
		private string sourceColumn = "";
		private object value;
		private DbType dbType = DbType.String;

		public QuickBooksParameter()
		{
		}

		public QuickBooksParameter(string parameterName, object value)
		{
			ParameterName = parameterName;
			Value = value;
		}

		public QuickBooksParameter(string parameterName, DbType dbType)
		{
			ParameterName = parameterName;
			DbType = dbType;
		}

		public override DbType DbType
		{
			get { return dbType; }
			set { dbType = value; }
		}

		public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;

		public override bool IsNullable { get; set; }

		public override string ParameterName
		{
			get { return parameterName; }
			// Keeping the name non-null lets QuickBooksParameterCollection.IndexOf call TrimStart
			// on it without a null check.
			set { parameterName = value ?? ""; }
		}

		public override int Size { get; set; }

		public override string SourceColumn
		{
			get { return sourceColumn; }
			set { sourceColumn = value ?? ""; }
		}

		public override bool SourceColumnNullMapping { get; set; }

		public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;

		public override object Value
		{
			get { return value; }
			set { this.value = value; }
		}

		public override void ResetDbType()
		{
			// Restores the same String default the field starts with.
			dbType = DbType.String;
		}

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
