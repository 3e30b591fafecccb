using System;
using System.Data;
using System.Globalization;
using System.Text;
using Newtonsoft.Json;

namespace Devart.Connectivity
{
	// Writes the JSON body of a create, update or delete request.
	internal class JsonDmlCommand : DmlCommand
	{
		private string dateFormat = "yyyy-MM-dd";
		/// <summary>
		/// K writes "Z" for a UTC value, the local offset for a local one and nothing for an
		/// unspecified one.
		/// </summary>
		private string dateTimeFormat = "yyyy-MM-ddTHH:mm:ssK";

		// {
		public void BeginObject()
		{
			Add(new Token('{', null, null, DbType.Object, null));
		}

		// [
		public void BeginArray()
		{
			Add(new Token('[', null, null, DbType.Object, null));
		}

		// }
		public void EndObject()
		{
			Add(new Token('}', null, null, DbType.Object, null));
		}

		// ]
		public void EndArray()
		{
			Add(new Token(']', null, null, DbType.Object, null));
		}

		// A member name.
		public void WriteName(string name)
		{
			// '\0' marks a token that is not a bracket; whether the name or the value is set tells
			// which it is.
			Add(new Token('\0', name, null, DbType.Object, null));
		}

		// A literal value.
		public void WriteValue(object value, DbType dbType, ColumnNameInfo column)
		{
			Add(new Token('\0', null, value, dbType, column));
		}

		public void AppendFragment(DeferredFragment fragment)
		{
			Add(fragment);
		}

		public ConditionalMember AppendConditionalMember(int index, ColumnNameInfo column, string name, int conditionIndex, DbType conditionType, object conditionValue)
		{
			ConditionalMember member = new ConditionalMember(index, column, name, conditionIndex, conditionType, conditionValue);
			Add(member);
			return member;
		}

		// Converts a value to the type of a column, as it goes into the JSON.
		public object ConvertValue(object value, DbType dbType, ColumnMetadata column)
		{
			if (value == null || value is DBNull)
				return null;
			switch (dbType)
			{
				case DbType.Boolean:
					return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
				case DbType.Int16:
				case DbType.Int32:
					// Convert rounds a fractional value to the nearest integer, ties to even: 2.5
					// gives 2.
					return Convert.ToInt32(value, CultureInfo.InvariantCulture);
				case DbType.Int64:
					return Convert.ToInt64(value, CultureInfo.InvariantCulture);
				case DbType.Decimal:
				case DbType.Double:
				case DbType.Single:
				case DbType.Currency:
					// Floating values are written as decimals, so no exponent appears; NaN,
					// infinity or a magnitude beyond decimal's range throws OverflowException.
					return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
				case DbType.Date:
					return Convert.ToDateTime(value, CultureInfo.InvariantCulture).ToString(dateFormat, CultureInfo.InvariantCulture);
				case DbType.DateTime:
				case DbType.DateTimeOffset:
					// A DateTimeOffset goes to UTC first, so it always ends in "Z".
					return (value is DateTimeOffset ? ((DateTimeOffset)value).UtcDateTime : Convert.ToDateTime(value, CultureInfo.InvariantCulture)).ToString(dateTimeFormat, CultureInfo.InvariantCulture);
				default:
					return Convert.ToString(value, CultureInfo.InvariantCulture);
			}
		}

		internal override string FormatName(string name)
		{
			// The name is quoted and escaped as a JSON string: Id gives "Id":.
			return JsonConvert.ToString(name) + ":";
		}

		protected override string FormatValue(object value, DbType dbType, ColumnNameInfo column)
		{
			// column must be null or a ColumnMetadata, or the cast throws.
			object converted = ConvertValue(value, dbType, (ColumnMetadata)column);
			// Both null and DBNull become the JSON literal null.
			if (converted == null)
				return "null";
			if (converted is bool)
				return (bool)converted ? "true" : "false";
			if (converted is string)
				return JsonConvert.ToString((string)converted);
			return Convert.ToString(converted, CultureInfo.InvariantCulture);
		}
	}
}
