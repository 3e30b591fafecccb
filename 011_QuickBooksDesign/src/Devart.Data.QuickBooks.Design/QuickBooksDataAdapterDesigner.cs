/*
 * Designer for QuickBooksDataAdapter that gives the shared base the QuickBooks editor form,
 * command builder and command type. It names the DSW helper service. On initialization it
 * registers a component monitor for the adapter's four command properties and turns off command
 * preview.
 */
using System.ComponentModel.Design;
using System.ComponentModel;
using Microsoft.Win32;
using EnvDTE;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using Devart.Data;
using Devart.Common;
using Devart.Common.Design;

namespace Devart.Data.QuickBooks.Design
{
  class QuickBooksDataAdapterDesigner : DataAdapterDesignerBase
  {
    protected override Form CreateEditorForm()       { return new QuickBooksDataAdapterEditorForm(); }
    protected override object CreateCommandBuilder(object adapter)     { return new QuickBooksCommandBuilder((QuickBooksDataAdapter)adapter); }
    protected override IDbCommand CreateCommand()             { return new QuickBooksCommand(); }
    protected override string GetDswHelperServiceName { get{ return "Devart.Data.QuickBooks.Design.QuickBooksDswHelperService, " + GetType().Assembly.GetFiles()[0].Name;} }

    /// <summary>
    /// Monitor returned by RegisterEvent for the adapter's command properties.
    /// </summary>
    private ComponentEventMonitor ceMonitor;

    /// <summary>
    /// Calls the base first so that ccs is ready. It then registers the Select, Insert, Update and
    /// Delete properties. DeclaredOnly limits each lookup to properties declared on
    /// QuickBooksDataAdapter itself.
    /// </summary>
    public override void Initialize(IComponent component) {
      base.Initialize(component);
      ceMonitor = ComponentEventMonitor.RegisterEvent(ccs, typeof(QuickBooksDataAdapter), false, new System.Reflection.PropertyInfo[] {
        typeof(QuickBooksDataAdapter).GetProperty("SelectCommand", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
        typeof(QuickBooksDataAdapter).GetProperty("InsertCommand", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
        typeof(QuickBooksDataAdapter).GetProperty("UpdateCommand", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
        typeof(QuickBooksDataAdapter).GetProperty("DeleteCommand", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)
  }
      );
      // Sets the static design-mode flag after registration.
      Utils.DesignMode = true;
    }

    /// <summary>
    /// Command preview is turned off for this adapter.
    /// </summary>
    protected override bool SupportsCommandPreview { get { return false; } }
  }
}
