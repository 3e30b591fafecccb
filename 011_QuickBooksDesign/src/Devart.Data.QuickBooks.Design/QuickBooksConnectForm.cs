/*
 * Dialog that edits a QuickBooksConnection's OAuth settings. The constructor fills the fields from
 * the current connection string, and the Web Login button runs an OAuth flow that fills in the
 * company ID and token. Connect builds a new string from the fields, tests it on a temporary
 * connection, and only then applies it to the real connection and opens it. If the dialog closes
 * without OK, the original string is put back. Three QuickBooks errors in a row also end the
 * dialog with Cancel.
 */
using System;
using System.Drawing;
using System.Data.Common;
using System.ComponentModel;
using System.Windows.Forms;
using Devart.Common;
using Devart.Common.Design;
using Devart.Common.Vs.DDEX;

namespace Devart.Data.QuickBooks.Design
{
  public class QuickBooksConnectForm : Form
  {
    private Button btConnect;
    private Button btCancel;
    private Container components = null;
    private QuickBooksConnection connection = null;
    /// <summary>
    /// Original connection string; it is the base for ConnectionString and is restored on close
    /// without OK.
    /// </summary>
    private string connectionString = null;
    /// <summary>
    /// Remaining attempts; only QuickBooksException failures decrease it, and reaching zero cancels
    /// the dialog.
    /// </summary>
    private int tries = 3;
    private Panel pnlMain;
    private Label lbAccessToken;
    protected Button webLoginButton;
    private Label lbRedirectUrl;
    private TextBox tbRedirectUrl;
    private TextBox tbClientSecret;
    private Label lbClientSecret;
    private Label lbClientId;
    private TextBox tbClientId;
    private CheckBox ckbSandbox;
    private TextBox tbAccessToken;
    private GroupBox groupBox1;
    private Label lbCompanyId;
    private TextBox tbCompanyId;
    private CheckBox ckbCustomApp;
  
    public QuickBooksConnectForm(QuickBooksConnection connection)
    {
      InitializeComponent();

      connectionString = connection.ConnectionString;
      this.connection = connection;
      QuickBooksConnectionStringBuilder builder = new QuickBooksConnectionStringBuilder(connection.ConnectionString);
      ckbSandbox.Checked = builder.Sandbox;
      tbCompanyId.Text = builder.CompanyId;
      // The custom-app box starts checked when either the client ID or the client secret is
      // non-empty.
      ckbCustomApp.Checked = !(string.IsNullOrEmpty(builder.ClientId) && string.IsNullOrEmpty(builder.ClientSecret));
      tbClientId.Text = builder.ClientId;
      tbClientSecret.Text = builder.ClientSecret;
      // The token field shows the builder's RefreshToken, not an access token.
      tbAccessToken.Text = builder.RefreshToken;
      EnableCustomAppFields(ckbCustomApp.Checked);
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
          components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.pnlMain = new System.Windows.Forms.Panel();
      this.lbCompanyId = new System.Windows.Forms.Label();
      this.tbCompanyId = new System.Windows.Forms.TextBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.tbClientId = new System.Windows.Forms.TextBox();
      this.lbClientId = new System.Windows.Forms.Label();
      this.lbClientSecret = new System.Windows.Forms.Label();
      this.tbClientSecret = new System.Windows.Forms.TextBox();
      this.lbRedirectUrl = new System.Windows.Forms.Label();
      this.tbRedirectUrl = new System.Windows.Forms.TextBox();
      this.webLoginButton = new System.Windows.Forms.Button();
      this.lbAccessToken = new System.Windows.Forms.Label();
      this.tbAccessToken = new System.Windows.Forms.TextBox();
      this.ckbSandbox = new System.Windows.Forms.CheckBox();
      this.ckbCustomApp = new System.Windows.Forms.CheckBox();
      this.btConnect = new System.Windows.Forms.Button();
      this.btCancel = new System.Windows.Forms.Button();
      this.pnlMain.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // pnlMain
      // 
      this.pnlMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.pnlMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pnlMain.Controls.Add(this.lbCompanyId);
      this.pnlMain.Controls.Add(this.tbCompanyId);
      this.pnlMain.Controls.Add(this.groupBox1);
      this.pnlMain.Controls.Add(this.webLoginButton);
      this.pnlMain.Controls.Add(this.lbAccessToken);
      this.pnlMain.Controls.Add(this.tbAccessToken);
      this.pnlMain.Controls.Add(this.ckbSandbox);
      this.pnlMain.Controls.Add(this.ckbCustomApp);
      this.pnlMain.Location = new System.Drawing.Point(8, 8);
      this.pnlMain.Name = "pnlMain";
      this.pnlMain.Size = new System.Drawing.Size(368, 264);
      this.pnlMain.TabIndex = 0;
      // 
      // lbCompanyId
      // 
      this.lbCompanyId.AutoSize = true;
      this.lbCompanyId.Location = new System.Drawing.Point(15, 17);
      this.lbCompanyId.Name = "lbCompanyId";
      this.lbCompanyId.Size = new System.Drawing.Size(65, 13);
      this.lbCompanyId.TabIndex = 16;
      this.lbCompanyId.Text = "&Company ID";
      // 
      // tbCompanyId
      // 
      this.tbCompanyId.Location = new System.Drawing.Point(104, 14);
      this.tbCompanyId.Name = "tbCompanyId";
      this.tbCompanyId.ReadOnly = true;
      this.tbCompanyId.Size = new System.Drawing.Size(246, 20);
      this.tbCompanyId.TabIndex = 15;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.tbClientId);
      this.groupBox1.Controls.Add(this.lbClientId);
      this.groupBox1.Controls.Add(this.lbClientSecret);
      this.groupBox1.Controls.Add(this.tbClientSecret);
      this.groupBox1.Controls.Add(this.lbRedirectUrl);
      this.groupBox1.Controls.Add(this.tbRedirectUrl);
      this.groupBox1.Location = new System.Drawing.Point(18, 106);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(332, 107);
      this.groupBox1.TabIndex = 14;
      this.groupBox1.TabStop = false;
      // 
      // tbClientId
      // 
      this.tbClientId.Location = new System.Drawing.Point(88, 19);
      this.tbClientId.Name = "tbClientId";
      this.tbClientId.PasswordChar = '*';
      this.tbClientId.Size = new System.Drawing.Size(218, 20);
      this.tbClientId.TabIndex = 4;
      // 
      // lbClientId
      // 
      this.lbClientId.AutoSize = true;
      this.lbClientId.Location = new System.Drawing.Point(15, 22);
      this.lbClientId.Name = "lbClientId";
      this.lbClientId.Size = new System.Drawing.Size(47, 13);
      this.lbClientId.TabIndex = 3;
      this.lbClientId.Text = "Client &ID";
      // 
      // lbClientSecret
      // 
      this.lbClientSecret.AutoSize = true;
      this.lbClientSecret.Location = new System.Drawing.Point(15, 45);
      this.lbClientSecret.Name = "lbClientSecret";
      this.lbClientSecret.Size = new System.Drawing.Size(67, 13);
      this.lbClientSecret.TabIndex = 5;
      this.lbClientSecret.Text = "Client &Secret";
      // 
      // tbClientSecret
      // 
      this.tbClientSecret.Location = new System.Drawing.Point(88, 45);
      this.tbClientSecret.Name = "tbClientSecret";
      this.tbClientSecret.PasswordChar = '*';
      this.tbClientSecret.Size = new System.Drawing.Size(218, 20);
      this.tbClientSecret.TabIndex = 6;
      // 
      // lbRedirectUrl
      // 
      this.lbRedirectUrl.AutoSize = true;
      this.lbRedirectUrl.Location = new System.Drawing.Point(15, 73);
      this.lbRedirectUrl.Name = "lbRedirectUrl";
      this.lbRedirectUrl.Size = new System.Drawing.Size(72, 13);
      this.lbRedirectUrl.TabIndex = 8;
      this.lbRedirectUrl.Text = "&Redirect URL";
      // 
      // tbRedirectUrl
      // 
      this.tbRedirectUrl.Location = new System.Drawing.Point(88, 73);
      this.tbRedirectUrl.Name = "tbRedirectUrl";
      this.tbRedirectUrl.Size = new System.Drawing.Size(218, 20);
      this.tbRedirectUrl.TabIndex = 9;
      // 
      // webLoginButton
      // 
      this.webLoginButton.Image = global::Devart.Data.QuickBooks.Design.Strings.WebBrowser;
      this.webLoginButton.Location = new System.Drawing.Point(18, 226);
      this.webLoginButton.Name = "btOAuthConnect";
      this.webLoginButton.Size = new System.Drawing.Size(119, 23);
      this.webLoginButton.TabIndex = 7;
      this.webLoginButton.Text = "&Web Login";
      this.webLoginButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.webLoginButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.webLoginButton.UseVisualStyleBackColor = true;
      this.webLoginButton.Click += new System.EventHandler(this.btOAuthConnect_Click);
      // 
      // lbAccessToken
      // 
      this.lbAccessToken.AutoSize = true;
      this.lbAccessToken.Location = new System.Drawing.Point(15, 46);
      this.lbAccessToken.Name = "lbAccessToken";
      this.lbAccessToken.Size = new System.Drawing.Size(76, 13);
      this.lbAccessToken.TabIndex = 13;
      this.lbAccessToken.Text = "Access &Token";
      // 
      // tbAccessToken
      // 
      this.tbAccessToken.Location = new System.Drawing.Point(104, 43);
      this.tbAccessToken.Name = "tbAccessToken";
      this.tbAccessToken.PasswordChar = '*';
      this.tbAccessToken.ReadOnly = true;
      this.tbAccessToken.Size = new System.Drawing.Size(246, 20);
      this.tbAccessToken.TabIndex = 12;
      // 
      // ckbSandbox
      // 
      this.ckbSandbox.AutoSize = true;
      this.ckbSandbox.Location = new System.Drawing.Point(282, 83);
      this.ckbSandbox.Name = "ckbSandbox";
      this.ckbSandbox.Size = new System.Drawing.Size(68, 17);
      this.ckbSandbox.TabIndex = 11;
      this.ckbSandbox.Text = "Sand&box";
      this.ckbSandbox.UseVisualStyleBackColor = true;
      // 
      // ckbCustomApp
      // 
      this.ckbCustomApp.AutoSize = true;
      this.ckbCustomApp.Location = new System.Drawing.Point(18, 83);
      this.ckbCustomApp.Name = "ckbCustomApp";
      this.ckbCustomApp.Size = new System.Drawing.Size(137, 17);
      this.ckbCustomApp.TabIndex = 10;
      this.ckbCustomApp.Text = "&Use custom OAuth App";
      this.ckbCustomApp.UseVisualStyleBackColor = true;
      this.ckbCustomApp.CheckedChanged += new System.EventHandler(this.ckbCustomApp_CheckedChanged);
      // 
      // btConnect
      // 
      this.btConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btConnect.Location = new System.Drawing.Point(220, 278);
      this.btConnect.Name = "btConnect";
      this.btConnect.Size = new System.Drawing.Size(75, 25);
      this.btConnect.TabIndex = 1;
      this.btConnect.Text = "Connect";
      this.btConnect.Click += new System.EventHandler(this.btConnect_Click);
      // 
      // btCancel
      // 
      this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btCancel.Location = new System.Drawing.Point(301, 278);
      this.btCancel.Name = "btCancel";
      this.btCancel.Size = new System.Drawing.Size(75, 25);
      this.btCancel.TabIndex = 2;
      this.btCancel.Text = "Cancel";
      // 
      // QuickBooksConnectForm
      // 
      this.AcceptButton = this.btConnect;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.btCancel;
      this.ClientSize = new System.Drawing.Size(383, 309);
      this.Controls.Add(this.pnlMain);
      this.Controls.Add(this.btCancel);
      this.Controls.Add(this.btConnect);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "QuickBooksConnectForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Connect";
      this.Closed += new System.EventHandler(this.QuickBooksConnectForm_Closed);
      this.pnlMain.ResumeLayout(false);
      this.pnlMain.PerformLayout();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion

    // The connection string that the fields give.
    public string ConnectionString
    {
      // Starts from the original string, so keys not shown in the dialog are kept, and then
      // overwrites the edited keys. With the custom app unchecked, the client ID and secret are
      // set to empty strings even if the boxes still hold text.
      get
      {
      QuickBooksConnectionStringBuilder builder = new QuickBooksConnectionStringBuilder(this.connectionString);
      // Turns on PersistSecurityInfo so the secret values are kept in the returned string.
      builder.PersistSecurityInfo = true;
      builder.Sandbox = ckbSandbox.Checked;
      if(ckbCustomApp.Checked) {
        builder.ClientId = tbClientId.Text;
        builder.ClientSecret = tbClientSecret.Text;
      }
      else {
        builder.ClientId = "";
        builder.ClientSecret = "";
      }

      builder.CompanyId = tbCompanyId.Text;
      builder.RefreshToken = tbAccessToken.Text;
      return builder.ConnectionString;
      }
    }

    private void btConnect_Click(object sender, System.EventArgs e)
    {
      // The live connection is closed before testing; on failure it stays closed, and the Closed
      // handler only restores its string.
      connection.Close();
      QuickBooksConnectionStringBuilder builder = new QuickBooksConnectionStringBuilder(ConnectionString);

      // The string is tested on a throwaway connection first, so the real connection's string
      // changes only after that Open succeeds.
      QuickBooksConnection tempConnection = new QuickBooksConnection(builder.ToString());
      try
      {
        Cursor.Current = SqlCursors.WaitCursor;
				tempConnection.Open();
        connection.ConnectionString = builder.ConnectionString;
        connection.Open();

        Cursor.Current = Cursors.Default;
        DialogResult = DialogResult.OK;
      } 
      catch(QuickBooksException exception) 
      {
        Cursor.Current = Cursors.Default;
        tries--;
        // Setting DialogResult closes the modal form, so after the third QuickBooks error the
        // message box appears and the dialog ends as Cancel.
        if (tries == 0)
        {
          DialogResult = DialogResult.Cancel;
        }
        MessageBox.Show(exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      catch(Exception exception) 
      {
        Cursor.Current = Cursors.Default;
        MessageBox.Show(exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      finally
      {
        Cursor.Current = Cursors.Default;
      }
    }

    /// <summary>
    /// Any close other than OK, including Cancel or three failed attempts, puts the original string
    /// back on the connection.
    /// </summary>
    private void QuickBooksConnectForm_Closed(object sender, EventArgs e)
    {
      if (DialogResult != DialogResult.OK)
        connection.ConnectionString = connectionString;
    }

    /// <summary>
    /// Checks the client ID, secret and redirect URL only when the custom app is selected. Without
    /// a custom app, empty strings go to the provider.
    /// </summary>
    private void btOAuthConnect_Click(object sender, System.EventArgs e)
    {
      string id = "";
      string secret = "";
      string redirectUrl = "";

      if (ckbCustomApp.Checked) {
        if (string.IsNullOrEmpty(tbClientId.Text)) {
          MessageBox.Show("Client ID is not specified.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        if (string.IsNullOrEmpty(tbClientSecret.Text)) {
          MessageBox.Show("Client Secret is not specified.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
        if (string.IsNullOrEmpty(tbRedirectUrl.Text)) {
          MessageBox.Show("Redirect URL is not specified.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }

        id = tbClientId.Text;
        secret = tbClientSecret.Text;
        redirectUrl = tbRedirectUrl.Text;
      }


      QuickBooksOAuthProvider oauthProvider = new QuickBooksOAuthProvider(ckbSandbox.Checked, ckbCustomApp.Checked, id, secret, redirectUrl);
      // The server comes from the original connection string, not from the edited fields.
      oauthProvider.Server = new QuickBooksConnectionStringBuilder(connectionString).Server;
      // Uses the external browser when the provider cannot host the flow in the built-in form;
      // otherwise it shows OAuthConnectionForm.
      if(!oauthProvider.SupportsInternalBrowserOAuth) {
        using(OAuthExternalBrowserExecutor exec = new OAuthExternalBrowserExecutor(oauthProvider)) {
          string connStr = exec.Run(this.ParentForm);
          if(!string.IsNullOrEmpty(connStr)) {
            // The result is read as "companyId;token". For example, "123;abc" puts 123 in Company
            // ID and abc in the token field.
            string[] pair = connStr.Split(';');
            tbCompanyId.Text = pair[0];
            tbAccessToken.Text = pair[1];
          }
        }
      } 
      else {
        using(OAuthConnectionForm oauthForm = new OAuthConnectionForm(oauthProvider)) {
          if(oauthForm.ShowDialog(this.ParentForm) == DialogResult.OK) {
            string[] pair = oauthForm.ConnectionString.Split(';');
            tbCompanyId.Text = pair[0];
            tbAccessToken.Text = pair[1];
          }
        }
      }
    }

    /// <summary>
    /// Turns the client ID, secret and redirect URL boxes on or off together.
    /// </summary>
    private void EnableCustomAppFields(bool state)
    {
      if (state) {
        tbClientId.Enabled = true;
        tbClientSecret.Enabled = true;
        tbRedirectUrl.Enabled = true;
      }
      else {
        tbClientId.Enabled = false;
        tbClientSecret.Enabled = false;
        tbRedirectUrl.Enabled = false;
      }
    }

    private void ckbCustomApp_CheckedChanged(object sender, EventArgs e)
    {
      EnableCustomAppFields(((CheckBox)sender).Checked);
    }
  }
}
