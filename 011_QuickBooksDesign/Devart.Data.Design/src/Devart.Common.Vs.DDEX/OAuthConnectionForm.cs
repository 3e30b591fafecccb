/*
 * Runs a web sign-in in an embedded browser. On load the browser opens the provider's
 * authorization URL with a random state value. The first navigation to an address that starts with
 * the provider's redirect URL is stopped, and its query goes to the provider, with the same state,
 * to finish the sign-in. Success stores the result and closes with OK; an error is shown and
 * closes with Cancel.
 */
using System;
using System.Windows.Forms;

namespace Devart.Common.Vs.DDEX
{
	// Signs in inside the form's own browser and catches the navigation to the redirect URL.
	public class OAuthConnectionForm : Form
	{
		private readonly OAuthProviderBase provider;
		/// <summary>
		/// One value per form, 32 hex digits, passed both when building the URL and when
		/// completing.
		/// </summary>
		private readonly string state = Guid.NewGuid().ToString("N");
		private readonly WebBrowser browser;

		public OAuthConnectionForm(OAuthProviderBase provider)
		{
			this.provider = provider;
			browser = new WebBrowser { Dock = DockStyle.Fill, ScriptErrorsSuppressed = true };
			browser.Navigating += browser_Navigating;
			Controls.Add(browser);
			ClientSize = new System.Drawing.Size(800, 600);
			StartPosition = FormStartPosition.CenterParent;
			Text = "Web Login";
		}

		// "account;refresh token" after the sign-in.
		public string ConnectionString { get; private set; }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			browser.Navigate(provider.GetAuthorizationUrl(state));
		}

		private void browser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
		{
			if (!e.Url.AbsoluteUri.StartsWith(provider.RedirectUrl, StringComparison.OrdinalIgnoreCase))
				return;
			// Cancelled, so the browser never loads the redirect address itself.
			e.Cancel = true;
			try
			{
				ConnectionString = provider.Complete(OAuthProviderBase.ParseQuery(e.Url.Query), state);
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				DialogResult = DialogResult.Cancel;
			}
		}
	}
}
