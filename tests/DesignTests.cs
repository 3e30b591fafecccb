using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;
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

		/// <summary>
		/// Searches all descendants; Single throws unless exactly one control has the name.
		/// </summary>
		private static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		// Clicks the button and closes each message box it shows; returns their texts.
		private static List<string> Click(Button button)
		{
			List<string> messages = new List<string>();
			// MessageBox's modal loop still pumps messages, so this timer ticks while a box is
			// open. Boxes are found by the type name MessageBoxForm, the form Mono's WinForms
			// uses. Their text is every non-public string field joined in no set order, so callers
			// match it with Contains.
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
				// Disposing stops the timer, so it cannot close boxes shown by a later test.
				timer.Dispose();
			}
			return messages;
		}

		// Runs open, which shows a modal form; drive works the first visible form that match accepts, then the form is closed if still open.
		private static void Drive(Action open, Func<Form, bool> match, Action<Form> drive)
		{
			Exception error = null;
			bool driven = false;
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
			// The timer stops at the first match, so drive runs only once, even if it opens nested
			// dialogs that pump messages.
			timer.Tick += (s, e) =>
			{
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
				if (form == null)
					return;
				timer.Stop();
				driven = true;
				// An exception escaping Tick would reach the message loop, not the test. It is
				// kept here and rethrown with its own stack after open returns.
				try
				{
					drive(form);
				}
				catch (Exception ex)
				{
					error = ex;
				}
				// Setting DialogResult closes a modal form. A result that drive already chose is
				// kept, and None becomes Cancel because None would leave the form open.
				if (form.Visible)
					form.DialogResult = form.DialogResult == DialogResult.None ? DialogResult.Cancel : form.DialogResult;
			};
			timer.Start();
			try
			{
				open();
			}
			finally
			{
				timer.Dispose();
			}
			if (error != null)
				ExceptionDispatchInfo.Capture(error).Throw();
			// Fails if open returned before any matching form became visible.
			Assert.True(driven);
		}

		// What a property grid gives an editor: the instance edited, and the dialog and drop-down services.
		private sealed class EditorHost : ITypeDescriptorContext, IWindowsFormsEditorService
		{
			/// <summary>
			/// Gets the dialog from ShowDialog, or the control from DropDownControl.
			/// </summary>
			private readonly Action<Control> drive;

			public EditorHost(object instance, Action<Control> drive)
			{
				Instance = instance;
				this.drive = drive;
			}

			public object Instance { get; private set; }
			public IContainer Container { get; set; }
			public PropertyDescriptor PropertyDescriptor { get { return null; } }

			public object GetService(Type serviceType)
			{
				// Only the editor service is offered; any other service an editor asks for is
				// null.
				return serviceType == typeof(IWindowsFormsEditorService) ? this : null;
			}

			public DialogResult ShowDialog(Form dialog)
			{
				DialogResult result = DialogResult.None;
				Drive(() => result = dialog.ShowDialog(), f => f == dialog, f => drive(f));
				return result;
			}

			/// <summary>
			/// A property grid returns from here when CloseDropDown is called. Here the drop-down
			/// ends when drive returns, so CloseDropDown does nothing, and disposing the form also
			/// disposes the control.
			/// </summary>
			public void DropDownControl(Control control)
			{
				using (Form dropDown = new Form())
				{
					control.Dock = DockStyle.Fill;
					dropDown.Controls.Add(control);
					dropDown.Show();
					drive(control);
				}
			}

			public void CloseDropDown()
			{
			}

			public void OnComponentChanged()
			{
			}

			/// <summary>
			/// Every change is allowed and nothing is notified.
			/// </summary>
			public bool OnComponentChanging()
			{
				return true;
			}
		}

		[Fact]
		public void ConnectFormFieldsGiveTheConnectionString()
		{
			// Client Id and Client Secret in the string make the form start with Custom App
			// ticked.
			QuickBooksConnection connection = new QuickBooksConnection("Company Id=1;Refresh Token=old;Client Id=a;Client Secret=b;Server=http://127.0.0.1:1");
			using (QuickBooksConnectForm form = new QuickBooksConnectForm(connection))
			{
				form.Show();
				Assert.Equal("1", Find<TextBox>(form, "tbCompanyId").Text);
				Assert.True(Find<CheckBox>(form, "ckbCustomApp").Checked);
				Find<TextBox>(form, "tbCompanyId").Text = "42";
				Find<TextBox>(form, "tbAccessToken").Text = "token";
				Find<CheckBox>(form, "ckbSandbox").Checked = true;
				// Unticking Custom App disables the Client Id box and leaves ClientId empty in the
				// result. The Access Token box maps to RefreshToken.
				Find<CheckBox>(form, "ckbCustomApp").Checked = false;
				Assert.False(Find<TextBox>(form, "tbClientId").Enabled);
				QuickBooksConnectionStringBuilder builder = new QuickBooksConnectionStringBuilder(form.ConnectionString);
				Assert.Equal("42", builder.CompanyId);
				Assert.Equal("token", builder.RefreshToken);
				Assert.True(builder.Sandbox);
				Assert.Equal("", builder.ClientId);
				Assert.True(builder.PersistSecurityInfo);
				// Server is set by no field here, yet it is carried through from the connection.
				Assert.Equal("http://127.0.0.1:1", builder.Server);
			}
		}

		// Clicks Web Login on the form (custom app, the stand-in's Redirect URL) with a browser that follows the redirects; returns the messages shown.
		private List<string> WebLogin(QuickBooksConnectForm form)
		{
			// OpenBrowser is static, so the finally puts it back for later tests.
			Action<string> browser = OAuthExternalBrowserExecutor.OpenBrowser;
			// The request runs on a pool thread, so OpenBrowser returns at once and the UI thread
			// is not held; HttpWebRequest follows redirects by default.
			OAuthExternalBrowserExecutor.OpenBrowser = url => ThreadPool.QueueUserWorkItem(_ =>
			{
				try
				{
					WebRequest.Create(url).GetResponse().Dispose();
				}
				catch (WebException)
				{
				}
			});
			try
			{
				form.Show();
				Find<TextBox>(form, "tbRedirectUrl").Text = standIn.Server.RedirectUri;
				return Click(Find<Button>(form, "btOAuthConnect"));
			}
			finally
			{
				OAuthExternalBrowserExecutor.OpenBrowser = browser;
			}
		}

		[Fact]
		public void WebLoginFillsCompanyIdAndRefreshTokenFromTheStandIn()
		{
			// With the refresh token and realm id removed, only the web login can supply them.
			QuickBooksConnection connection = new QuickBooksConnection(standIn.ConnectionString.Replace(standIn.Server.RefreshToken, "").Replace(standIn.Server.RealmId, ""));
			using (QuickBooksConnectForm form = new QuickBooksConnectForm(connection))
			{
				// No message box means the login succeeded.
				Assert.Empty(WebLogin(form));
				Assert.Equal(standIn.Server.RealmId, Find<TextBox>(form, "tbCompanyId").Text);
				Assert.Equal(standIn.Server.RefreshToken, Find<TextBox>(form, "tbAccessToken").Text);
				using (QuickBooksConnection opened = standIn.Open(form.ConnectionString))
					Assert.Equal(ConnectionState.Open, opened.State);
			}
			Assert.Contains(standIn.Server.Requests, r => r.StartsWith("GET /connect/oauth2"));
		}

		[Fact]
		public void WebLoginShowsTheTokenErrorAndKeepsTheFields()
		{
			// A spoiled client secret makes the token request fail with invalid_client.
			QuickBooksConnection connection = new QuickBooksConnection(standIn.ConnectionString.Replace("Client Secret=", "Client Secret=x"));
			using (QuickBooksConnectForm form = new QuickBooksConnectForm(connection))
			{
				List<string> messages = WebLogin(form);
				Assert.Contains("invalid_client", Assert.Single(messages));
				// The failed login leaves the refresh token box as it was.
				Assert.Equal(standIn.Server.RefreshToken, Find<TextBox>(form, "tbAccessToken").Text);
			}
		}

		[Fact]
		public void ConnectShowsTheLicenceRefusalAndKeepsTheConnectionString()
		{
			// The form must show the refusal that Open gives for this string. No request may reach
			// the server, and the connection string must stay unchanged.
			string original = standIn.ConnectionString.Replace(standIn.Server.RealmId, "");
			QuickBooksConnection connection = new QuickBooksConnection(original);
			int requests = standIn.Server.Requests.Count;
			using (QuickBooksConnectForm form = new QuickBooksConnectForm(connection))
			{
				form.Show();
				Assert.Equal("", Find<TextBox>(form, "tbCompanyId").Text);
				List<string> messages = Click(Find<Button>(form, "btConnect"));
				Assert.Contains(Record.Exception(() => new QuickBooksConnection(original).Open()).Message, Assert.Single(messages));
				// The refusal must not close the form with OK.
				Assert.NotEqual(DialogResult.OK, form.DialogResult);
				form.Close();
			}
			Assert.Equal(original, connection.ConnectionString);
			Assert.Equal(requests, standIn.Server.Requests.Count);
		}

		[Fact]
		public void CommandEditorListsTablesAndWritesTextAndParametersBack()
		{
			using (QuickBooksConnection connection = standIn.Open())
			{
				QuickBooksCommand command = new QuickBooksCommand("", connection);
				EditorHost host = new EditorHost(command, form =>
				{
					ComboBox tables = Find<ComboBox>(form, "cbDBObject");
					Assert.Contains("Invoice", tables.Items.Cast<string>());
					// Stored procedures are not offered as a command type.
					Assert.DoesNotContain(CommandType.StoredProcedure, Find<ComboBox>(form, "cbCommandType").Items.Cast<CommandType>());
					tables.SelectedItem = "Customer";
					Find<Button>(form, "btGenerate").PerformClick();
					TextBox text = Find<TextBox>(form, "edCommandText");
					Assert.Equal("SELECT * FROM Customer", text.Text);
					// Parameters take a colon prefix; the Parameters tab lists id, parsed from the
					// text.
					text.Text += " WHERE Id = :id";
					Find<TabControl>(form, "tabControl").SelectedIndex = 1;
					Assert.Equal(new[] { "id" }, Find<ListBox>(form, "lvParamName").Items.Cast<string>());
					Find<ComboBox>(form, "cbDbType").SelectedItem = DbType.String;
					Find<CheckBox>(form, "cbNull").Checked = false;
					Find<TextBox>(form, "edValue").Text = "1";
					Find<Button>(form, "btOK").PerformClick();
				});
				// EditValue returns the new text and also writes it and the parameter to the
				// command.
				Assert.Equal("SELECT * FROM Customer WHERE Id = :id", UITypeEditorFor(command, "CommandText").EditValue(host, host, ""));
				Assert.Equal("SELECT * FROM Customer WHERE Id = :id", command.CommandText);
				Assert.Equal(DbType.String, command.Parameters["id"].DbType);
				// Runs with the value typed into edValue.
				Assert.Single(StandIn.Rows(command));

				EditorHost cancel = new EditorHost(command, form =>
				{
					Find<Button>(form, "btAdd").PerformClick();
					Find<Button>(form, "btCancel").PerformClick();
				});
				// Cancel hands back the same collection, without the parameter that Add made.
				Assert.Same(command.Parameters, UITypeEditorFor(command, "Parameters").EditValue(cancel, cancel, command.Parameters));
				Assert.Equal(1, command.Parameters.Count);
			}
		}

		[Fact]
		public void AdapterEditorGeneratesTheFourCommands()
		{
			using (QuickBooksConnection connection = standIn.Open())
			using (DesignSurface surface = new DesignSurface(typeof(UserControl)))
			{
				IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
				host.Container.Add(connection, "connection1");
				QuickBooksDataAdapter adapter = (QuickBooksDataAdapter)host.CreateComponent(typeof(QuickBooksDataAdapter), "adapter1");
				// Single throws unless exactly one verb has this text.
				DesignerVerb verb = host.GetDesigner(adapter).Verbs.Cast<DesignerVerb>().Single(v => v.Text == "Configure Data Adapter...");
				Drive(() => verb.Invoke(), f => f.Name == "QuickBooksDataAdapterEditorForm", form =>
				{
					Find<ComboBox>(form, "cbTableName").SelectedItem = "Customer";
					// Generating commands must show no message box.
					Assert.Empty(Click(Find<Button>(form, "btGenerateCommands")));
					Find<Button>(form, "btOK").PerformClick();
				});
				Assert.Equal("SELECT * FROM Customer", adapter.SelectCommand.CommandText);
				Assert.StartsWith("INSERT INTO", adapter.InsertCommand.CommandText);
				Assert.StartsWith("UPDATE", adapter.UpdateCommand.CommandText);
				Assert.StartsWith("DELETE FROM", adapter.DeleteCommand.CommandText);
				// QuickBooks Online needs an entity's SyncToken to update it.
				Assert.Contains("SyncToken", adapter.UpdateCommand.CommandText);
				// Generated commands use the connection already in the container.
				Assert.Same(connection, adapter.DeleteCommand.Connection);
				DataTable table = new DataTable();
				adapter.Fill(table);
				Assert.NotEmpty(table.Rows);
			}
		}

		// Each visible control lies within its parent's client area, on each tab of a tab control.
		private static void AssertInside(Control parent)
		{
			foreach (Control control in parent.Controls)
			{
				// Selecting a tab page makes it visible. Visible is false for controls whose
				// parent is hidden, so controls on other pages would be skipped. Bounds are in the
				// parent's client coordinates.
				if (control is TabPage)
					((TabControl)parent).SelectedTab = (TabPage)control;
				if (!control.Visible)
					continue;
				Assert.True(parent.ClientRectangle.Contains(control.Bounds), string.Format("{0} {1} in {2} {3}", control.Name, control.Bounds, parent.Name, parent.ClientRectangle));
				AssertInside(control);
			}
		}

		[Fact]
		public void EditorDialogsLayTheirControlsInsideTheirWindows()
		{
			using (DesignSurface surface = new DesignSurface(typeof(UserControl)))
			{
				// No connection is given here, so the dialogs must lay out without data.
				EditorHost command = new EditorHost(new QuickBooksCommand(), AssertInside);
				UITypeEditorFor(command.Instance, "CommandText").EditValue(command, command, "");
				IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
				QuickBooksDataAdapter adapter = (QuickBooksDataAdapter)host.CreateComponent(typeof(QuickBooksDataAdapter), "adapter1");
				Drive(() => host.GetDesigner(adapter).Verbs.Cast<DesignerVerb>().Single(v => v.Text == "Configure Data Adapter...").Invoke(), f => f.Name == "QuickBooksDataAdapterEditorForm", AssertInside);
				EditorHost mapping = new EditorHost(new Devart.Common.DbDataTable(), AssertInside);
				new DataTableMapppingEditor().EditValue(mapping, mapping, null);
			}
		}

		[Fact]
		public void LoaderEditorsPickConnectionAndTableAndDesignerCreatesColumns()
		{
			using (QuickBooksConnection connection = standIn.Open())
			using (DesignSurface surface = new DesignSurface(typeof(UserControl)))
			{
				IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
				host.Container.Add(connection, "connection1");
				QuickBooksLoader loader = (QuickBooksLoader)host.CreateComponent(typeof(QuickBooksLoader), "loader1");
				// The Connection editor lists the components of the host's Container in a ListBox
				// drop-down.
				EditorHost pick = new EditorHost(loader, list => ((ListBox)list).SelectedIndex = ((ListBox)list).FindStringExact("connection1")) { Container = host.Container };
				loader.Connection = (QuickBooksConnection)UITypeEditorFor(loader, "Connection").EditValue(pick, pick, null);
				Assert.Same(connection, loader.Connection);
				// The TableName drop-down is a control holding a ListBox.
				EditorHost editor = new EditorHost(loader, list => ((ListBox)list.Controls.Cast<Control>().First(c => c is ListBox)).SelectedItem = "Customer");
				loader.TableName = (string)UITypeEditorFor(loader, "TableName").EditValue(editor, editor, "");
				Assert.Equal("Customer", loader.TableName);
				DesignerVerb createColumns = host.GetDesigner(loader).Verbs.Cast<DesignerVerb>().Single(v => v.Text == "Create Columns");
				createColumns.Invoke();
				Assert.Contains(loader.Columns, c => c.Name == "DisplayName");
				// Create Columns replaces the previous table's columns rather than adding to them.
				loader.TableName = "Item";
				createColumns.Invoke();
				Assert.Contains(loader.Columns, c => c.Name == "UnitPrice");
				Assert.DoesNotContain(loader.Columns, c => c.Name == "DisplayName");
			}
		}

		[Fact]
		public void SerializersEmitCodeThatRecreatesTheComponents()
		{
			using (DesignSurface surface = new DesignSurface(typeof(UserControl)))
			{
				IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
				QuickBooksConnection connection = (QuickBooksConnection)host.CreateComponent(typeof(QuickBooksConnection), "connection1");
				connection.ConnectionString = standIn.ConnectionString;
				QuickBooksDataAdapter adapter = (QuickBooksDataAdapter)host.CreateComponent(typeof(QuickBooksDataAdapter), "adapter1");
				adapter.SelectCommand = new QuickBooksCommand("SELECT * FROM Customer WHERE Id = :id", connection);
				adapter.SelectCommand.Parameters.Add(new QuickBooksParameter("id", DbType.String) { SourceColumn = "Id" });
				adapter.DeleteCommand = new QuickBooksCommand("DELETE FROM Customer WHERE Id = :id", connection);
				QuickBooksLoader loader = (QuickBooksLoader)host.CreateComponent(typeof(QuickBooksLoader), "loader1");
				loader.Connection = connection;
				loader.TableName = "Customer";
				loader.BatchSize = 10;
				loader.Columns.Add("DisplayName");
				loader.Columns.Add("CompanyName");
				DesignerSerializationManager manager = new DesignerSerializationManager(host);
				// What the designer loader adds (.NET finds it through CodeDomSerializer's DefaultSerializationProvider, which Mono's lacks).
				((IDesignerSerializationManager)manager).AddSerializationProvider((IDesignerSerializationProvider)Activator.CreateInstance(typeof(CodeDomSerializer).Assembly.GetType("System.ComponentModel.Design.Serialization.CodeDomSerializationProvider"), true));
				StringWriter code = new StringWriter();
				using (manager.CreateSession())
					foreach (IComponent component in new IComponent[] { connection, adapter, loader })
					{
						CodeDomSerializer serializer = (CodeDomSerializer)manager.GetSerializer(component.GetType(), typeof(CodeDomSerializer));
						// Each component type has its own serializer, named after that type.
						Assert.Equal(component.GetType().Name + "Serializer", serializer.GetType().Name);
						foreach (CodeStatement statement in (CodeStatementCollection)serializer.Serialize(manager, component))
							new Microsoft.CSharp.CSharpCodeProvider().GenerateCodeFromStatement(statement, code, new CodeGeneratorOptions());
					}
				// The field names match the component names, since the emitted statements assign
				// to them; components is there for statements that use it.
				string source = "public class Recreated { public System.ComponentModel.IContainer components; public Devart.Data.QuickBooks.QuickBooksConnection connection1; " +
					"public Devart.Data.QuickBooks.QuickBooksDataAdapter adapter1; public Devart.Data.QuickBooks.QuickBooksLoader loader1; public Recreated() {\n" + code + "} }";
				CompilerParameters options = new CompilerParameters(new[] { "System.dll", "System.Data.dll", typeof(QuickBooksConnection).Assembly.Location });
				CompilerResults compiled = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(options, source);
				Assert.False(compiled.Errors.HasErrors, source + string.Join("\n", compiled.Errors.Cast<CompilerError>()));
				dynamic recreated = Activator.CreateInstance(compiled.CompiledAssembly.GetType("Recreated"));
				Assert.Equal(connection.ConnectionString, (string)recreated.connection1.ConnectionString);
				Assert.Equal(adapter.SelectCommand.CommandText, (string)recreated.adapter1.SelectCommand.CommandText);
				Assert.Equal("Id", (string)recreated.adapter1.SelectCommand.Parameters["id"].SourceColumn);
				// The emitted code refers to connection1 rather than making a second connection.
				Assert.Same(recreated.connection1, recreated.adapter1.DeleteCommand.Connection);
				// An unset command emits nothing.
				Assert.Null(recreated.adapter1.InsertCommand);
				Assert.Same(recreated.connection1, recreated.loader1.Connection);
				Assert.Equal("Customer", (string)recreated.loader1.TableName);
				Assert.Equal(10, (int)recreated.loader1.BatchSize);
				// Columns keep the order they were added in.
				Assert.Equal(new[] { "DisplayName", "CompanyName" }, ((Devart.Data.LoaderColumnCollection)recreated.loader1.Columns).Select(c => c.Name));
			}
		}

		private static System.Drawing.Design.UITypeEditor UITypeEditorFor(object component, string property)
		{
			// The indexer gives null for an unknown property name, so a wrong name ends in a
			// NullReferenceException.
			return (System.Drawing.Design.UITypeEditor)TypeDescriptor.GetProperties(component)[property].GetEditor(typeof(System.Drawing.Design.UITypeEditor));
		}
	}
}
