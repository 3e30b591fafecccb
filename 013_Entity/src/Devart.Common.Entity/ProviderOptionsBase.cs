/*
 * Keeps the relational options extension found by Initialize and builds a ProviderVersionBase from
 * it on first request. Initialize must run before GetOptions, because both creation paths read the
 * stored extension.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Devart.Common.Entity
{
  internal abstract class ProviderOptionsBase : IConnectionOptions, ISingletonOptions
  {
    private ProviderVersionBase options;
    private Lazy<ProviderVersionBase> lazyOptions;
    private RelationalOptionsExtension extension;
    protected abstract RelationalOptionsExtension FindExtension(IDbContextOptions contextOptions);
    protected abstract ProviderVersionBase CreateOptions(RelationalOptionsExtension extension);
    public ProviderOptionsBase()
    {
      lazyOptions = new Lazy<ProviderVersionBase>(CreateCurrentOptions);
    }
    public void Initialize(IDbContextOptions contextOptions)
    {
      extension = FindExtension(contextOptions);
    }
    public void Validate(IDbContextOptions contextOptions)
    {
      RelationalOptionsExtension options = FindExtension(contextOptions);
      // Throws when the stored extension has neither a connection string nor a connection object.
      if (string.IsNullOrEmpty(extension.ConnectionString) && extension.Connection == null)
        throw new InvalidOperationException("No connection or connection string.");
    }
    [SuppressMessage("Microsoft.Design", "CA1031")]
    public ProviderVersionBase GetOptions()
    {
      try
      {
        // Lazy caches an exception thrown by its factory, so a failure clears lazyOptions. The
        // next call then retries through CreateOptions and keeps the result in options.
        if (this.lazyOptions != null) return this.lazyOptions.Value;
        if (this.options == null)
          this.options = CreateOptions(this.extension);
        return this.options;
      }
      catch
      {
        this.lazyOptions = null;
        throw;
      }
    }
    ProviderVersionBase IConnectionOptions.GetOptions()
    {
      return this.GetOptions();
    }
    private ProviderVersionBase CreateCurrentOptions()
    {
      return CreateOptions(this.extension);
    }
  }
}
