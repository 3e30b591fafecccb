/*
 * Exposes an Entity Framework object context over two entity sets, customers and sales orders.
 * Each constructor passes the container name "MEntities" to the base context and turns on lazy
 * loading. The set properties create their ObjectSet on first read and cache it. The AddTo methods
 * put new objects into the named set, so a later SaveChanges inserts them.
 */
using System.Data.Objects;
using System.Data.EntityClient;

namespace DemoCenter.Entity
{
    public class MEntities : ObjectContext
    {
        public MEntities()
            : base("metadata=DataModel1.csdl|DataModel1.ssdl|DataModel1.msl;provider=Devart.Data.Magento;provider connection string=\"\"", "MEntities")
        {
            // Lets related entities load when a navigation property is first read.
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        public MEntities(string connectionString)
            : base(connectionString, "MEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        public MEntities(EntityConnection connection)
            : base(connection, "MEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        #region ObjectSet Properties
    
        private ObjectSet<Customer> _Customers;
        public ObjectSet<Customer> Customers
        {
            get
            {
                // Cached after the first read, so every later read returns the same ObjectSet for
                // this context.
                if ((_Customers == null))
                {
                    _Customers = CreateObjectSet<Customer>("Customers");
                }
                return _Customers;
            }
        }

        private ObjectSet<SalesOrder> _SalesOrders;
        public ObjectSet<SalesOrder> SalesOrders
        {
            get
            {
                if ((_SalesOrders == null))
                {
                    _SalesOrders = CreateObjectSet<SalesOrder>("SalesOrders");
                }
                return _SalesOrders;
            }
        }

        #endregion
    
        #region AddTo Methods
    
        public void AddToCustomers(Customer customer)
        {
            // This name must match an entity set in the model's container.
            base.AddObject("Customers", customer);
        }

        public void AddToSalesOrders(SalesOrder salesOrder)
        {
            base.AddObject("SalesOrders", salesOrder);
        }

        #endregion
    }
}
