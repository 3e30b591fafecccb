/*
 * Gives a data adapter its design-time behaviour. Subclasses supply the editor form, command
 * builder and command. InitializeNewComponent adds a select command to a fresh adapter, and the
 * verbs open the editor form or a data preview. Configuring runs inside a designer transaction, so
 * the dialog's changes are kept or undone as a whole.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Devart.Common.Design
{
	// The designer of a data adapter: its verb opens the adapter editor; a new adapter gets a select command.
	public abstract class DataAdapterDesignerBase : ComponentDesigner
	{
		protected IComponentChangeService ccs;
		private DesignerVerbCollection verbs;

		protected abstract Form CreateEditorForm();
		protected abstract object CreateCommandBuilder(object adapter);
		protected abstract IDbCommand CreateCommand();

		// The type name of Visual Studio's DataSet generator service (inside Visual Studio only).
		protected virtual string GetDswHelperServiceName
		{
			get { return null; }
		}

		protected virtual bool SupportsCommandPreview
		{
			get { return true; }
		}

		public override void Initialize(IComponent component)
		{
			base.Initialize(component);
			// Kept for subclasses; null when the host offers no change service.
			ccs = (IComponentChangeService)GetService(typeof(IComponentChangeService));
		}

		public override void InitializeNewComponent(IDictionary defaultValues)
		{
			base.InitializeNewComponent(defaultValues);
			IDbDataAdapter adapter = (IDbDataAdapter)Component;
			if (adapter.SelectCommand == null)
				adapter.SelectCommand = CreateCommand();
		}

		public override DesignerVerbCollection Verbs
		{
			get
			{
				// Built once; SupportsCommandPreview is read only on the first access.
				if (verbs == null)
				{
					verbs = new DesignerVerbCollection();
					verbs.Add(new DesignerVerb("Configure Data Adapter...", OnConfigure));
					if (SupportsCommandPreview)
						verbs.Add(new DesignerVerb("Preview Data...", (s, e) => DataAdapterEditorForm.ShowPreview((IDbDataAdapter)Component, null)));
				}
				return verbs;
			}
		}

		private void OnConfigure(object sender, EventArgs e)
		{
			using (Form form = CreateEditorForm())
			{
				((DataAdapterEditorForm)form).DataAdapter = (IDbDataAdapter)Component;
				// The form must be a DataAdapterEditorForm. The transaction is named after the
				// component's site, so the component must be sited; without a designer host the
				// changes are not grouped.
				DesignerTransaction transaction = GetService(typeof(IDesignerHost)) is IDesignerHost host ? host.CreateTransaction("Configure " + Component.Site.Name) : null;
				IUIService ui = (IUIService)GetService(typeof(IUIService));
				// IUIService lets the host own the dialog; without it the form is shown on its
				// own.
				DialogResult result = ui != null ? ui.ShowDialog(form) : form.ShowDialog();
				if (transaction != null)
				{
					// Any result other than OK cancels the transaction, undoing the editor's
					// changes.
					if (result == DialogResult.OK)
						transaction.Commit();
					else
						transaction.Cancel();
				}
			}
		}
	}
}
