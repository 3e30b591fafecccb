/*
 * Base designer for loader components. Verbs are built on first request through the CreateVerbs
 * hook that derived designers override. The designer also acts as an IServiceProvider by
 * forwarding to its own GetService. OnCreateColumns is a verb handler that calls the component's
 * CreateColumns by reflection, between change notifications, so the designer records the change to
 * Columns.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Devart.Common.Design
{
	// The designer of a loader: its verbs (Create Columns), and the tables of its connection.
	public abstract class DbLoaderDesigner : ComponentDesigner, IServiceProvider
	{
		/// <summary>
		/// Fetched in Initialize and possibly null, so every use checks it first.
		/// </summary>
		protected IComponentChangeService ccs;
		private DesignerVerbCollection verbs;

		public override void Initialize(IComponent component)
		{
			base.Initialize(component);
			ccs = (IComponentChangeService)GetService(typeof(IComponentChangeService));
		}

		protected virtual void CreateVerbs(DesignerVerbCollection verbs)
		{
		}

		public override DesignerVerbCollection Verbs
		{
			get
			{
				// Built lazily, so CreateVerbs runs only once per designer instance.
				if (verbs == null)
				{
					verbs = new DesignerVerbCollection();
					CreateVerbs(verbs);
				}
				return verbs;
			}
		}

		public virtual ArrayList GetTables(bool allSchemas)
		{
			return new ArrayList();
		}

		public virtual bool ShowCheckBox
		{
			get { return true; }
		}

		public virtual string CheckText
		{
			get { return "All Schemas"; }
		}

		object IServiceProvider.GetService(Type serviceType)
		{
			return GetService(serviceType);
		}

		// Fills the loader's Columns with the columns of its table that its mode writes.
		protected void OnCreateColumns(object sender, EventArgs e)
		{
			PropertyDescriptor columns = TypeDescriptor.GetProperties(Component)["Columns"];
			try
			{
				// Changing must come before the edit and Changed after it, so the designer sees
				// Columns as modified.
				if (ccs != null)
					ccs.OnComponentChanging(Component, columns);
				// If the component has no public parameterless CreateColumns, GetMethod yields
				// null and the call throws, and the catch below reports it.
				Component.GetType().GetMethod("CreateColumns", Type.EmptyTypes).Invoke(Component, null);
				if (ccs != null)
					ccs.OnComponentChanged(Component, columns, null, null);
			}
			catch (Exception ex)
			{
				// Invoke wraps exceptions from CreateColumns in TargetInvocationException;
				// unwrapping shows the real message.
				Exception error = ex is System.Reflection.TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
				MessageBox.Show(error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
