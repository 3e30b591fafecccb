/*
 * Provides Visual Studio property editors for QuickBooksCommand. Two modal editors open the same
 * command editor form on different tabs: one returns the edited CommandText, the other the
 * Parameters collection. A drop-down editor offers the supported command types.
 */
namespace Devart.Data.QuickBooks.Design
{
	using System.Collections.Generic;
	using System.Security.Permissions;
	using System.Windows.Forms;

	using Devart.Common;
	using Devart.Common.Design;

	[PermissionSetAttribute(SecurityAction.Demand, Name = "FullTrust")]
	public class QuickBooksCommandTextEditor : ModalEditor
	{
		protected override System.Windows.Forms.Form CreateForm(object instance)
		{
			// A new form is built for each edit. It works directly on the command instance, so
			// GetValue reads the result back from that component.
			QuickBooksCommandEditorForm fe = new QuickBooksCommandEditorForm();
			fe.Component = instance as QuickBooksCommand;

			// Selecting the tab here decides which part of the command the user sees first. The
			// other editor opens the same form on its parameters tab.
			fe.SelectTextTab();

			return fe;
		}

		protected override object GetValue()
		{
			return ((form as QuickBooksCommandEditorForm).Component as QuickBooksCommand).CommandText;
		}
	}

	[PermissionSetAttribute(SecurityAction.Demand, Name = "FullTrust")]
	public class QuickBooksCommandTypeEditor : ListEditor
	{	
		public override bool IsDropDownResizable
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Only Text and TableDirect are offered; StoredProcedure does not appear in the list.
		/// </summary>
		protected override void GetValues(object instance, System.Collections.IList values)
		{
			values.Add(System.Data.CommandType.Text);
			values.Add(System.Data.CommandType.TableDirect);
		}
	}

	[PermissionSetAttribute(SecurityAction.Demand, Name = "FullTrust")]
	public class QuickBooksCommandParametersEditor : ModalEditor
	{
		protected override System.Windows.Forms.Form CreateForm(object instance)
		{
			QuickBooksCommandEditorForm fe = new QuickBooksCommandEditorForm();
			fe.Component = instance as QuickBooksCommand;

			fe.SelectParametersTab();

			return fe;
		}

		protected override object GetValue()
		{
			// Returns the command's own Parameters collection object, not a copy built by the
			// form.
			return ((form as QuickBooksCommandEditorForm).Component as QuickBooksCommand).Parameters;
		}
	}
}
