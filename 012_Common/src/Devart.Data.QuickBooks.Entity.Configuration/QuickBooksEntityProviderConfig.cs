
namespace Devart.Data.QuickBooks.Entity.Configuration
{
    #region QuickBooksEntityProviderConfig

    /// <summary>
    /// Provides ability to adjust provider behaviour.
    /// </summary>
    public class QuickBooksEntityProviderConfig : Devart.Common.Entity.DbEntityProviderConfig
    {
        static QuickBooksEntityProviderConfig instance;

        /// <summary>
        /// Private, so Instance is the only way to reach a config.
        /// </summary>
        QuickBooksEntityProviderConfig()
            : base()
        {
            // Set only here, as the setter is private.
            DmlOptions = new QuickBooksEntityProviderDmlConfig();
        }

        /// <summary>
        /// The CLR runs this once, before Instance is first read, so every caller gets the same
        /// object.
        /// </summary>
        static QuickBooksEntityProviderConfig()
        {
            instance = new QuickBooksEntityProviderConfig();
        }

        /// <summary>
        /// Gets a provider instance configuration.
        /// </summary>
        public static QuickBooksEntityProviderConfig Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Gets an instance of the <b>QuickBooksEntityProviderDmlConfig</b> configuration class that can be used to change DML specific options.
        /// </summary>
        /// <value>
        /// An instance of the <b>QuickBooksEntityProviderDmlConfig</b> configuration class.
        /// </value>
        public QuickBooksEntityProviderDmlConfig DmlOptions { get; private set; }
    }

    #endregion QuickBooksEntityProviderConfig
}
