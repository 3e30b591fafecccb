using System.Drawing;
using System.Windows.Forms;
using Devart.Data.QuickBooks.Design;
using Microsoft.VisualStudio.Data;

namespace Devart.Data.QuickBooks.Vs.DDEX
{
	// The QuickBooks page of Visual Studio's connection dialog: the design-time QuickBooksConnectForm (its fields, Web Login
	// and custom OAuth app logic) hosted without its own Connect and Cancel buttons; each edit goes into the connection
	// properties as the connection string the form's fields give.
	internal class QuickBooksConnectionUIControl : DataConnectionUIControl
	{
		private QuickBooksConnectForm form;

		public QuickBooksConnectionUIControl()
		{
			Size = new Size(384, 280);
		}

		public override void LoadProperties()
		{
			if (form != null)
			{
				Controls.Remove(form);
				form.Dispose();
			}
			form = new QuickBooksConnectForm(new QuickBooksConnection(ConnectionProperties.ToFullString()));
			form.TopLevel = false;
			form.FormBorderStyle = FormBorderStyle.None;
			form.Location = Point.Empty;
			((Control)form.AcceptButton).Visible = false;
			((Control)form.CancelButton).Visible = false;
			WatchEdits(form);
			Controls.Add(form);
			form.Show();
		}

		private void WatchEdits(Control parent)
		{
			foreach (Control control in parent.Controls)
			{
				if (control is TextBox)
					control.TextChanged += (s, e) => SaveProperties();
				else if (control is CheckBox)
					((CheckBox)control).CheckedChanged += (s, e) => SaveProperties();
				WatchEdits(control);
			}
		}

		private void SaveProperties()
		{
			ConnectionProperties.Parse(form.ConnectionString);
		}
	}
}
