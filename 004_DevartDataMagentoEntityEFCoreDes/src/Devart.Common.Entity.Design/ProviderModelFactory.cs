/*
 * Base scaffolding model factory that subclasses complete with a provider display name and a
 * method name. Create runs the inherited model build, then records ProviderMethodName in the
 * model's scaffolding annotations.
 */
using System.Linq;
using Microsoft.EntityFrameworkCore.Scaffolding;
using Microsoft.Extensions.Logging;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Scaffolding.Internal;
using Microsoft.EntityFrameworkCore.Storage;

namespace Devart.Common.Entity.Design
{
	internal abstract class ProviderModelFactory : RelationalScaffoldingModelFactory
	{
		bool m_use_old_simple_model = false;

		#region Constructors

		public ProviderModelFactory(ILoggerFactory p_loggerFactory, IRelationalTypeMapper p_mappingSource,
			IDatabaseModelFactory p_database_model_factory, CandidateNamingService candidateNamingService)
			: base(p_loggerFactory, p_mappingSource, p_database_model_factory, candidateNamingService)
		{
			// Throws InvalidCastException unless the injected database model factory is a
			// SqlShimModelFactory.
			m_use_old_simple_model = ((SqlShimModelFactory)p_database_model_factory).SupportsSequences();
		}

		#endregion

		#region Properties

		public abstract string ProviderName { get; }
		public abstract string ProviderMethodName { get; }

		#endregion

		#region Methods

		public override IModel Create(string connectionString, TableSelectionSet tableSelectionSet)
		{
			// When the flag is false and any schemas were requested, this logs a warning and marks
			// every requested schema as matched before the base build runs.
			if (!m_use_old_simple_model && tableSelectionSet != null && tableSelectionSet.Schemas.Any())
			{
				Logger.LogWarning("Scaffolding from a " + ProviderName + " will ignore schema selection arguments.");
				tableSelectionSet.Schemas.ToList().ForEach(p_selection => p_selection.IsMatched = true);
			}

			IModel model = base.Create(connectionString, tableSelectionSet);
			model.Scaffolding().UseProviderMethodName = ProviderMethodName;

			return model;
		}

		#endregion
	}
}
