using System;
using System.Collections.Generic;

namespace Devart.Common.Vs.DDEX
{
	// The OAuth 2 sign-in of a data source: where the user signs in, and how the code that comes back becomes "account;refresh token".
	public abstract class OAuthProviderBase
	{
		public abstract string RedirectUrl { get; }

		public abstract string GetAuthorizationUrl(string state);

		// The "account;refresh token" pair that the parameters of the redirect give.
		public abstract string GetConnectionString(IDictionary<string, string> parameters);

		// An external browser can only come back to a listener on this machine.
		public virtual bool SupportsInternalBrowserOAuth
		{
			get
			{
				Uri uri;
				return !(Uri.TryCreate(RedirectUrl, UriKind.Absolute, out uri) && uri.Scheme == Uri.UriSchemeHttp && uri.IsLoopback);
			}
		}

		public static Dictionary<string, string> ParseQuery(string query)
		{
			Dictionary<string, string> result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (string pair in query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int equals = pair.IndexOf('=');
				string name = Uri.UnescapeDataString((equals < 0 ? pair : pair.Substring(0, equals)).Replace('+', ' '));
				result[name] = equals < 0 ? "" : Uri.UnescapeDataString(pair.Substring(equals + 1).Replace('+', ' '));
			}
			return result;
		}

		// The pair from a redirect, or an exception with the error that the server sent back.
		internal string Complete(Dictionary<string, string> parameters, string state)
		{
			string error;
			if (parameters.TryGetValue("error", out error))
				throw new InvalidOperationException("The sign-in failed: " + error + ".");
			string returned;
			if (!parameters.TryGetValue("state", out returned) || returned != state)
				throw new InvalidOperationException("The sign-in answer does not belong to this request.");
			return GetConnectionString(parameters);
		}
	}
}
