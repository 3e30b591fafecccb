/*
 * A control that edits the parameters of an IDbCommand in place. Setting Command fills the type
 * and direction combo boxes from GetEnumValues and GetDirections, then lists the parameter names.
 * Selecting a name loads that parameter into the editors. Every editor change calls SaveParameter,
 * which writes all editor values back at once. Derived classes can swap the type enum through
 * GetDbTypeValue, SetDbTypeValue and GetEnumValues, and can react to a chosen type in
 * EnableControlsForDbType.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Devart.Common.Design
{
	// Edits the parameters of a command: the list of names, and the type, direction, value, size and source column of the one selected.
	public class ParametersFrame : UserControl
	{
		protected Panel panel1;
		protected ListBox lvParamName;
		protected Button btAdd;
		protected Button btRemove;
		protected Label lbParameterName, lbName, lbDbType, lbDirection, lbValue, lbSize, lbSourceColumn, lbSourceVersion;
		protected TextBox edName, edValue, edSize;
		protected ComboBox cbDbType, cbDirection, cbSourceColumn, cbSourceVersion;
		protected CheckBox cbNull;
		/// <summary>
		/// True only while SelectedParameterChanged fills the editors; SaveParameter returns at
		/// once while it is set, so half-loaded values are never written back.
		/// </summary>
		protected bool loadingParam;
		private IDbCommand command;

		public ParametersFrame()
		{
			lbParameterName = new Label { Text = "&Parameters:", Location = new System.Drawing.Point(8, 8), AutoSize = true };
			lvParamName = new ListBox { Name = "lvParamName", Location = new System.Drawing.Point(8, 26), Size = new System.Drawing.Size(152, 220), IntegralHeight = false };
			btAdd = new Button { Name = "btAdd", Text = "&Add", Location = new System.Drawing.Point(8, 254), Width = 72 };
			btRemove = new Button { Name = "btRemove", Text = "&Remove", Location = new System.Drawing.Point(88, 254), Width = 72 };
			panel1 = new Panel { Location = new System.Drawing.Point(168, 26), Size = new System.Drawing.Size(305, 250), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
			// y is the top of the next row in panel1; Caption and the Null/Size row move it down.
			int y = 8;
			lbName = Caption("&Name:", "edName", ref y, out edName);
			lbDbType = Caption("&Type:", "cbDbType", ref y, out cbDbType);
			lbDirection = Caption("&Direction:", "cbDirection", ref y, out cbDirection);
			lbValue = Caption("&Value:", "edValue", ref y, out edValue);
			// cbNull and the size box share one row, so y is advanced by hand after them, by 30
			// instead of 27.
			cbNull = new CheckBox { Name = "cbNull", Text = "N&ull", Location = new System.Drawing.Point(8, y), Width = 60 };
			lbSize = new Label { Text = "&Size:", Location = new System.Drawing.Point(152, y + 3), AutoSize = true };
			edSize = new TextBox { Name = "edSize", Location = new System.Drawing.Point(200, y), Width = 96 };
			panel1.Controls.AddRange(new Control[] { cbNull, lbSize, edSize });
			y += 30;
			lbSourceColumn = Caption("Source &column:", "cbSourceColumn", ref y, out cbSourceColumn);
			lbSourceVersion = Caption("Source v&ersion:", "cbSourceVersion", ref y, out cbSourceVersion);
			// Caption made it a drop-down list; switching it back lets any column name be typed.
			cbSourceColumn.DropDownStyle = ComboBoxStyle.DropDown;
			foreach (DataRowVersion version in Enum.GetValues(typeof(DataRowVersion)))
				cbSourceVersion.Items.Add(version);

			lvParamName.SelectedIndexChanged += (s, e) => SelectedParameterChanged(lvParamName.SelectedIndex);
			btAdd.Click += btAdd_Click;
			btRemove.Click += btRemove_Click;
			// All editors share this handler, so any single edit rewrites every field of the
			// selected parameter.
			EventHandler changed = (s, e) => SaveParameter();
			edName.TextChanged += changed;
			cbDbType.SelectedIndexChanged += changed;
			cbDirection.SelectedIndexChanged += changed;
			edValue.TextChanged += changed;
			cbNull.CheckedChanged += changed;
			edSize.TextChanged += changed;
			cbSourceColumn.TextChanged += changed;
			cbSourceVersion.SelectedIndexChanged += changed;
			Size = new System.Drawing.Size(481, 288);
			Controls.AddRange(new Control[] { lbParameterName, lvParamName, btAdd, btRemove, panel1 });
		}

		/// <summary>
		/// Puts a label at x 8 and a new editor at x 100 on row y, then moves y down 27. Combo
		/// boxes become drop-down lists, so only listed items can be chosen. Example: starting at
		/// 8, Name, Type, Direction and Value land at 8, 35, 62 and 89, and the Null/Size row at
		/// 116.
		/// </summary>
		private Label Caption<T>(string text, string name, ref int y, out T editor) where T : Control, new()
		{
			Label label = new Label { Text = text, Location = new System.Drawing.Point(8, y + 3), AutoSize = true };
			editor = new T { Name = name, Location = new System.Drawing.Point(100, y), Width = 196, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
			ComboBox combo = editor as ComboBox;
			if (combo != null)
				combo.DropDownStyle = ComboBoxStyle.DropDownList;
			panel1.Controls.Add(label);
			panel1.Controls.Add(editor);
			y += 27;
			return label;
		}

		// The command whose parameters are edited (in place).
		public IDbCommand Command
		{
			get { return command; }
			set
			{
				command = value;
				// The combo boxes are refilled before FillList because selecting the first
				// parameter loads its type and direction into them. A null command leaves the list
				// empty and the panel disabled.
				cbDbType.Items.Clear();
				foreach (object type in GetEnumValues())
					cbDbType.Items.Add(type);
				cbDirection.Items.Clear();
				foreach (object direction in GetDirections())
					cbDirection.Items.Add(direction);
				FillList(0);
			}
		}

		public object this[int index]
		{
			// Indexes command.Parameters directly; FillList keeps the name list in the same order,
			// so a list index is a parameter index.
			get { return command.Parameters[index]; }
		}

		/// <summary>
		/// Rebuilds the names and selects index selected, clamped to the last item, which loads
		/// that parameter. Example: removing index 2 of 3 leaves 2 items and selects index 1. An
		/// empty list disables the panel.
		/// </summary>
		private void FillList(int selected)
		{
			lvParamName.Items.Clear();
			if (command != null)
				foreach (IDataParameter parameter in command.Parameters)
					lvParamName.Items.Add(parameter.ParameterName);
			panel1.Enabled = lvParamName.Items.Count > 0;
			if (lvParamName.Items.Count > 0)
				lvParamName.SelectedIndex = Math.Min(selected, lvParamName.Items.Count - 1);
		}

		protected virtual void SelectedParameterChanged(int index)
		{
			// -1 arrives when the list is cleared or loses its selection.
			if (index < 0)
				return;
			// Each parameter must implement IDbDataParameter, or this cast throws.
			IDbDataParameter parameter = (IDbDataParameter)this[index];
			loadingParam = true;
			try
			{
				edName.Text = parameter.ParameterName;
				Enum dbType = GetDbTypeValue(index);
				cbDbType.SelectedItem = dbType;
				cbDirection.SelectedItem = parameter.Direction;
				// Both null and DBNull show as Null, with the value box emptied and disabled.
				cbNull.Checked = parameter.Value == null || parameter.Value == DBNull.Value;
				// Invariant culture, so numbers and dates read the same whatever the user's
				// locale.
				edValue.Text = cbNull.Checked ? "" : Convert.ToString(parameter.Value, System.Globalization.CultureInfo.InvariantCulture);
				edValue.Enabled = !cbNull.Checked;
				edSize.Text = parameter.Size.ToString();
				cbSourceColumn.Text = parameter.SourceColumn;
				cbSourceVersion.SelectedItem = parameter.SourceVersion;
				EnableControlsForDbType(dbType);
			}
			finally
			{
				loadingParam = false;
			}
		}

		private void SaveParameter()
		{
			int index = lvParamName.SelectedIndex;
			if (loadingParam || index < 0)
				return;
			IDbDataParameter parameter = (IDbDataParameter)this[index];
			// An empty name box is ignored, so a parameter never gets an empty name; the list
			// entry is renamed along with it.
			if (edName.Text != parameter.ParameterName && edName.Text.Length > 0)
			{
				parameter.ParameterName = edName.Text;
				lvParamName.Items[index] = edName.Text;
			}
			if (cbDbType.SelectedItem != null)
			{
				SetDbTypeValue(index, (Enum)cbDbType.SelectedItem);
				EnableControlsForDbType((Enum)cbDbType.SelectedItem);
			}
			if (cbDirection.SelectedItem != null)
				parameter.Direction = (ParameterDirection)cbDirection.SelectedItem;
			edValue.Enabled = !cbNull.Checked;
			// Stores the raw text as a string, not converted to the parameter's type.
			parameter.Value = cbNull.Checked ? (object)DBNull.Value : edValue.Text;
			int size;
			// Text that is not a number keeps the old size.
			if (int.TryParse(edSize.Text, out size))
				parameter.Size = size;
			parameter.SourceColumn = cbSourceColumn.Text;
			if (cbSourceVersion.SelectedItem != null)
				parameter.SourceVersion = (DataRowVersion)cbSourceVersion.SelectedItem;
		}

		private void btAdd_Click(object sender, EventArgs e)
		{
			IDbDataParameter parameter = command.CreateParameter();
			// Example: with parameters p1 and p3, n starts at 3, p3 is taken, so the new one is
			// p4.
			int n = command.Parameters.Count + 1;
			while (command.Parameters.Contains("p" + n))
				n++;
			parameter.ParameterName = "p" + n;
			command.Parameters.Add(parameter);
			FillList(command.Parameters.Count - 1);
		}

		private void btRemove_Click(object sender, EventArgs e)
		{
			int index = lvParamName.SelectedIndex;
			if (index < 0)
				return;
			command.Parameters.RemoveAt(index);
			// Selects the parameter that moved into the removed slot, or the new last one.
			FillList(index);
		}

		/// <summary>
		/// A derived class may return a provider-specific enum; it must be among GetEnumValues'
		/// items to show as selected in cbDbType.
		/// </summary>
		protected virtual Enum GetDbTypeValue(int index)
		{
			return ((IDbDataParameter)this[index]).DbType;
		}

		protected virtual void SetDbTypeValue(int index, Enum value)
		{
			((IDbDataParameter)this[index]).DbType = (DbType)value;
		}

		protected virtual Array GetDirections()
		{
			return Enum.GetValues(typeof(ParameterDirection));
		}

		protected virtual void EnableControlsForDbType(Enum dbType)
		{
		}

		protected virtual Array GetEnumValues()
		{
			return Enum.GetValues(typeof(DbType));
		}
	}
}
