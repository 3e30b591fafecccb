using System;
using System.Collections.Generic;

namespace Devart.Connectivity.Sql
{
	// Rows held in memory: a table read from the service, or the result of a query evaluated by the provider. null is SQL NULL.
	internal sealed class RowSet
	{
		public readonly List<string> Names = new List<string>();
		public readonly List<Type> Types = new List<Type>();
		public readonly List<object[]> Rows = new List<object[]>();

		public void AddColumn(string name, Type type)
		{
			Names.Add(name);
			Types.Add(type);
		}
	}
}
