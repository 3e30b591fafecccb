/*
 * Tells EF Core scaffolding how to write the provider call in a generated context. The call is
 * UseQuickBooks with the connection string, plus a nested lambda over parameter x that carries any
 * provider option calls.
 */
using System.Diagnostics.CodeAnalysis;
using Devart.Data.QuickBooks;
using Devart.Data.QuickBooks.Entity;
using Devart.Data.QuickBooks.Entity.Design;
using Microsoft.EntityFrameworkCore.Design;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Microsoft.EntityFrameworkCore.Scaffolding;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.DependencyInjection;

#nullable enable

namespace Devart.Data.QuickBooks.Entity.Design
{
  internal class QuickBooksCodeGenerator : ProviderCodeGenerator
  {
    public QuickBooksCodeGenerator(ProviderCodeGeneratorDependencies dependencies) : base(dependencies)
    {
    }

    public override MethodCallCodeFragment GenerateUseProvider(string connectionString,
      MethodCallCodeFragment providerOptions)
    {
      // With null options, the call gets the connection string as its only argument.
      return new MethodCallCodeFragment(
        "UseQuickBooks",
        providerOptions == null
          ? new object[] {connectionString}
          : new object[2]
          {
            connectionString,
            new NestedClosureCodeFragment("x", providerOptions)
          });
    }
  }
}
