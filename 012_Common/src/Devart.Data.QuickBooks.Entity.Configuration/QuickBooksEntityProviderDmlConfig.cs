using System;
using Devart.Common.Entity;

namespace Devart.Data.QuickBooks.Entity.Configuration
{
    #region QuickBooksEntityProviderDmlConfig

    /// <summary>
    /// Provides ability to adjust DML behaviour.
    /// </summary>
    public class QuickBooksEntityProviderDmlConfig : Devart.Common.Entity.DbEntityProviderConfig
    {
        internal QuickBooksEntityProviderDmlConfig()
            : base ()
        {
        }

        /// <summary>
        /// Gets or sets value that determines action performed when DBNull values are inserted.
        /// </summary>
        public InsertNullBehaviour InsertNullBehaviour
        {
            // The value lives in the shared registry DML config, not in this object, so all
            // instances share one setting.
            get { return (InsertNullBehaviour)ProviderConfigRegistry.GetDmlConfig().GetInsertNullBehaviour(); }
            // The enum cast goes by numeric value, so both enums must keep matching members.
            set { ProviderConfigRegistry.GetDmlConfig().SetInsertNullBehaviour((Devart.Common.Entity.InsertNullBehaviour)value); }
        }
    }

    #endregion QuickBooksEntityProviderDmlConfig
}
