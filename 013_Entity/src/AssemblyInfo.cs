using Microsoft.EntityFrameworkCore.Design;

// EF Core's tools (dotnet ef dbcontext scaffold) find the provider's design-time services through this attribute.
[assembly: DesignTimeProviderServices("Devart.Data.QuickBooks.Entity.Design.QuickBooksDesignTimeServices")]
