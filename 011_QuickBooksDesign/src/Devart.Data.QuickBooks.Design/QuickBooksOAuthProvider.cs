using System;
using System.Collections.Generic;
using Devart.Common.Vs.DDEX;

namespace Devart.Data.QuickBooks.Design
{
	// The sign-in to QuickBooks Online (Intuit's OAuth 2): the authorization URL, and the code exchanged by the provider for the refresh token.
	public class QuickBooksOAuthProvider : OAuthProviderBase
	{
		private const string AuthorizationUrl = "https://appcenter.intuit.com/connect/oauth2";
		private const string AuthorizationPath = "/connect/oauth2";
		private const string Scope = "com.intuit.quickbooks.accounting";

		// The product's own OAuth app: placeholders, as the licence keys are.
		private const string DefaultClientId = "";
		private const string DefaultClientSecret = "";
		private const string DefaultRedirectUrl = "";

		private readonly bool sandbox;
		private readonly string clientId;
		private readonly string clientSecret;
		private readonly string redirectUrl;

		public QuickBooksOAuthProvider(bool sandbox, bool customApp, string clientId, string clientSecret, string redirectUrl)
		{
			this.sandbox = sandbox;
			this.clientId = customApp ? clientId : DefaultClientId;
			this.clientSecret = customApp ? clientSecret : DefaultClientSecret;
			this.redirectUrl = customApp ? redirectUrl : DefaultRedirectUrl;
		}

		// The address of the QuickBooks Online API and OAuth server (the connection's Server); empty for Intuit's own.
		public string Server { get; set; }

		public override string RedirectUrl
		{
			get { return redirectUrl; }
		}

		public override string GetAuthorizationUrl(string state)
		{
			string url = string.IsNullOrEmpty(Server) ? AuthorizationUrl : Server.TrimEnd('/') + AuthorizationPath;
			return url + "?client_id=" + Uri.EscapeDataString(clientId) + "&response_type=code&scope=" + Uri.EscapeDataString(Scope) +
				"&redirect_uri=" + Uri.EscapeDataString(redirectUrl) + "&state=" + Uri.EscapeDataString(state);
		}

		public override string GetConnectionString(IDictionary<string, string> parameters)
		{
			string code, realmId;
			if (!parameters.TryGetValue("code", out code) || !parameters.TryGetValue("realmId", out realmId))
				throw new InvalidOperationException("The sign-in answer has no code or company.");
			QuickBooksConnectionStringBuilder builder = new QuickBooksConnectionStringBuilder();
			builder.ClientId = clientId;
			builder.ClientSecret = clientSecret;
			builder.Sandbox = sandbox;
			if (!string.IsNullOrEmpty(Server))
				builder.Server = Server;
			string refreshToken = new ConnectionContext(new QuickBooksSettings(builder.ConnectionString)).ExchangeCode(code, redirectUrl);
			return realmId + ";" + refreshToken;
		}
	}
}
