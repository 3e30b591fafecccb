/*
 * Provides a design-time modal editor for a DbDataTable's table mapping. It opens a
 * TableMappingEditorForm and, afterwards, returns the mapping that form edited.
 */
namespace Devart.Data.QuickBooks.Design
{
	using System.Security.Permissions;

	using Devart.Common;
	using Devart.Common.Design;

	[PermissionSetAttribute(SecurityAction.Demand, Name = "FullTrust")]
	public class DataTableMapppingEditor : ModalEditor
	{
		protected override System.Windows.Forms.Form CreateForm(object instance)
		{
			// The host is null if the provider has no IDesignerHost. The table is null if the
			// edited instance is not a DbDataTable.
			return new TableMappingEditorForm(provider.GetService(typeof(System.ComponentModel.Design.IDesignerHost)) as System.ComponentModel.Design.IDesignerHost, instance as DbDataTable, this);
		}

		protected override object GetValue()
		{
			return (form as TableMappingEditorForm).EditedTableMapping.TableMapping;
		}
	}
}
