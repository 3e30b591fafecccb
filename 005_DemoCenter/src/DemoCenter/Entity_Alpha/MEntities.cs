/*
 * Opens the entity model as an ObjectContext under the container name MEntities and exposes its
 * Clients and Invoices sets. Every constructor turns on lazy loading, each set is created on first
 * read and then reused, and the AddTo methods mark a new entity for insert.
 */
namespace DemoCenter.Entity_Alpha
{
    using System.Data.Objects;
    using System.Data.EntityClient;

    public class MEntities : ObjectContext
    {
        private ObjectSet<Client> _Clients;
        private ObjectSet<Invoice> _Invoices;

        public MEntities()
            : base("metadata=DataModel2.csdl|DataModel2.ssdl|DataModel2.msl;provider=Devart.Data.FreshBooks;provider connection string=\"\"", "MEntities")
        {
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

        public ObjectSet<Client> Clients
        {
            get {
                // The first read creates the set and later reads return the same instance.
                if ((this._Clients == null))
                {
                    this._Clients = base.CreateObjectSet<Client>("Clients");
                }
                return this._Clients;
            }
        }

        public ObjectSet<Invoice> Invoices
        {
            get {
                if ((this._Invoices == null))
                {
                    this._Invoices = base.CreateObjectSet<Invoice>("Invoices");
                }
                return this._Invoices;
            }
        }

        public void AddToClients(Client client)
        {
            // The set name must match the container's entity set. The entity becomes Added and is
            // written on the next SaveChanges.
            base.AddObject("Clients", client);
        }

        public void AddToInvoices(Invoice invoice)
        {
            base.AddObject("Invoices", invoice);
        }
    }
}
