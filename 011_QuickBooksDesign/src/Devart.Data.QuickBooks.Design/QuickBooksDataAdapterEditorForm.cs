/*
 * Data adapter editor form for QuickBooks. Every constructor ends in InitializeForm, which shows
 * the inherited controls and binds a QuickBooksCommandBuilder to the local adapter. Overrides
 * supply the QuickBooks adapter, command, frames and quoting, and turn off provider quoting and
 * field selection.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.Common;
using System.Data;
using Devart.Common;
using Devart.Common.Design;
using Devart.Common.Design.VS;

namespace Devart.Data.QuickBooks.Design
{
	class QuickBooksDataAdapterEditorForm : DataAdapterEditorForm
	{
		private System.ComponentModel.Container components = null;

		public QuickBooksDataAdapterEditorForm(bool dialog): base(dialog) {
			InitializeForm();
		}

		internal QuickBooksDataAdapterEditorForm(DbDataTable dataTable): base(dataTable) {
			InitializeForm();
		}

		public QuickBooksDataAdapterEditorForm() {
			InitializeForm();
		}

		/// <summary>
		/// The builder is made after InitializeComponent and attached to localDataAdapter through
		/// DbCommandBuilder.DataAdapter.
		/// </summary>
		void InitializeForm() {
			InitializeComponent();
			commandBuilder = new QuickBooksCommandBuilder();
			((DbCommandBuilder)commandBuilder).DataAdapter = (QuickBooksDataAdapter)localDataAdapter;
		}

		/// <summary>
		/// Makes the inherited controls visible and adds the preview button, tab control, Cancel
		/// and OK buttons to this form.
		/// </summary>
		void InitializeComponent() {
			tabControl.SuspendLayout();
			this.SuspendLayout();

			tabControl.Visible = true;
			btPreview.Visible = true;
			dgFields.Visible = true;
			chkDelete.Visible = true;
			chkUpdate.Visible = true;
			chkInsert.Visible = true;
			cbTableName.ItemHeight = 13;
			cbTableName.Visible = true;

      Controls.AddRange(new Control[] { btPreview, tabControl, btCancel, btOK });

			this.Name = "QuickBooksDataAdapterEditorForm";
			this.Text = "QuickBooksDataAdapter Editor";

			tabControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Table controls are never hidden, whatever userChanged says.
		/// </summary>
		protected override bool HideTableControls(bool userChanged) { return false; }

	  protected override bool ProviderQuotes { get { return false; } }
		protected override bool FieldSelection { get { return false; } }
		protected override bool CommandCast { get { return true; } }

    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (components != null)
          components.Dispose();
      }
      base.Dispose(disposing);
    }

    protected override IDbDataAdapter CreateDataAdapter() { return new QuickBooksDataAdapter(); }
    protected override IDbCommand CreateCommand(string name) { return new QuickBooksCommand(); }
    /// <summary>
    /// Parameters are not loaded from a command here.
    /// </summary>
    protected override void LoadParameters(IDbCommand command) { }

    protected override CommandEditorForm CreateCommandEditorForm() { return new QuickBooksCommandEditorForm(); }
    /// <summary>
    /// The select command uses the QuickBooks text and parameter frames.
    /// </summary>
    protected override void CreateFrames() {
      selectCommandTextFrame = new QuickBooksCommandTextFrame();
      selectParametersFrame = new QuickBooksParametersFrame();
    }

    /// <summary>
    /// Quotes the whole string in one call; QuickBooksCommandTextFrame instead splits on '.' and
    /// quotes each part.
    /// </summary>
    protected override string QuoteAnyway(string message) { return SqlShimUtils.QuoteIfNeed(message); }
  }
}
