/*
 * Entity Framework object context exposing Account and Campaign entity sets, plus helpers that
 * queue new entities for insertion. The three constructors differ only in where the connection
 * comes from, and each turns on lazy loading.
 */
namespace SugarModel
{
    using System.Data.Objects;
    using System.Data.EntityClient;
    
    public class SugarEntities : ObjectContext
    {
        /// <summary>
        /// The second argument names the default entity container, so set names like "Accounts"
        /// resolve against it.
        /// </summary>
        public SugarEntities()
            : base("metadata=DataModel1.csdl|DataModel1.ssdl|DataModel1.msl;provider=Devart.Data.Sugar;provider connection string=\"Server=;User Id=;\"", "SugarEntities")
        {
            // Related entities then load on first navigation-property access, each issuing its own
            // query.
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        public SugarEntities(string connectionString)
            : base(connectionString, "SugarEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        public SugarEntities(EntityConnection connection)
            : base(connection, "SugarEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        public ObjectSet<Account> Accounts
        {
            get
            {
                // The set is created on first access and cached, so later calls return the same
                // instance.
                if ((_Accounts == null))
                {
                    _Accounts = base.CreateObjectSet<Account>("Accounts");
                }
                return _Accounts;
            }
        }
        private ObjectSet<Account> _Accounts;
    
        public ObjectSet<Campaign> Campaigns
        {
            get
            {
                if ((_Campaigns == null))
                {
                    _Campaigns = base.CreateObjectSet<Campaign>("Campaigns");
                }
                return _Campaigns;
            }
        }
        private ObjectSet<Campaign> _Campaigns;
    
        public void AddToAccounts(Account account)
        {
            // The object is tracked as Added and inserted only when changes are saved.
            base.AddObject("Accounts", account);
        }
    
        public void AddToCampaigns(Campaign campaign)
        {
            base.AddObject("Campaigns", campaign);
        }
    }
}
