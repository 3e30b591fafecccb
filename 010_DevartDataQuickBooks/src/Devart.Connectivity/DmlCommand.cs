using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;

namespace Devart.Connectivity
{
	// The parts that the text of a DmlCommand is made of, and how their values are written.
	internal abstract class DmlCommandBase
	{
		private string dateFormat = "yyyy-MM-dd";
		private string dateTimeFormat = "yyyy-MM-ddTHH:mm:ss";
		private readonly Stack<Frame> containers = new Stack<Frame>();
		/// <summary>
		/// afterName is set while a member name waits for its value, so that value gets no comma.
		/// memberStart and memberFollows record the text length before that member and whether its
		/// container already had items.
		/// </summary>
		private bool afterName;
		private int memberStart = -1;
		private bool memberFollows;

		// An open JSON object or array; an array member with no items is taken out again.
		private sealed class Frame
		{
			public bool HasItems;
			public int Start = -1;
			public bool ParentHadItems;
		}

		// A part of the text.
		internal abstract class Part
		{
			internal abstract void Write(DmlCommandBase owner, CompiledStatement statement, StringBuilder text);
		}

		// The value of a parameter; an array parameter is written by ToJsonString.
		internal class ParameterValue : Part
		{
			private readonly int index;
			private readonly ColumnNameInfo column;
			private readonly string arrayObject;
			private readonly object defaultValue;

			internal ParameterValue(int index, ColumnNameInfo column, string arrayObject, object defaultValue)
			{
				this.index = index;
				this.column = column;
				this.arrayObject = arrayObject;
				this.defaultValue = defaultValue;
			}

			public int GetIndex()
			{
				return index;
			}

			public ColumnMetadata GetColumn()
			{
				return (ColumnMetadata)column;
			}

			internal override void Write(DmlCommandBase owner, CompiledStatement statement, StringBuilder text)
			{
				// Called first so that a comma goes in before the value when one is needed.
				owner.Item(text);
				CompiledStatement.Parameter parameter = statement.GetParameter(index);
				object value = parameter.GetValueOrNull();
				if (arrayObject != null)
					text.Append(owner.ToJsonString(this, value ?? DBNull.Value));
				else
				{
					if (value == null)
						value = owner.GetDefaultValue(column) ?? defaultValue;
					text.Append(owner.FormatValue(value, column != null ? ((ColumnTypeInfo)column).GetDbType() : parameter.DbType, column));
				}
			}
		}

		internal sealed class Literal : Part
		{
			private readonly string value;

			internal Literal(string value)
			{
				this.value = value;
			}

			internal override void Write(DmlCommandBase owner, CompiledStatement statement, StringBuilder text)
			{
				// Written as is. It neither adds a comma nor counts as an item, so a literal
				// inside a container must carry its own separators.
				text.Append(value);
			}
		}

		// A JSON fragment that is known only when the values are: it gives a member list, or nothing.
		internal class DeferredFragment : ParameterValue
		{
			public DeferredFragment(int index, ColumnMetadata column, object defaultValue)
				: base(index, column, null, defaultValue)
			{
			}

			public virtual string BuildParentRefClause(CompiledStatement statement)
			{
				return null;
			}

			public virtual string BuildRefClause(CompiledStatement statement)
			{
				return BuildParentRefClause(statement);
			}

			internal override void Write(DmlCommandBase owner, CompiledStatement statement, StringBuilder text)
			{
				string clause = BuildRefClause(statement);
				if (string.IsNullOrEmpty(clause))
					return;
				owner.Item(text);
				text.Append(clause);
			}
		}

		// A member whose value is written between a prefix and a suffix.
		internal abstract class WrappedMember : Part
		{
			protected string prefix = "";
			protected string suffix = "";

			public void SetPrefix(string value)
			{
				prefix = value;
			}

			public void SetSuffix(string value)
			{
				suffix = value;
			}
		}

		// A member that is written only when another parameter has the given value.
		internal sealed class ConditionalMember : WrappedMember
		{
			private readonly int index;
			private readonly ColumnNameInfo column;
			private readonly string name;
			private readonly int conditionIndex;
			private readonly DbType conditionType;
			private readonly object conditionValue;

			internal ConditionalMember(int index, ColumnNameInfo column, string name, int conditionIndex, DbType conditionType, object conditionValue)
			{
				this.index = index;
				this.column = column;
				this.name = name;
				this.conditionIndex = conditionIndex;
				this.conditionType = conditionType;
				this.conditionValue = conditionValue;
			}

			internal override void Write(DmlCommandBase owner, CompiledStatement statement, StringBuilder text)
			{
				object condition = statement.GetParameter(conditionIndex).GetValueOrNull();
				// Written only when the condition parameter is not null and, after being converted
				// to bool for a Boolean DbType or to string otherwise, it equals conditionValue.
				// conditionValue must be of that type for Equals to succeed.
				if (condition == null || !conditionValue.Equals(Convert.ChangeType(condition, DbTypeToType(conditionType), CultureInfo.InvariantCulture)))
					return;
				owner.Item(text);
				text.Append(owner.FormatName(name)).Append(prefix);
				text.Append(owner.FormatValue(statement.GetParameter(index).GetValueOrNull(), ((ColumnTypeInfo)column).GetDbType(), column)).Append(suffix);
			}

			private static Type DbTypeToType(DbType type)
			{
				return type == DbType.Boolean ? typeof(bool) : typeof(string);
			}
		}

		// JSON structure: an object or array bracket, a member name, a literal value.
		internal sealed class Token : Part
		{
			private readonly char bracket;
			private readonly string name;
			private readonly object value;
			private readonly DbType dbType;
			private readonly ColumnNameInfo column;

			internal Token(char bracket, string name, object value, DbType dbType, ColumnNameInfo column)
			{
				this.bracket = bracket;
				this.name = name;
				this.value = value;
				this.dbType = dbType;
				this.column = column;
			}

			internal override void Write(DmlCommandBase owner, CompiledStatement statement, StringBuilder text)
			{
				if (bracket == '}' || bracket == ']')
				{
					Frame frame = owner.containers.Pop();
					// An empty array that is a member's value is removed together with its name
					// and leading comma. For example, if the text is 6 chars long before ",name",
					// it is cut back to 6, and the parent gets back the HasItems state it had
					// before the member.
					if (bracket == ']' && !frame.HasItems && frame.Start >= 0)
					{
						text.Length = frame.Start;
						// Needs a parent frame, so a member name must only be written inside an
						// open container.
						owner.containers.Peek().HasItems = frame.ParentHadItems;
					}
					else
						text.Append(bracket);
					return;
				}
				bool member = owner.afterName;
				int start = owner.memberStart;
				bool parentHadItems = owner.memberFollows;
				// The length is taken before Item adds a comma, so a removed member also takes its
				// comma with it.
				int before = text.Length;
				bool hadItems = owner.containers.Count > 0 && owner.containers.Peek().HasItems;
				owner.Item(text);
				if (bracket != '\0')
				{
					text.Append(bracket);
					// Only an array that directly follows a name records where that member began;
					// other containers are never cut.
					owner.containers.Push(new Frame { Start = member && bracket == '[' ? start : -1, ParentHadItems = parentHadItems });
				}
				else if (name != null)
				{
					owner.memberFollows = hadItems;
					owner.memberStart = before;
					text.Append(owner.FormatName(name));
					owner.afterName = true;
				}
				else
					text.Append(owner.FormatValue(value, dbType, column));
			}
		}

		// Starts an item of the current JSON object or array: a comma goes before all but the first.
		internal void Item(StringBuilder text)
		{
			if (afterName || containers.Count == 0)
			{
				afterName = false;
				return;
			}
			if (containers.Peek().HasItems)
				text.Append(',');
			containers.Peek().HasItems = true;
		}

		/// <summary>
		/// Resets the writer state at the start of each build, so one command can build text for
		/// many statements. Two builds must not run at the same time.
		/// </summary>
		internal void BeginWrite()
		{
			containers.Clear();
			afterName = false;
			memberStart = -1;
		}

		internal virtual string FormatName(string name)
		{
			return name;
		}

		public void SetDateFormat(string format)
		{
			dateFormat = format;
		}

		public void SetDateTimeFormat(string format)
		{
			dateTimeFormat = format;
		}

		protected virtual object GetDefaultValue(ColumnNameInfo column)
		{
			return null;
		}

		protected virtual string ToJsonString(Part parameter, object value)
		{
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		protected virtual string FormatValue(object value, DbType dbType, ColumnNameInfo column)
		{
			if (value == null || value is DBNull)
				return "";
			if (value is bool)
				return (bool)value ? "true" : "false";
			if (value is DateTimeOffset)
				value = ((DateTimeOffset)value).UtcDateTime;
			if (value is DateTime)
				return ((DateTime)value).ToString(dbType == DbType.Date ? dateFormat : dateTimeFormat, CultureInfo.InvariantCulture);
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}
	}

	// The text of a request to the service, made of literal parts and parameter values that are written when it is sent.
	internal class DmlCommand : DmlCommandBase
	{
		private readonly List<Part> parts = new List<Part>();

		protected void Add(Part part)
		{
			parts.Add(part);
		}

		// Appends literal text.
		public void AppendText(string value)
		{
			parts.Add(new Literal(value));
		}

		// Appends the value of a parameter.
		public ParameterValue AppendParameter(int index, ColumnNameInfo column, object defaultValue)
		{
			ParameterValue part = new ParameterValue(index, column, null, defaultValue);
			parts.Add(part);
			return part;
		}

		// Appends the value of an array parameter.
		public ParameterValue AppendArrayParameter(int index, ColumnNameInfo column, string arrayObject, object defaultValue)
		{
			// The empty string still marks the part as an array parameter, because ParameterValue
			// checks only for null.
			ParameterValue part = new ParameterValue(index, column, arrayObject ?? "", defaultValue);
			parts.Add(part);
			return part;
		}

		// The text with the values of the statement's parameters.
		public object BuildText(CompiledStatement statement)
		{
			StringBuilder text = new StringBuilder();
			BeginWrite();
			foreach (Part part in parts)
				part.Write(this, statement, text);
			return text.ToString();
		}

		public virtual object BuildUrlParameters(CompiledStatement statement)
		{
			return BuildText(statement);
		}

		/// <summary>
		/// BuildUrlParameters overrides must return a string, or this cast throws.
		/// </summary>
		public string GetQueryStringUrl(CompiledStatement statement)
		{
			return (string)BuildUrlParameters(statement);
		}
	}
}
