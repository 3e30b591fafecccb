/*
 * Shows results as a four-column grid of labels, rebuilt from scratch on each FillData. A row with
 * a nonzero Action gets a Fix button that carries its DataRow in Tag and raises
 * ResultDoubleClicked with the button as sender.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Devart.Common.Addin
{
	// The results of a licence check, one row each: severity, project, description, and a Fix button where a fix exists.
	public class ResultsPanel : UserControl
	{
		private static readonly string[] severities = { "Information", "Warning", "Error" };
		private readonly TableLayoutPanel grid;

		public event EventHandler ResultDoubleClicked;

		public ResultsPanel()
		{
			grid = new TableLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, ColumnCount = 4, BackColor = SystemColors.Window };
			grid.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80));
			grid.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120));
			grid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			grid.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 60));
			Controls.Add(grid);
			Size = new Size(600, 250);
		}

		public Control ResultsDataGrid
		{
			get { return grid; }
		}

		public void FillData(DataTable results)
		{
			// Layout is suspended while the grid is rebuilt, so it is laid out only once.
			grid.SuspendLayout();
			grid.Controls.Clear();
			grid.RowCount = results.Rows.Count;
			foreach (DataRow row in results.Rows)
			{
				object project = row["Project"];
				// Type indexes severities, so it must be 0, 1 or 2; 2 is drawn in red. A Project
				// that is not an EnvDTE.Project shows as blank.
				grid.Controls.Add(new Label { Text = severities[(int)row["Type"]], AutoSize = true, ForeColor = (int)row["Type"] == 2 ? Color.Red : SystemColors.WindowText });
				grid.Controls.Add(new Label { Text = project is EnvDTE.Project ? ((EnvDTE.Project)project).Name : "", AutoSize = true });
				grid.Controls.Add(new Label { Text = (string)row["Description"], AutoSize = true, MaximumSize = new Size(400, 0) });
				// Each row adds exactly four controls, with an empty label standing in for a
				// missing button, so the cells of later rows stay in their columns.
				if ((int)row["Action"] != 0)
				{
					Button fix = new Button { Text = "Fix", Tag = row, Width = 50 };
					fix.Click += (s, e) => { if (ResultDoubleClicked != null) ResultDoubleClicked(s, e); };
					grid.Controls.Add(fix);
				}
				else
					grid.Controls.Add(new Label());
			}
			grid.ResumeLayout();
		}

		// Shows or hides the lines between the rows.
		public void GreeeLines(bool visible)
		{
			grid.CellBorderStyle = visible ? TableLayoutPanelCellBorderStyle.Single : TableLayoutPanelCellBorderStyle.None;
		}
	}
}
