/*
 * Puts a Connect verb on the connection component and a modal editor on its ConnectionString. Both
 * open the connect dialog on a connection. The designer edits the live component and reports the
 * change, and the editor edits a scratch connection and returns the new string.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Devart.Data.QuickBooks.Design
{
	// The designer of QuickBooksConnection: its verb opens the connect dialog.
	internal class QuickBooksConnectionDesigner : ComponentDesigner
	{
		private DesignerVerbCollection verbs;

		public override DesignerVerbCollection Verbs
		{
			get
			{
				// The verb collection is built once and cached for later requests.
				if (verbs == null)
				{
					verbs = new DesignerVerbCollection();
					verbs.Add(new DesignerVerb("Connect...", OnConnect));
				}
				return verbs;
			}
		}

		private void OnConnect(object sender, EventArgs e)
		{
			QuickBooksConnection connection = (QuickBooksConnection)Component;
			PropertyDescriptor property = TypeDescriptor.GetProperties(connection)["ConnectionString"];
			// Taken before the dialog edits the connection, so the change notice can carry both
			// old and new values.
			string old = connection.ConnectionString;
			using (QuickBooksConnectForm form = new QuickBooksConnectForm(connection))
			{
				IUIService ui = (IUIService)GetService(typeof(IUIService));
				// The designer host's UI service parents the dialog when it exists; on cancel
				// nothing is reported.
				if ((ui != null ? ui.ShowDialog(form) : form.ShowDialog()) != DialogResult.OK)
					return;
			}
			// Raises ComponentChanged so listeners of the design surface learn that
			// ConnectionString changed.
			IComponentChangeService changes = (IComponentChangeService)GetService(typeof(IComponentChangeService));
			if (changes != null)
				changes.OnComponentChanged(connection, property, old, connection.ConnectionString);
		}
	}

	// Edits QuickBooksConnection.ConnectionString in the connect dialog.
	public class QuickBooksConnectionStringEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// A null value starts from an empty connection string; on cancel the original value is
			// returned unchanged.
			QuickBooksConnection connection = new QuickBooksConnection((string)value ?? "");
			using (QuickBooksConnectForm form = new QuickBooksConnectForm(connection))
			{
				IWindowsFormsEditorService service = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				DialogResult result = service != null ? service.ShowDialog(form) : form.ShowDialog();
				return result == DialogResult.OK ? connection.ConnectionString : value;
			}
		}
	}
}
