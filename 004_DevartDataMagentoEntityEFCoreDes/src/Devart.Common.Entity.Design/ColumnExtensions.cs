/*
 * Extension methods that read and write ColumnModel properties directly, so callers set data type,
 * default value, length, precision, scale and ordinals through one uniform call shape. The getters
 * for nullable properties return plain ints, so null comes back as 0.
 */
using Microsoft.EntityFrameworkCore.Scaffolding.Metadata;

namespace Devart.Common.Entity.Design
{
	internal static class ColumnExtensions
	{
		#region Constants

		private const string MaxLengthAnnotation = "MaxLength";
		private const string PrecisionAnnotation = "Precision";
		private const string ScaleAnnotation = "Scale";

		#endregion

		#region Methods

		public static void SetDataType(this ColumnModel p_column, string p_column_type)
		{
			p_column.DataType = p_column_type;
		}

		public static string GetDataType(this ColumnModel p_column)
		{
			return p_column.DataType;
		}

		public static void SetDefaultValue(this ColumnModel p_column, string p_default_value)
		{
			p_column.DefaultValue = p_default_value;
		}

		public static string GetDefaultValue(this ColumnModel p_column)
		{
			return p_column.DefaultValue;
		}

		public static void SetMaxLength(this ColumnModel p_column, int p_length)
		{
			p_column.MaxLength = p_length;
		}

		/// <summary>
		/// Returns 0 when MaxLength is null, so an unset length and a stored 0 read the same. Use
		/// ClearMaxLength to restore the null.
		/// </summary>
		public static int GetMaxLength(this ColumnModel p_column)
		{
			return p_column.MaxLength ?? 0;
		}

		public static void ClearMaxLength(this ColumnModel p_column)
		{
			p_column.MaxLength = null;
		}

		public static void SetPrecision(this ColumnModel p_column, int p_p)
		{
			p_column.Precision = p_p;
		}

		public static void SetScale(this ColumnModel p_column, int p_s)
		{
			p_column.Scale = p_s;
		}

		public static void SetOrdinal(this ColumnModel p_column, int p_ordinal)
		{
			p_column.Ordinal = p_ordinal;
		}

		public static void SetPrimaryKeyOrdinal(this ColumnModel p_column, int p_ordinal)
		{
			p_column.PrimaryKeyOrdinal = p_ordinal;
		}

		/// <summary>
		/// Returns 0 when PrimaryKeyOrdinal is null, so an unset ordinal and a stored 0 read the
		/// same.
		/// </summary>
		public static int GetPrimaryKeyOrdinal(this ColumnModel p_column)
		{
			return p_column.PrimaryKeyOrdinal ?? 0;
		}
		#endregion
	}
}
