using Devart.Common.Entity.Design;
using Devart.Data.Magento;
using Devart.Data.Magento.Entity.Design;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Scaffolding;
using Microsoft.Extensions.DependencyInjection;

namespace Devart.Data.Magento.Entity.Design
{
	/// <summary>
	/// MagentoDesignTimeServices
	/// </summary>
	public class MagentoDesignTimeServices
	{
		#region Methods

		/// <summary>
		/// ConfigureDesignTimeServices
		/// </summary>
		public IServiceCollection ConfigureDesignTimeServices(IServiceCollection serviceCollection)
			=> serviceCollection.AddSingleton<IDatabaseModelFactory, MagentoDatabaseModelFactory>()
				.AddSingleton<IScaffoldingModelFactory, MagentoModelFactory>()
				.AddSingleton<IRelationalAnnotationProvider, MagentoAnnotationProvider>();
		#endregion
	}
}
