/*
 * Supplies MagentoConnection as the connection for the system-view scaffolding reader it extends.
 */
using System.Data.Common;
using Devart.Data.Magento;
using Devart.Common.Entity.Design;
using Microsoft.Extensions.Logging;

namespace Devart.Data.Magento.Entity.Design
{
	internal class MagentoDatabaseModelFactory : SqlShimModelFactory
	{
		public MagentoDatabaseModelFactory(ILoggerFactory loggerFactory)
			: base(loggerFactory)
		{
		}

		protected override DbConnection CreateConnection()
		{
			return new MagentoConnection();
		}
	}
}
