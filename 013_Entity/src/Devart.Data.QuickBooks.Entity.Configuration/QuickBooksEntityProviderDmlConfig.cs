/*
 * Exposes the shared DML settings publicly; the property keeps no state itself and reads and
 * writes the value held by ProviderServices, casting between two enums of the same name.
 */
using Devart.Common.Entity;

namespace Devart.Data.QuickBooks.Entity.Configuration
{
  public class QuickBooksEntityProviderDmlConfig : DbEntityProviderConfig
  {
    public InsertNullBehaviour InsertNullBehaviour
    {
      get
      {
        return (InsertNullBehaviour)ProviderServices.GetDmlSettings().GetInsertNullBehaviour();
      }
      set
      {
        ProviderServices.GetDmlSettings().SetInsertNullBehaviour((Devart.Common.Entity.InsertNullBehaviour)value);
      }
    }

    internal QuickBooksEntityProviderDmlConfig()
      : base()
    {
    }
  }
}
