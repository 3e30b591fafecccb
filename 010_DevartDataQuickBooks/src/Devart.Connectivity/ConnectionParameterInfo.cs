using System.Data;

namespace Devart.Connectivity
{
	// A parameter of a service request: its name for the user, its Label in the request, and its type.
	internal sealed class ConnectionParameterInfo
	{
		private bool enabled;
		private bool hidden;

		public ConnectionParameterInfo(string name, string label, DbType dbType)
		{
			Name = name;
			Label = label;
			DbType = dbType;
		}

		public string Name { get; private set; }

		public string Label { get; private set; }

		public DbType DbType { get; private set; }

		public bool IsEnabled
		{
			get { return enabled; }
		}

		public bool IsHidden
		{
			get { return hidden; }
		}

		public void SetEnabled(bool value)
		{
			enabled = value;
		}

		public void SetHidden(bool value)
		{
			hidden = value;
		}
	}
}
