/*
 * EF Core singleton options that hand back a ProviderVersionBase through GetOptions.
 */
namespace Devart.Common.Entity
{
  using Microsoft.EntityFrameworkCore.Infrastructure;

  internal interface IConnectionOptions : ISingletonOptions
  {
    ProviderVersionBase GetOptions();
  }
}
