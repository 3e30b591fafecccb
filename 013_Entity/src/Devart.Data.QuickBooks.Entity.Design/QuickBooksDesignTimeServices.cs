using Devart.Common.Entity;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Scaffolding;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.DependencyInjection;

namespace Devart.Data.QuickBooks.Entity.Design
{
  /// <summary>
  /// This type is an implementation detail of the Entity Framework scaffolding component.
  /// It is not subject to the same compatibility standards as public types and may be removed, or have its signature or behavior altered at any time.
  /// </summary>
  public class QuickBooksDesignTimeServices : IDesignTimeServices
  {
    /// <summary>
    /// The design-time tools call this to register the scaffolding services for this provider. Each
    /// is a singleton, so one instance serves the whole scaffolding run.
    /// </summary>
    public void ConfigureDesignTimeServices(IServiceCollection serviceCollection) =>
      serviceCollection
        .AddSingleton<IDatabaseModelFactory, QuickBooksDesignServices>()
        .AddSingleton<LoggingDefinitions, CloudLoggingDefinitions>()
        .AddSingleton<IProviderConfigurationCodeGenerator, QuickBooksCodeGenerator>()
        .AddSingleton<IRelationalTypeMappingSource, QuickBooksTypeMappingSource>()
        .AddSingleton<IAnnotationCodeGenerator, AnnotationCodeGenerator>();
  }
}
