namespace Devart.Data.QuickBooks.Entity
{
  using Devart.Common.Entity;
  using Microsoft.Extensions.DependencyInjection;

  /// <summary>
  ///Represents a options extension.
  /// </summary>
  public class QuickBooksOptionsExtension : EntityOptionsExtension
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="QuickBooksOptionsExtension"/> class.
    /// </summary>
    public QuickBooksOptionsExtension()
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    public QuickBooksOptionsExtension(QuickBooksOptionsExtension copyFrom)
      : base(copyFrom)
    {
    }

    /// <summary>
    /// Applies services to the dependency injection container.
    /// </summary>
    /// <param name="services">The services.</param>
    public override void ApplyServices(IServiceCollection services)
    {
      // Throws ArgumentNullException for a null collection before any registration.
      Guard.ThrowIfNull(services, "services");
      
      services.AddQuickBooksServices();
    }

    /// <summary>
    /// The base With* methods call Clone, so each change yields a new instance. The copy
    /// constructor carries the existing settings.
    /// </summary>
    protected override Microsoft.EntityFrameworkCore.Infrastructure.RelationalOptionsExtension Clone()
    {
      return new QuickBooksOptionsExtension(this);
    }
  }
}
