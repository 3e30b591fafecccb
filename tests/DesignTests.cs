using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Devart.Common.Vs.DDEX;
using Devart.Data.QuickBooks;
using Devart.Data.QuickBooks.Design;
using Xunit;

namespace QuickBooks.Tests
{
	// The design-time dialogs, editors, designers and serializers (011), run under Xvfb.
	public class DesignTests : IClassFixture<StandIn>
	{
		private readonly StandIn standIn;

		public DesignTests(StandIn standIn)
		{
			this.standIn = standIn;
		}

		private static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		// Clicks the button and closes each message box it shows; returns their texts.
		private static List<string> Click(Button button)
		{
			List<string> messages = new List<string>();
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
			timer.Tick += (s, e) =>
			{
				foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
				{
					messages.Add(string.Join(" ", box.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
						.Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(box))));
					box.Close();
				}
			};
			timer.Start();
			try
			{
				button.PerformClick();
			}
			finally
			{
				timer.Dispose();
			}
			return messages;
		}

		[Fact]
		public void ConnectFormFieldsGiveTheConnectionString()
		{
			QuickBooksConnection connection = new QuickBooksConnection("Company Id=1;Refresh Token=old;Client Id=a;Client Secret=b;Server=http://127.0.0.1:1");
			using (QuickBooksConnectForm form = new QuickBooksConnectForm(connection))
			{
				form.Show();
				Assert.Equal("1", Find<TextBox>(form, "tbCompanyId").Text);
				Assert.True(Find<CheckBox>(form, "ckbCustomApp").Checked);
				Find<TextBox>(form, "tbCompanyId").Text = "42";
				Find<TextBox>(form, "tbAccessToken").Text = "token";
				Find<CheckBox>(form, "ckbSandbox").Checked = true;
				Find<CheckBox>(form, "ckbCustomApp").Checked = false;
				Assert.False(Find<TextBox>(form, "tbClientId").Enabled);
				QuickBooksConnectionStringBuilder builder = new QuickBooksConnectionStringBuilder(form.ConnectionString);
				Assert.Equal("42", builder.CompanyId);
				Assert.Equal("token", builder.RefreshToken);
				Assert.True(builder.Sandbox);
				Assert.Equal("", builder.ClientId);
				Assert.True(builder.PersistSecurityInfo);
				Assert.Equal("http://127.0.0.1:1", builder.Server);
			}
		}

		[Fact]
		public void WebLoginFillsCompanyIdAndRefreshTokenFromTheStandIn()
		{
			Action<string> browser = OAuthExternalBrowserExecutor.OpenBrowser;
			OAuthExternalBrowserExecutor.OpenBrowser = url => ThreadPool.QueueUserWorkItem(_ =>
			{
				using (WebResponse response = WebRequest.Create(url).GetResponse())
				{
				}
			});
			try
			{
				QuickBooksConnection connection = new QuickBooksConnection(standIn.ConnectionString.Replace(standIn.Server.RefreshToken, "").Replace(standIn.Server.RealmId, ""));
				using (QuickBooksConnectForm form = new QuickBooksConnectForm(connection))
				{
					form.Show();
					Find<TextBox>(form, "tbRedirectUrl").Text = standIn.Server.RedirectUri;
					Assert.Empty(Click(Find<Button>(form, "btOAuthConnect")));
					Assert.Equal(standIn.Server.RealmId, Find<TextBox>(form, "tbCompanyId").Text);
					Assert.Equal(standIn.Server.RefreshToken, Find<TextBox>(form, "tbAccessToken").Text);
					using (QuickBooksConnection opened = standIn.Open(form.ConnectionString))
						Assert.Equal(System.Data.ConnectionState.Open, opened.State);
				}
			}
			finally
			{
				OAuthExternalBrowserExecutor.OpenBrowser = browser;
			}
			Assert.Contains(standIn.Server.Requests, r => r.StartsWith("GET /connect/oauth2"));
		}

		[Fact]
		public void ConnectShowsTheLicenceRefusalAndKeepsTheConnectionString()
		{
			string original = standIn.ConnectionString.Replace(standIn.Server.RealmId, "");
			QuickBooksConnection connection = new QuickBooksConnection(original);
			int requests = standIn.Server.Requests.Count;
			using (QuickBooksConnectForm form = new QuickBooksConnectForm(connection))
			{
				form.Show();
				Assert.Equal("", Find<TextBox>(form, "tbCompanyId").Text);
				List<string> messages = Click(Find<Button>(form, "btConnect"));
				Assert.Single(messages);
				Assert.NotEqual(DialogResult.OK, form.DialogResult);
				form.Close();
			}
			Assert.Equal(original, connection.ConnectionString);
			Assert.Equal(requests, standIn.Server.Requests.Count);
		}
	}
}
