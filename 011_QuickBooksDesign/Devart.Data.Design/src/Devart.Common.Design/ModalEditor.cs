/*
 * Holds two editor bases. ModalEditor opens the form from CreateForm, through the editor service
 * when there is one and as a plain dialog otherwise. On OK it asks GetValue for the result. The
 * form and provider are kept in fields, so GetValue and the form's code can reach them during the
 * call. ListEditor drops down a ListBox filled by GetValues, with the current value preselected
 * and the height capped at ten rows.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Devart.Common.Design
{
	// A property editor that opens a dialog; the value is read back from the dialog when it closes with OK.
	public abstract class ModalEditor : UITypeEditor
	{
		/// <summary>
		/// Disposed by the using block when EditValue ends, so it is valid only during the call;
		/// GetValue runs before disposal.
		/// </summary>
		protected Form form;
		protected IServiceProvider provider;

		protected abstract Form CreateForm(object instance);

		protected abstract object GetValue();

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			this.provider = provider;
			using (form = CreateForm(context == null ? null : context.Instance))
			{
				IWindowsFormsEditorService service = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				DialogResult result = service != null ? service.ShowDialog(form) : form.ShowDialog();
				// Any result other than OK, such as Cancel, keeps the old value.
				return result == DialogResult.OK ? GetValue() : value;
			}
		}
	}

	// A property editor that drops down a list of values.
	public abstract class ListEditor : UITypeEditor
	{
		protected abstract void GetValues(object instance, System.Collections.IList values);

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService service = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (service == null)
				return value;
			ListBox list = new ListBox { BorderStyle = BorderStyle.None, IntegralHeight = true };
			GetValues(context == null ? null : context.Instance, list.Items);
			list.SelectedItem = value;
			// Example: with ItemHeight 13, 25 items give 10 * 13 + 4 = 134 pixels with scrolling,
			// and 3 items give 43.
			list.Height = Math.Min(list.Items.Count, 10) * list.ItemHeight + 4;
			list.Click += delegate { service.CloseDropDown(); };
			service.DropDownControl(list);
			// Closing without a click returns the preselected value, or the old value if it was
			// not in the list.
			return list.SelectedItem ?? value;
		}
	}
}
