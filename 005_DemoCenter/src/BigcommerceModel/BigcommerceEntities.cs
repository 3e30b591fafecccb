/*
 * An Entity Framework ObjectContext that exposes products and product images as query sets and
 * lets callers queue new entities for insertion. Each constructor binds to the container name
 * "BigcommerceEntities" and turns on lazy loading. Both sets are created on first access and
 * cached in private fields, so repeated reads return the same set instance. The add methods
 * register objects under the matching set name, and they are persisted when the context saves
 * changes.
 */
using System.Data.EntityClient;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Xml.Serialization;
namespace BigcommerceModel
{
    public class BigcommerceEntities : ObjectContext
    {
        /// <summary>
        /// Uses a fixed connection string that names the model's conceptual, storage and mapping
        /// metadata files and the Bigcommerce provider.
        /// </summary>
        public BigcommerceEntities()
            : base("metadata=DataModel1.csdl|DataModel1.ssdl|DataModel1.msl;provider=Devart.Data.Bigcommerce;provider connection string=\"Server=https://store.example/api/v2/;User Id=demo_user;Authentication Token=YOUR_AUTHENTICATION_TOKEN\"", "BigcommerceEntities")
        {
            // With lazy loading on, related entities load the first time a navigation property is
            // read, without explicit Include or Load calls.
            this.ContextOptions.LazyLoadingEnabled = true;
        }
        public BigcommerceEntities(string connectionString)
            : base(connectionString, "BigcommerceEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
        public BigcommerceEntities(EntityConnection connection)
            : base(connection, "BigcommerceEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
        public ObjectSet<Product> Products
        {
            get
            {
                if ((_Products == null))
                {
                    // The name passed here must match the entity set name in the model's
                    // container.
                    _Products = base.CreateObjectSet<Product>("Products");
                }
                return _Products;
            }
        }
        private ObjectSet<Product> _Products;
        public ObjectSet<ProductImage> ProductImages
        {
            get
            {
                if ((_ProductImages == null))
                {
                    _ProductImages = base.CreateObjectSet<ProductImage>("ProductImages");
                }
                return _ProductImages;
            }
        }
        private ObjectSet<ProductImage> _ProductImages;
        public void AddToProducts(Product product)
        {
            // The set name must match the one used by the Products property, or AddObject cannot
            // resolve the set.
            base.AddObject("Products", product);
        }
        public void AddToProductImages(ProductImage productImage)
        {
            base.AddObject("ProductImages", productImage);
        }
    }
}
