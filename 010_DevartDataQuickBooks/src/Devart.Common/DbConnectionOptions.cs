using System;
using System.Collections;
using System.Data.Common;
using System.Text;

namespace Devart.Common
{
	internal abstract class DbConnectionOptions : Devart.Data.IConnectionSettings, ICloneable
	{
		private readonly Hashtable values;
		protected bool fIsProxyPasswordSet;

		/// <summary>
		/// props maps each trimmed key to the name it is stored under. A null connection string
		/// gives no keys.
		/// </summary>
		protected DbConnectionOptions(string connectionString, Hashtable props)
		{
			values = Utils.CreateHashtable(true);
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder.ConnectionString = connectionString ?? "";
			foreach (string key in builder.Keys)
			{
				string name = (string)props[key.Trim()];
				if (name == null)
					throw new ArgumentException(string.Format("Unknown connection string parameter '{0}'.", key));
				values[name] = Convert.ToString(builder[key]);
			}
			// Records whether the proxy password came from the connection string itself.
			fIsProxyPasswordSet = values.ContainsKey("proxy password");
		}

		protected DbConnectionOptions(DbConnectionOptions options)
		{
			// The stored values are strings, so a shallow clone shares nothing that can change.
			values = (Hashtable)options.values.Clone();
			fIsProxyPasswordSet = options.fIsProxyPasswordSet;
		}

		protected static void AddProviderProperties(Hashtable props)
		{
			props.Add("proxy host", "proxy host");
			props.Add("proxy port", "proxy port");
			props.Add("proxy user", "proxy user");
			props.Add("proxy password", "proxy password");
			props.Add("persist security info", "persist security info");
		}

		protected string ConvertValueToString(string key, string defaultValue)
		{
			string value = (string)values[key];
			return value ?? defaultValue;
		}

		protected bool ConvertValueToBoolean(string key, bool defaultValue)
		{
			string value = (string)values[key];
			// A missing or empty value falls back to the default.
			if (string.IsNullOrEmpty(value))
				return defaultValue;
			// Accepts true/yes and false/no in any case, with surrounding spaces ignored. Any
			// other value throws.
			switch (value.Trim().ToLowerInvariant())
			{
				case "true":
				case "yes":
					return true;
				case "false":
				case "no":
					return false;
			}
			throw new ArgumentException(string.Format("Invalid value '{0}' for connection string parameter '{1}'.", value, key));
		}

		internal string GetProxyHost()
		{
			return ConvertValueToString("proxy host", "");
		}

		internal int GetProxyPort()
		{
			// Defaults to 8080. A value that is not numeric throws FormatException.
			return int.Parse(ConvertValueToString("proxy port", "8080"));
		}

		internal string GetProxyUser()
		{
			return ConvertValueToString("proxy user", "");
		}

		internal string GetProxyPassword()
		{
			return ConvertValueToString("proxy password", "");
		}

		internal void Remove(string key)
		{
			values.Remove(key);
		}

		public abstract object Clone();

		public virtual string ToConnectionString(bool useProxyPassword)
		{
			// In this base class the result is the same whether or not useProxyPassword is set.
			return ToString();
		}

		public override bool Equals(object value)
		{
			DbConnectionOptions options = value as DbConnectionOptions;
			return options != null && ToString() == options.ToString();
		}

		public override int GetHashCode()
		{
			return ToString().GetHashCode();
		}

		/// <summary>
		/// Keys are sorted ignoring case, so the same settings give the same text in any order.
		/// Equals and GetHashCode rely on that.
		/// </summary>
		public override string ToString()
		{
			StringBuilder text = new StringBuilder();
			ArrayList keys = new ArrayList(values.Keys);
			keys.Sort(StringComparer.OrdinalIgnoreCase);
			foreach (string key in keys)
				DbConnectionStringBuilder.AppendKeyValuePair(text, key, (string)values[key]);
			return text.ToString();
		}
	}
}
