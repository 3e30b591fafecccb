/*
 * Edits an IDbCommand: setting Command loads its text and type and refills the table list, and
 * Save copies the edits back. The table list comes from the command's connection. A
 * ConnectionHelperService, when a subclass provides one, may open that connection or show the
 * connect dialog. GetInternalTables, QuoteAnyway and ConnectionHelperService are hooks that do
 * nothing here. Generate turns the chosen table into command text.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace Devart.Common.Design
{
	// Edits a command's type and text; the table list (from the command's connection) fills the text with a SELECT of a table.
	public class CommandTextFrame : UserControl
	{
		protected ComboBox cbCommandType;
		protected ComboBox cbDBObject;
		protected CheckBox chkAll;
		protected Button btGenerate;
		protected TextBox edCommandText;
		private Label lbCommandType;
		private IDbCommand command;

		public CommandTextFrame()
		{
			lbCommandType = new Label { Text = "Command &type:", Location = new System.Drawing.Point(8, 11), AutoSize = true };
			cbCommandType = new ComboBox { Name = "cbCommandType", DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(100, 8), Width = 130 };
			foreach (CommandType type in Enum.GetValues(typeof(CommandType)))
				cbCommandType.Items.Add(type);
			cbDBObject = new ComboBox { Name = "cbDBObject", DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(8, 36), Width = 222 };
			chkAll = new CheckBox { Name = "chkAll", Text = "All schemas", Location = new System.Drawing.Point(240, 36), Width = 100 };
			btGenerate = new Button { Name = "btGenerate", Text = "&Generate", Location = new System.Drawing.Point(350, 35), Width = 80 };
			edCommandText = new TextBox
			{
				Name = "edCommandText", Multiline = true, ScrollBars = ScrollBars.Both, AcceptsReturn = true, WordWrap = false,
				Location = new System.Drawing.Point(8, 66), Size = new System.Drawing.Size(465, 210),
				Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
			};
			btGenerate.Click += btGenerate_Click;
			// Toggling All schemas reloads the tables, since the checkbox decides schemaOnly.
			chkAll.CheckedChanged += (s, e) => FillTables();
			Size = new System.Drawing.Size(481, 288);
			Controls.AddRange(new Control[] { lbCommandType, cbCommandType, cbDBObject, chkAll, btGenerate, edCommandText });
		}

		// The command edited: its text and type are shown; Save writes them back.
		public IDbCommand Command
		{
			get { return command; }
			set
			{
				command = value;
				edCommandText.Text = command == null ? "" : command.CommandText;
				// A null command resets the frame to empty text of type Text.
				cbCommandType.SelectedItem = command == null ? CommandType.Text : command.CommandType;
				FillTables();
			}
		}

		public string CommandText
		{
			get { return edCommandText.Text; }
			set { edCommandText.Text = value; }
		}

		/// <summary>
		/// Requires Command to be set. The type is written back only when one is selected.
		/// </summary>
		public void Save()
		{
			command.CommandText = edCommandText.Text;
			if (cbCommandType.SelectedItem != null)
				command.CommandType = (CommandType)cbCommandType.SelectedItem;
		}

		// The tables of the command's connection.
		public ArrayList GetTables()
		{
			// Without a helper the connection is used as it is; a helper that reports a cancelled
			// connect leaves the list empty. schemaOnly is true unless All schemas is checked.
			ArrayList tables = new ArrayList();
			ConnectionHelperService helper = ConnectionHelperService;
			if (command != null && command.Connection != null && (helper == null || helper.OpenConnection(command.Connection)))
				GetInternalTables(command.Connection, tables, !chkAll.Checked);
			return tables;
		}

		/// <summary>
		/// Any error while reading tables is shown in a message box instead of being thrown, and
		/// the list is left empty.
		/// </summary>
		private void FillTables()
		{
			cbDBObject.Items.Clear();
			try
			{
				foreach (object table in GetTables())
					cbDBObject.Items.Add(table);
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void btGenerate_Click(object sender, EventArgs e)
		{
			if (cbDBObject.SelectedItem == null)
				return;
			// TableDirect takes the bare name; any other type, or none selected, gets a SELECT.
			// With QuoteAnyway left as is, Customer gives "SELECT * FROM Customer".
			string table = QuoteAnyway((string)cbDBObject.SelectedItem);
			edCommandText.Text = (CommandType?)cbCommandType.SelectedItem == CommandType.TableDirect ? table : "SELECT * FROM " + table;
		}

		/// <summary>
		/// Hook for subclasses to add table names to tables; Generate later casts each item to
		/// string.
		/// </summary>
		protected virtual void GetInternalTables(IDbConnection connection, IList tables, bool schemaOnly)
		{
		}

		protected virtual string QuoteAnyway(string name)
		{
			return name;
		}

		protected virtual ConnectionHelperService ConnectionHelperService
		{
			get { return null; }
		}
	}
}
