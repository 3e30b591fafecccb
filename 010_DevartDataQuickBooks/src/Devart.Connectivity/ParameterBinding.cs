using System.Collections.Generic;

namespace Devart.Connectivity
{
	// Sets a statement's parameters from rows of values: mapping gives the parameter of each value's index.
	internal sealed class ParameterBinding
	{
		private readonly CompiledStatement statement;
		private readonly Dictionary<int, string> mapping;
		private Dictionary<object, object[]> portion = new Dictionary<object, object[]>();

		public ParameterBinding(CompiledStatement statement, Dictionary<int, string> mapping)
		{
			this.statement = statement;
			this.mapping = mapping;
		}

		public void SetPortion(Dictionary<object, object[]> rows)
		{
			portion = rows;
		}

		// The statement with each row's values in turn.
		internal IEnumerable<CompiledStatement> GetRows()
		{
			foreach (object[] row in portion.Values)
			{
				foreach (KeyValuePair<int, string> parameter in mapping)
					statement.GetParameter(parameter.Value).Value = row[parameter.Key];
				yield return statement;
			}
		}
	}
}
