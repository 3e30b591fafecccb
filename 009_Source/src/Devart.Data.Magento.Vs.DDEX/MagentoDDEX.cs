/*
 * DDEX integration for the provider in Visual Studio's data tools. The COM-registered factory
 * creates the connection UI control, the connection properties and the connection support object
 * on request. Connection properties treat APIKey, User and Domain as the basic set and require all
 * three to be non-empty. Connection support fills the connect form and answers service queries,
 * caching some service objects per instance while building data source information anew on every
 * request.
 */
using System;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;
using Microsoft.VisualStudio.Data.Services;

using System.Runtime.InteropServices;
using System.Windows.Forms;

using Devart.Data.Magento;
using Devart.Data.Magento.Design;
using Devart.Common;
using Devart.Common.Vs.DDEX;

namespace Devart.Data.Magento.Vs.DDEX
{
	#region MagentoConnectionProperties
  internal class MagentoConnectionProperties : AdoDotNetConnectionProperties
	{
    public MagentoConnectionProperties()
      : base("Devart.Data.Magento")
		{
		}

		public MagentoConnectionProperties(string connectionString)
      : base("Devart.Data.Magento", connectionString)
		{
		}

    public override string[] GetBasicProperties()
    {
      return new string[] { "APIKey",
        "User",
        "Domain" };
    }

		/// <summary>
		/// A connection is complete only when all three values are non-empty strings. For example,
		/// if APIKey and User are set but Domain is empty, the result is false; a value that is not
		/// a string also counts as missing.
		/// </summary>
		public override bool IsComplete
		{
			get
			{
				return !string.IsNullOrEmpty(this["APIKey"] as string)
					&& !string.IsNullOrEmpty(this["User"] as string)
					&& !string.IsNullOrEmpty(this["Domain"] as string);
			}
		}
	}
	#endregion

	#region MagentoConnectionSupport
	internal class MagentoConnectionSupport : DbConnectionSupport
	{
		public MagentoConnectionSupport() : base("Devart.Data.Magento")
		{
		}

		protected override void InitializeConnectForm(ConnectForm form)
		{
      // The connect form receives this support object, a new UI control and a fresh, empty
      // property set.
      form.Init(this, new MagentoConnectionUIControl(), new MagentoConnectionProperties());
		}

    DataViewSupport viewSupport;
    DataObjectSupport objectSupport;
    DataObjectIdentifierResolver objectIdentifierResolver;

    /// <summary>
    /// View support, object support and the identifier resolver are created on first request and
    /// then reused for later requests of the same type. DataSourceInformation is not cached, so
    /// each request gets a new one, and any other type goes to the base implementation.
    /// </summary>
    protected override object GetServiceImpl(Type serviceType)
    {
      if (serviceType == typeof(DataViewSupport))
      {
        if (viewSupport == null)
          viewSupport = new MagentoDataViewSupport();
        return viewSupport;
      }
      if (serviceType == typeof(DataObjectSupport))
      {
        if (objectSupport == null)
          objectSupport = new MagentoDataObjectSupport();
        return objectSupport;
      }
      if (serviceType == typeof(DataObjectIdentifierResolver))
      {
        // Site is cast with as, so the resolver receives null when the site is not a
        // DataConnection. Because it is cached, it keeps whatever site was current at its first
        // request.
        if (objectIdentifierResolver == null)
          objectIdentifierResolver = new MagentoDataObjectIdentifierResolver(Site as DataConnection);
        return objectIdentifierResolver;
      }
      if (serviceType == typeof(DataSourceInformation))
        return new CrmDataSourceInformation(Site as DataConnection);
      else
        return base.GetServiceImpl(serviceType);
    }

    protected override DataSourceInformation CreateDataSourceInformation()
    {
      return new CrmDataSourceInformation(Site as DataConnection);
    }

    protected override DataObjectIdentifierConverter CreateObjectIdentifierConverter()
    {
      return new MagentoDataObjectIdentifierConverter(Site as DataConnection);
    }
	}
	#endregion

	#region MagentoProviderObjectFactory
	/// <summary>
	/// The GUID is the factory's COM identity and must stay in step with the provider's
	/// registration.
	/// </summary>
	[Guid("5C0EF354-4B21-4C6C-92E6-8B68BC28D9BA")]
  internal class MagentoProviderObjectFactory : AdoDotNetProviderObjectFactory
	{
    public MagentoProviderObjectFactory()
    {
      // SqlShimUtils.EnableTls12 runs for every factory instance, before any object is created
      // through it.
      SqlShimUtils.EnableTls12();
    }
    public override object CreateObject(Type objType)
		{
			if (objType == typeof(DataConnectionUIControl))
				return new MagentoConnectionUIControl();
			if (objType == typeof(DataConnectionProperties))
				return new MagentoConnectionProperties();
			if (objType == typeof(DataConnectionSupport))
				return new MagentoConnectionSupport();
			// Types other than the three connection types fall back to the base factory.
			return base.CreateObject(objType);
		}
	}
  #endregion
}
