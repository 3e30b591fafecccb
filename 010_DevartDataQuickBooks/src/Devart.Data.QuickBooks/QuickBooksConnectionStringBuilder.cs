/*
 * Exposes the connection keywords as typed properties over the base keyword dictionary; keyword
 * names contain spaces, such as "Company Id". Getters go through GetString and GetBoolean, so a
 * missing keyword reads as "" or false instead of throwing.
 */
using System;
using System.Data.Common;

namespace Devart.Data.QuickBooks
{
	public class QuickBooksConnectionStringBuilder : DbConnectionStringBuilder
	{
		public QuickBooksConnectionStringBuilder()
		{
		}

		public QuickBooksConnectionStringBuilder(string connectionString)
		{
			ConnectionString = connectionString;
		}

		public string CompanyId
		{
			get { return GetString("Company Id"); }
			set { this["Company Id"] = value; }
		}

		public bool Sandbox
		{
			get { return GetBoolean("Sandbox"); }
			set { this["Sandbox"] = value; }
		}

		public string RefreshToken
		{
			get { return GetString("Refresh Token"); }
			set { this["Refresh Token"] = value; }
		}

		public string ClientId
		{
			get { return GetString("Client Id"); }
			set { this["Client Id"] = value; }
		}

		public string ClientSecret
		{
			get { return GetString("Client Secret"); }
			set { this["Client Secret"] = value; }
		}

		public string Server
		{
			get { return GetString("Server"); }
			set { this["Server"] = value; }
		}

		public bool PersistSecurityInfo
		{
			get { return GetBoolean("Persist Security Info"); }
			set { this["Persist Security Info"] = value; }
		}

		private string GetString(string keyword)
		{
			object value;
			// A present value is converted with Convert.ToString, so a stored number reads back as
			// its text.
			return TryGetValue(keyword, out value) ? Convert.ToString(value) : "";
		}

		private bool GetBoolean(string keyword)
		{
			object value;
			// The && stops at a missing key; a present text other than "true" or "false" (any
			// case) makes Convert.ToBoolean throw FormatException.
			return TryGetValue(keyword, out value) && Convert.ToBoolean(value);
		}
	}
}
