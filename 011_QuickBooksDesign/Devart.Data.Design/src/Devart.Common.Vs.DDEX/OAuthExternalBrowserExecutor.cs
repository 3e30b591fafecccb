/*
 * Runs an OAuth sign-in in the system browser and catches the redirect on a local HttpListener.
 * Run starts the listener on the redirect URL's host and port, opens the provider's authorization
 * URL with a fresh random state, and pumps the message loop while it waits. It answers each
 * request until one reaches the redirect path or the timeout passes. The provider checks the state
 * and turns the query into the result, and the finally block calls Dispose to close the listener
 * whenever Run returns.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace Devart.Common.Vs.DDEX
{
	// Signs in through the system browser: listens on the (loopback) redirect URL and takes the code that the browser brings back.
	public class OAuthExternalBrowserExecutor : IDisposable
	{
		/// <summary>
		/// Static, so one replacement changes how every instance opens the URL and how long it
		/// waits.
		/// </summary>
		internal static Action<string> OpenBrowser = url => Process.Start(url);
		internal static TimeSpan Timeout = TimeSpan.FromMinutes(5);

		private readonly OAuthProviderBase provider;
		private HttpListener listener;

		public OAuthExternalBrowserExecutor(OAuthProviderBase provider)
		{
			this.provider = provider;
		}

		// "account;refresh token", or null when the sign-in failed or was not finished in time.
		public string Run(Form owner)
		{
			try
			{
				Uri redirect = new Uri(provider.RedirectUrl);
				listener = new HttpListener();
				listener.Prefixes.Add(redirect.GetLeftPart(UriPartial.Authority) + "/");
				listener.Start();
				string state = Guid.NewGuid().ToString("N");
				// The wait begins before the browser opens, so the listener is already waiting
				// when the redirect comes back.
				IAsyncResult pending = listener.BeginGetContext(null, null);
				OpenBrowser(provider.GetAuthorizationUrl(state));
				DateTime end = DateTime.UtcNow + Timeout;
				while (true)
				{
					// Waits in 50 ms slices and calls DoEvents between them so the owner form
					// stays responsive; the deadline is checked only while no request has arrived.
					while (!pending.AsyncWaitHandle.WaitOne(50))
					{
						Application.DoEvents();
						if (DateTime.UtcNow > end)
							return null;
					}
					HttpListenerContext context = listener.EndGetContext(pending);
					// A trailing slash is ignored, so "/callback/" matches "/callback"; any other
					// path gets a 404 and a new wait under the same deadline.
					if (context.Request.Url.AbsolutePath.TrimEnd('/') != redirect.AbsolutePath.TrimEnd('/'))
					{
						Answer(context, 404, "Not found.");
						pending = listener.BeginGetContext(null, null);
						continue;
					}
					try
					{
						string result = provider.Complete(OAuthProviderBase.ParseQuery(context.Request.Url.Query), state);
						Answer(context, 200, "The sign-in is complete. You can close this window.");
						return result;
					}
					catch (Exception e)
					{
						// The browser page shows the error first, then the rethrow reaches the
						// outer catch, which shows it to the user and returns null.
						Answer(context, 400, e.Message);
						throw;
					}
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(owner, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}
			finally
			{
				Dispose();
			}
		}

		private static void Answer(HttpListenerContext context, int status, string text)
		{
			byte[] data = Encoding.UTF8.GetBytes("<html><body><p>" + WebUtility.HtmlEncode(text) + "</p></body></html>");
			context.Response.StatusCode = status;
			context.Response.ContentType = "text/html; charset=utf-8";
			context.Response.ContentLength64 = data.Length;
			context.Response.OutputStream.Write(data, 0, data.Length);
			context.Response.Close();
		}

		public void Dispose()
		{
			if (listener != null)
			{
				listener.Close();
				listener = null;
			}
		}
	}
}
