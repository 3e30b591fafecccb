/*
 * Acts as the provider's connection support for the Visual Studio data tools. It fills the connect
 * form with the provider's UI control and a fresh properties object, and answers service requests.
 * View support, object support and the identifier resolver are created lazily and cached per
 * instance. Data source information is built anew on each request.
 */
namespace Devart.Data.QuickBooks.Vs.DDEX
{
  using System;
  using Microsoft.VisualStudio.Data;
  using Microsoft.VisualStudio.Data.AdoDotNet;
  using Common.Vs.DDEX;

  internal class QuickBooksConnectionSupport : DbConnectionSupport
  {
    private DataViewSupport viewSupport = null;
    private DataObjectSupport objectSupport = null;
    private DataObjectIdentifierResolver objectIdentifierResolver = null;

    public QuickBooksConnectionSupport() :
      base("Devart.Data.QuickBooks")
    {
    }

    protected override void InitializeConnectForm(ConnectForm form)
    {
      // A new properties object is passed on each call, so no state carries over from a previous
      // form.
      form.Init(this, new QuickBooksConnectionUIControl(), new QuickBooksConnectionProperties());
    }

    protected override object GetServiceImpl(System.Type serviceType)
    {
      if (serviceType == typeof(DataViewSupport))
      {
        if (viewSupport == null)
          viewSupport = new QuickBooksDataViewSupport();
        return viewSupport;
      }
      else if (serviceType == typeof(DataObjectSupport))
      {
        if (objectSupport == null)
          objectSupport = new QuickBooksDataObjectSupport();
        return objectSupport;
      }
      else if (serviceType == typeof(DataObjectIdentifierResolver))
      {
        if (objectIdentifierResolver == null)
          objectIdentifierResolver = new QuickBooksDataObjectIdentifierResolver(this.Site as DataConnection);
        return objectIdentifierResolver;
      }
      else if (serviceType == typeof(DataSourceInformation))
        return new CrmDataSourceInformation(this.Site as DataConnection);

      return base.GetServiceImpl(serviceType);
    }

    protected override DataSourceInformation CreateDataSourceInformation()
    {
      return new CrmDataSourceInformation(this.Site as DataConnection);
    }

    protected override DataObjectIdentifierConverter CreateObjectIdentifierConverter()
    {
      return new QuickBooksDataObjectIdentifierConverter(this.Site as DataConnection);
    }
  }
}
