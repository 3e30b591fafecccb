/*
 * Supplies the connection for the Magento provider. Each DbConnection call builds a new connection
 * object from the current ConnectionString, and FindMagentoOptionsExtension picks the options
 * extension that configures it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Transactions;
using Devart.Data.SqlShim;
using Devart.Common.Entity;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Update.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Devart.Data.Magento.Entity;

namespace Devart.Data.Magento.Entity
{
  internal class MagentoRelationalConnection : gq
  {
    public MagentoRelationalConnection(RelationalConnectionDependencies dependencies) : base(dependencies)
    {
    }

    protected override DbConnection DbConnection()
    {
      return (DbConnection) new a(this.ConnectionString);
    }

    protected override RelationalOptionsExtension FindMagentoOptionsExtension(IDbContextOptions options)
    {
      // Takes the first MagentoOptionsExtension among the context options' extensions and skips
      // extensions of any other type. It returns null when no such extension was registered.
      return Enumerable.FirstOrDefault<MagentoOptionsExtension>(Enumerable.OfType<MagentoOptionsExtension>((IEnumerable) options.Extensions));
    }
  }
}
