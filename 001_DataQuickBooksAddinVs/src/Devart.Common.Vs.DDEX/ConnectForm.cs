using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualStudio.Data;

namespace Devart.Common.Vs.DDEX
{
	// The prompt of a DDEX connection: the provider's connection UI control with OK and Cancel; OK puts the edited
	// properties into the connection.
	internal class ConnectForm : Form
	{
		private DbConnectionSupport support;
		private DataConnectionProperties properties;

		public ConnectForm()
		{
			Text = "Connect";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
		}

		public void Init(DbConnectionSupport support, DataConnectionUIControl control, DataConnectionProperties properties)
		{
			this.support = support;
			this.properties = properties;
			if (!string.IsNullOrEmpty(support.ConnectionString))
				properties.Parse(support.ConnectionString);
			control.Initialize(properties);
			control.LoadProperties();

			Button ok = new Button { Text = "OK", Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			control.Location = new Point(8, 8);
			ClientSize = new Size(control.Width + 16, control.Height + 48);
			ok.Location = new Point(ClientSize.Width - 168, ClientSize.Height - 32);
			cancel.Location = new Point(ClientSize.Width - 84, ClientSize.Height - 32);
			ok.Click += (s, e) =>
			{
				if (!properties.IsComplete)
					MessageBox.Show(this, "Fill in " + string.Join(" and ", properties.GetBasicProperties()) + ".", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				else
					DialogResult = DialogResult.OK;
			};
			Controls.AddRange(new Control[] { control, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		// Asks only when the connection lacks a basic property; true when the connection is then complete.
		internal bool Prompt()
		{
			if (!properties.IsComplete && ShowDialog() != DialogResult.OK)
				return false;
			support.ConnectionString = properties.ToFullString();
			return true;
		}
	}
}
