/*
 * Lets a designer property pick a connection from a drop-down list. EditValue fills a ListBox with
 * a "(none)" entry, each container component whose type matches the helper's ConnectionType, and a
 * final entry for a new connection. A click closes the drop-down, and the selected entry decides
 * the result. The derived class supplies the ConnectionHelperService, which gives the type to
 * match and makes new connections.
 */
using System;
using System.ComponentModel;
using System.Data.Common;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using EnvDTE;
using Devart.Common.Design.VS;

namespace Devart.Common.Design
{
	// The drop-down of a Connection property: the connections of the container, or a new one made in the connect dialog.
	public abstract class DbConnectionEditor : UITypeEditor
	{
		/// <summary>
		/// Marks the last list entry; the selection is compared to it as a string to tell it from
		/// the ComponentItem wrappers.
		/// </summary>
		private const string NewConnection = "<New Connection...>";

		/// <summary>
		/// Set by each EditValue call and read by Project, so Project has no provider to work with
		/// before the first edit.
		/// </summary>
		protected IServiceProvider serviceProvider;

		public abstract ConnectionHelperService ConnectionHelperService { get; }

		protected Project Project
		{
			get { return DteHelper.GetProject(serviceProvider); }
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
			serviceProvider = provider;
			ConnectionHelperService helper = ConnectionHelperService;
			ListBox list = new ListBox { BorderStyle = BorderStyle.None };
			list.Items.Add("(none)");
			if (context != null && context.Container != null)
				foreach (IComponent component in context.Container.Components)
					if (helper.ConnectionType.IsInstanceOfType(component))
						list.Items.Add(new ComponentItem(component));
			list.Items.Add(NewConnection);
			// DropDownControl blocks until CloseDropDown is called, so closing on click makes a
			// single click both select and commit.
			list.Click += delegate { service.CloseDropDown(); };
			service.DropDownControl(list);
			// Closing the drop-down without a click leaves nothing selected, and the old value is
			// kept.
			if (list.SelectedItem == null)
				return value;
			if ((string)(list.SelectedItem as string) == NewConnection)
				return helper.NewConnection() ?? value;
			ComponentItem item = list.SelectedItem as ComponentItem;
			// Only "(none)" reaches here as a plain string, so picking it clears the property by
			// returning null.
			return item == null ? null : item.Component;
		}

		private sealed class ComponentItem
		{
			public readonly IComponent Component;

			public ComponentItem(IComponent component)
			{
				Component = component;
			}

			public override string ToString()
			{
				// Sited components are listed by their designer name; unsited ones fall back to
				// ToString.
				return Component.Site == null ? Component.ToString() : Component.Site.Name;
			}
		}
	}
}
