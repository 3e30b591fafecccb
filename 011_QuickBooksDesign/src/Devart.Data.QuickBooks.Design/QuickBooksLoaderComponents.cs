/*
 * Provides design-time support for QuickBooksLoader. A drop-down editor lists table names, a
 * serializer also writes the loader's Connection, and a designer supplies table lists, a "Create
 * Columns" verb and a connection helper service. Table names are always read through TableLister
 * from the loader's Connection.
 */
namespace Devart.Data.QuickBooks.Design
{
	using System;
	using System.Collections.Generic;
	using System.Reflection;
	using System.Security.Permissions;
	using System.ComponentModel.Design;
	using System.ComponentModel;

	using Devart.Common;
	using Devart.Common.Design;
    using System.Data.Common;
    using System.Collections;

    #region QuickBooksLoaderTableNameEditor
    [PermissionSetAttribute(SecurityAction.Demand, Name = "FullTrust")]
	public class QuickBooksLoaderTableNameEditor: DropDownDatadaseObjectEditor
	{
		protected override IList GetItems(bool allSchemas, object instance)
		{
			// Sets the base's DynamicValueList flag on every call, before the items are fetched.
			base.DynamicValueList = true;

            // If the instance is not a QuickBooksLoader, the as-cast yields null and reading
            // Connection throws.
            return TableLister.GetCommandTableNameItems((instance as QuickBooksLoader).Connection);
		}

		protected override string CheckText
		{
			get
			{
				return "All Databases";
			}
		}
	}
	#endregion

	#region QuickBooksLoaderSerializer
	[PermissionSetAttribute(SecurityAction.Demand, Name = "FullTrust")]
	public class QuickBooksLoaderSerializer : ReferenceSerializer
	{
		protected override void Initialize()
		{
			// With DeclaredOnly, only a Connection property declared on QuickBooksLoader itself is
			// found; an inherited one would give null here.
			this.serializers.Add(new ChildSerializer(GetSerializedType().GetProperty("Connection", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)));
		}

		protected override Type GetSerializedType()
		{
			return typeof(QuickBooksLoader);
		}
	}
	#endregion

	#region QuickBooksLoaderDesigner
	[PermissionSetAttribute(SecurityAction.Demand, Name = "FullTrust")]
	public class QuickBooksLoaderDesigner : DbLoaderDesigner
	{		
		ComponentEventMonitor ccsComponentEventMonitor;
		
		public override void Initialize(IComponent component)
		{
			base.Initialize(component);
			// Watches the designer's change service for changes to the loader's Connection
			// property. The Utils.DesignMode flag set next is static, so it stays true after any
			// loader designer initializes.
			this.ccsComponentEventMonitor = ComponentEventMonitor.RegisterEvent(ccs, typeof(QuickBooksLoader), false, new PropertyInfo[] { typeof(QuickBooksLoader).GetProperty("Connection", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly) });
			Utils.DesignMode = true;
		}

		protected override void CreateVerbs(DesignerVerbCollection verbs)
		{
			verbs.Add(new DesignerVerb("Create Columns", new EventHandler(this.OnCreateColumns)));
		}

		/// <summary>
		/// allSchemas is ignored; the result is always the table list for the loader's current
		/// Connection.
		/// </summary>
		public override ArrayList GetTables(bool allSchemas)
		{
			return TableLister.GetCommandTableNameItems(((QuickBooksLoader)this.Component).Connection);
		}

		/// <summary>
		/// Both the QuickBooks-specific and the common helper service types get a new
		/// QuickBooksConnectionHelperService on every request. All other types go to the base
		/// designer.
		/// </summary>
		protected override object GetService(Type serviceType)
		{
			if (serviceType == typeof(QuickBooksConnectionHelperService) ||
				serviceType == typeof(Devart.Common.Design.ConnectionHelperService))
			{
				return new QuickBooksConnectionHelperService(this, null);
			}

			return base.GetService(serviceType);
		}

		/// <summary>
		/// The "All Databases" option is hidden, although CheckText below still supplies its
		/// caption.
		/// </summary>
		public override bool ShowCheckBox
		{
			get
			{
				return false;
			}
		}

		public override string CheckText
		{
			get
			{
				return "All Databases";
			}
		}
	}
	#endregion
}
