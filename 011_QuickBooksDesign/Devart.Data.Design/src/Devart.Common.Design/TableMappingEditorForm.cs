/*
 * A dialog that edits a DbDataTable's table mapping through a source-table box and a two-column
 * grid. The grid starts from the existing column mappings. Failing that, it uses the columns
 * returned by a schema-only read of the select command when its connection is open. Otherwise it
 * uses the table's own columns. OK builds a new DataTableMapping from the grid and places it in a
 * new DbDataTable in EditedTableMapping, without changing the table passed in.
 */
using System;
using System.ComponentModel.Design;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;

namespace Devart.Common.Design
{
	// Edits the mapping of a DbDataTable: the source columns (of its select command) and the columns of the table they fill.
	public class TableMappingEditorForm : Form
	{
		private readonly DbDataTable table;
		private readonly TextBox edSourceTable;
		private readonly DataGridView dgMappings;

		public TableMappingEditorForm(IDesignerHost host, DbDataTable table, ModalEditor editor)
		{
			this.table = table;
			Label lbSourceTable = new Label { Text = "&Source table:", Location = new System.Drawing.Point(8, 11), AutoSize = true };
			edSourceTable = new TextBox { Name = "edSourceTable", Location = new System.Drawing.Point(100, 8), Width = 200, Text = table.TableMapping.SourceTable };
			dgMappings = new DataGridView
			{
				Name = "dgMappings", Location = new System.Drawing.Point(8, 36), Size = new System.Drawing.Size(400, 250), RowHeadersVisible = false,
				AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
			};
			dgMappings.Columns.Add("SourceColumn", "Source Column");
			dgMappings.Columns.Add("DataSetColumn", "Dataset Column");
			Button btOK = new Button { Name = "btOK", Text = "OK", Location = new System.Drawing.Point(252, 296), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			// Cancel closes through its DialogResult. OK sets DialogResult only in its handler,
			// after EditedTableMapping is built, so it is null whenever the result is not OK.
			Button btCancel = new Button { Name = "btCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(333, 296), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			btOK.Click += btOK_Click;
			ClientSize = new System.Drawing.Size(416, 327);
			Controls.AddRange(new Control[] { lbSourceTable, edSourceTable, dgMappings, btOK, btCancel });
			AcceptButton = btOK;
			CancelButton = btCancel;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Table Mapping Editor";
			FillMappings();
		}

		// The table with the mapping as edited.
		public DbDataTable EditedTableMapping { get; private set; }

		private void FillMappings()
		{
			if (table.TableMapping.ColumnMappings.Count > 0)
			{
				foreach (DataColumnMapping mapping in table.TableMapping.ColumnMappings)
					dgMappings.Rows.Add(mapping.SourceColumn, mapping.DataSetColumn);
				return;
			}
			// The reader runs only on a connection that is already open; this form never opens it.
			if (table.SelectCommand != null && table.SelectCommand.Connection != null && table.SelectCommand.Connection.State == ConnectionState.Open)
			{
				// SchemaOnly returns the column names without fetching rows; each name maps to
				// itself.
				using (IDataReader reader = table.SelectCommand.ExecuteReader(CommandBehavior.SchemaOnly))
					for (int i = 0; i < reader.FieldCount; i++)
						dgMappings.Rows.Add(reader.GetName(i), reader.GetName(i));
				return;
			}
			foreach (DataColumn column in table.Columns)
				dgMappings.Rows.Add(column.ColumnName, column.ColumnName);
		}

		private void btOK_Click(object sender, EventArgs e)
		{
			// The dataset table name is always the table's current TableName.
			DataTableMapping mapping = new DataTableMapping(edSourceTable.Text, table.TableName);
			foreach (DataGridViewRow row in dgMappings.Rows)
				if (!row.IsNewRow && row.Cells[0].Value != null && !mapping.ColumnMappings.Contains(Convert.ToString(row.Cells[0].Value)))
					mapping.ColumnMappings.Add(Convert.ToString(row.Cells[0].Value), Convert.ToString(row.Cells[1].Value ?? row.Cells[0].Value));
			EditedTableMapping = new DbDataTable { TableName = table.TableName, TableMapping = mapping };
			DialogResult = DialogResult.OK;
		}
	}
}
