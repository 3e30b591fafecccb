/*
 * Parses a connection string into QuickBooks settings. A static table maps each accepted keyword,
 * including the space-free aliases, to a canonical name. The base class reads the string against
 * that table, and the constructor then copies each canonical value into a field. The copy
 * constructor backs Clone and the proxy-password branch of ToConnectionString, and the getters
 * return the parsed fields.
 */
using System;
using System.Collections;

using Devart.Common;
using Devart.Data;

namespace Devart.Data.QuickBooks
{
	#region QuickBooksSettings

	/// <summary>
	/// Represents advanced connection settings for the QuickBooksConnection.
	/// </summary>
	internal sealed class QuickBooksSettings : DbConnectionOptions
	{
		/// <summary>
		/// Keyword table shared by every instance: keys are the accepted spellings, values are the
		/// canonical names the constructor reads.
		/// </summary>
		private static readonly Hashtable props;
		private string fCompanyID;
		private bool fSandbox;
		private string fRefreshToken;
		private string fClientId;
		private string fClientSecret;
		private string fServer;

		static QuickBooksSettings()
		{
			props = Devart.Common.Utils.CreateHashtable(true);
			AddProviderProperties(props);
			// "company id" and "companyid" both resolve to "company id", so either spelling fills
			// fCompanyID; the other two-word keys pair up the same way.
			props.Add("company id", "company id");
			props.Add("companyid", "company id");
			props.Add("sandbox", "sandbox");
			props.Add("refresh token", "refresh token");
			props.Add("refreshtoken", "refresh token");
			props.Add("client id", "client id");
			props.Add("clientid", "client id");
			props.Add("client secret", "client secret");
			props.Add("clientsecret", "client secret");
			props.Add("server", "server");
		}

		public QuickBooksSettings(string connectionString) :
			base(connectionString, props)
		{
			// The second argument is the default for a missing keyword, so absent strings come
			// back as "" and an absent sandbox as false.
			fCompanyID = ConvertValueToString("company id", "");
			fSandbox = ConvertValueToBoolean("sandbox", false);
			fRefreshToken = ConvertValueToString("refresh token", "");
			fClientId = ConvertValueToString("client id", "");
			fClientSecret = ConvertValueToString("client secret", "");
			fServer = ConvertValueToString("server", "");
		}

		/// <summary>
		/// Copies the parsed fields directly rather than re-reading a connection string.
		/// </summary>
		public QuickBooksSettings(QuickBooksSettings opts) : base(opts)
		{
			fCompanyID = opts.fCompanyID;
			fSandbox = opts.fSandbox;
			fRefreshToken = opts.fRefreshToken;
			fClientId = opts.fClientId;
			fClientSecret = opts.fClientSecret;
			fServer = opts.fServer;
		}

		public override object Clone()
		{
			return new QuickBooksSettings(this);
		}

		#region Properties

		public string GetCompanyId()
		{
			return fCompanyID;
		}

		public bool IsSandbox()
		{
			return fSandbox;
		}

		public string GetRefreshToken()
		{
			return fRefreshToken;
		}

		public string GetClientId()
		{
			return fClientId;
		}

		public string GetClientSecret()
		{
			return fClientSecret;
		}

		// The address of the QuickBooks Online API and OAuth server; empty for Intuit's own.
		public string GetServer()
		{
			return fServer;
		}

		#endregion

		#region Dialog support

		public override bool Equals(object value)
		{
			QuickBooksSettings opts = value as QuickBooksSettings;
			if (opts == null)
				return false;

			return base.Equals(value) &&
				fCompanyID == opts.fCompanyID &&
				fSandbox == opts.fSandbox &&
				fRefreshToken == opts.fRefreshToken &&
				fClientId == opts.fClientId &&
				fClientSecret == opts.fClientSecret;
		}

		public override string ToConnectionString(bool useProxyPassword)
		{
			// Builds a copy so that removing the proxy password keyword for output leaves this
			// instance unchanged.
			if (useProxyPassword && !fIsProxyPasswordSet)
			{
				// hide "Proxy Password" value
				QuickBooksSettings opts = new QuickBooksSettings(this);
				opts.Remove(Devart.Common.ProxyOptions.ProxyPasswordKeyword);
				return opts.ToString();
			}
			else
				return base.ToString();
		}

		public override int GetHashCode()
		{
			return base.GetHashCode() | fCompanyID.GetHashCode() | fSandbox.GetHashCode() 
				| fRefreshToken.GetHashCode() | fClientId.GetHashCode() | fClientSecret.GetHashCode();
		}

		#endregion
	}

	#endregion
}
