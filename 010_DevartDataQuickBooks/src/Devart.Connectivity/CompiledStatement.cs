using System;
using System.Collections.Generic;
using System.Data;

namespace Devart.Connectivity
{
	// The parameters of a statement with their values, found by name or by index.
	internal sealed class CompiledStatement
	{
		private readonly List<Parameter> parameters = new List<Parameter>();

		internal sealed class Parameter
		{
			internal Parameter(string name, DbType dbType, object value)
			{
				Name = name;
				DbType = dbType;
				Value = value;
			}

			public string Name { get; private set; }

			public DbType DbType { get; set; }

			public object Value { get; set; }

			/// <summary>
			/// DBNull and null both come back as null.
			/// </summary>
			public object GetValueOrNull()
			{
				return Value is DBNull ? null : Value;
			}
		}

		public int Count
		{
			get { return parameters.Count; }
		}

		public Parameter this[string name]
		{
			get { return GetParameter(name); }
		}

		public Parameter GetParameter(string name)
		{
			return parameters[IndexOf(name)];
		}

		public Parameter GetParameter(int index)
		{
			// An index outside 0..Count-1 throws ArgumentOutOfRangeException.
			return parameters[index];
		}

		// The index of a parameter.
		public int IndexOf(string name)
		{
			// Names are matched ignoring case. An unknown name throws instead of returning -1.
			int index = parameters.FindIndex(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
			if (index < 0)
				throw new ArgumentException(string.Format("Parameter '{0}' is not defined.", name));
			return index;
		}

		// Adds a parameter, or sets the one of that name.
		public void SetParameter(string name, DbType dbType, object value)
		{
			// A name that differs only in case updates the existing parameter and keeps its first
			// spelling.
			int index = parameters.FindIndex(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
			if (index < 0)
				parameters.Add(new Parameter(name, dbType, value));
			else
			{
				parameters[index].DbType = dbType;
				parameters[index].Value = value;
			}
		}
	}
}
