/*
 * Drops down a panel that holds a list of names from GetItems and a check box below it. A fill
 * handler runs once before the drop-down opens and again each time the box is toggled. When the
 * box is unchecked, the handler reuses the cached list unless DynamicValueList is set. When it is
 * checked, the handler calls GetItems with allSchemas true and caches nothing. Clicking an entry
 * closes the drop-down and makes that entry the result.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Devart.Common.Design
{
	// A property editor that drops down the names of database objects; the check box asks for the objects of all schemas.
	public abstract class DropDownDatadaseObjectEditor : UITypeEditor
	{
		/// <summary>
		/// Cache of the single-schema list, kept across edits made by the same editor instance.
		/// </summary>
		private IList items;

		// The items are read again each time the list drops down.
		protected bool DynamicValueList { get; set; }

		protected abstract IList GetItems(bool allSchemas, object instance);

		protected virtual string CheckText
		{
			get { return "All Schemas"; }
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService service = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (service == null)
				return value;
			object instance = context == null ? null : context.Instance;
			Panel panel = new Panel { Height = 160 };
			ListBox list = new ListBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None };
			CheckBox all = new CheckBox { Dock = DockStyle.Bottom, Text = CheckText };
			panel.Controls.Add(list);
			panel.Controls.Add(all);
			// Clears and refills the list; the same handler serves the first fill and every toggle
			// of the check box.
			EventHandler fill = delegate
			{
				list.Items.Clear();
				try
				{
					if (!all.Checked && (items == null || DynamicValueList))
						items = GetItems(false, instance);
					foreach (object item in all.Checked ? GetItems(true, instance) : items)
						list.Items.Add(item);
				}
				catch (Exception e)
				{
					// An error from GetItems is shown, and the list keeps whatever was added
					// before it.
					MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				// Reselects the current value after every refill, so it stays marked when it is
				// present.
				list.SelectedItem = value;
			};
			fill(null, EventArgs.Empty);
			all.CheckedChanged += fill;
			list.Click += delegate { service.CloseDropDown(); };
			service.DropDownControl(panel);
			// The current value is preselected, so closing without a click returns it, or the old
			// value when nothing matched.
			return list.SelectedItem ?? value;
		}
	}
}
