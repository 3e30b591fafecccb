/*
 * A drop-down editor that picks one component of parentComponentType from the designer container.
 * ParentTypeEditor receives its drop-down control in the constructor and works only when that
 * control is a TreeViewControl. It gives the tree the editor service, refills it and shows it. The
 * tree lists an optional "(none)" node and the matching components, preselects the current one,
 * and closes on a node click, which leaves that node selected.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Devart.Common.Design
{
	// The drop-down of a ParentTypeEditor: the components to choose from.
	public class TreeViewControl : TreeView
	{
		private readonly bool allowNone;

		public TreeViewControl(bool allowNone)
		{
			this.allowNone = allowNone;
			BorderStyle = BorderStyle.None;
			// Keeps the preselected node highlighted even though the tree lacks focus when it
			// drops down.
			HideSelection = false;
		}

		internal IWindowsFormsEditorService EditorService { get; set; }

		internal void Fill(IContainer container, Type type, object value)
		{
			// Rebuilt on every edit, so components added or removed since the last edit are
			// reflected.
			Nodes.Clear();
			if (allowNone)
				Nodes.Add(new TreeNode("(none)"));
			if (container != null)
				foreach (IComponent component in container.Components)
					if (type.IsInstanceOfType(component))
					{
						TreeNode node = new TreeNode(component.Site == null ? component.ToString() : component.Site.Name) { Tag = component };
						Nodes.Add(node);
						if (component == value)
							SelectedNode = node;
					}
		}

		protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
		{
			base.OnNodeMouseClick(e);
			// Selects the clicked node before closing, because EditValue reads SelectedNode once
			// the drop-down closes.
			SelectedNode = e.Node;
			if (EditorService != null)
				EditorService.CloseDropDown();
		}
	}

	// A property editor that picks a component of parentComponentType from the container.
	public class ParentTypeEditor : UITypeEditor
	{
		private readonly Control dropDown;
		/// <summary>
		/// Not set in this class; Fill calls IsInstanceOfType on it, so it must be non-null
		/// whenever a container is present.
		/// </summary>
		protected Type parentComponentType;

		public ParentTypeEditor(Control dropDown)
		{
			this.dropDown = dropDown;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService service = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			TreeViewControl tree = dropDown as TreeViewControl;
			if (service == null || tree == null)
				return value;
			tree.EditorService = service;
			tree.Fill(context == null ? null : context.Container, parentComponentType, value);
			service.DropDownControl(tree);
			// The "(none)" node has no Tag, so choosing it returns null.
			return tree.SelectedNode == null ? value : tree.SelectedNode.Tag;
		}
	}
}
