/*
 * Gives the design-time model factory its database connection: CreateConnection returns a new
 * connection of this provider's own type on each call, and the logger factory goes to the base.
 */
using System.Data.Common;
using Devart.Common.Entity.Design;
using Microsoft.Extensions.Logging;

namespace Devart.Data.QuickBooks.Entity.Design
{
    internal class QuickBooksDesignServices : ShimModelFactory
    {
        public QuickBooksDesignServices(ILoggerFactory loggerFactory)
          : base(loggerFactory)
        {
        }

        protected override DbConnection CreateConnection()
        {
            return new QuickBooksConnection();
        }
    }
}
