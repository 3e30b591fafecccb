/*
 * Binds the shared scaffolding factory to this provider. Each instance gets a fresh
 * MagentoTypeMapper; Create writes "UseMagento" into the model annotations, and "Magento" appears
 * in its schema warning.
 */
using Devart.Common.Entity.Design;
using Microsoft.EntityFrameworkCore.Scaffolding;
using Microsoft.Extensions.Logging;
using Microsoft.EntityFrameworkCore.Scaffolding.Internal;

namespace Devart.Data.Magento.Entity.Design
{
	internal class MagentoModelFactory : ProviderModelFactory
	{
		#region Constructors

		public MagentoModelFactory(ILoggerFactory p_loggerFactory,
			IDatabaseModelFactory p_database_model_factory, CandidateNamingService candidateNamingService)
			: base(p_loggerFactory, new MagentoTypeMapper(), p_database_model_factory, candidateNamingService)
		{
		}

		public override string ProviderName => "Magento";
		public override string ProviderMethodName => "UseMagento";

		#endregion
	}
}
