/*
 * Provides one shared configuration object. The static constructor creates it once, and the
 * private constructor stops any other instance. Its DML options object is created with it and
 * cannot be replaced from outside.
 */
using Devart.Common.Entity;

namespace Devart.Data.QuickBooks.Entity.Configuration
{
  public class QuickBooksEntityProviderConfig : DbEntityProviderConfig
  {
    private static QuickBooksEntityProviderConfig instance;

    public static QuickBooksEntityProviderConfig Instance => instance;

    public QuickBooksEntityProviderDmlConfig DmlOptions { get; private set; }

    private QuickBooksEntityProviderConfig()
      : base()
    {
      DmlOptions = new QuickBooksEntityProviderDmlConfig();
    }

    static QuickBooksEntityProviderConfig()
    {
      instance = new QuickBooksEntityProviderConfig();
    }
  }
}
