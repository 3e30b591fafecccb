/*
 * Satisfies EF Core's relational database creator contract as a no-op. Create, delete and table
 * creation do nothing, and every existence, connection, table and ensure check reports true, so
 * callers are told the database is present and reachable. Each async method either runs its
 * synchronous twin on the thread pool or wraps its result in a completed task, and none of them
 * uses the cancellation token.
 */
using System;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore.Storage;

namespace Devart.Common.Entity.Migrations
{
  internal class DatabaseCreator : IRelationalDatabaseCreator, IDatabaseCreator
  {
    public DatabaseCreator()
      : base()
    {
    }

    public virtual void Create()
    {
    }

    public virtual Task CreateAsync(CancellationToken cancellationToken = default(CancellationToken))
    {
      // Task.Run queues the empty Create on the thread pool, so the task finishes almost at once;
      // the token is not passed on, so cancelling it changes nothing.
      return Task.Run(new Action(Create));
    }

    public virtual void CreateTables()
    {
    }

    public virtual Task CreateTablesAsync(CancellationToken cancellationToken = default(CancellationToken))
    {
      return Task.Run(new Action(CreateTables));
    }

    public virtual void Delete()
    {
    }

    public virtual Task DeleteAsync(CancellationToken cancellationToken = default(CancellationToken))
    {
      return Task.Run(new Action(Delete));
    }

    /// <summary>
    /// EF Core reads true from EnsureCreated as "the database was created by this call", so callers
    /// that seed data only on a fresh database will do so every time.
    /// </summary>
    public virtual bool EnsureCreated()
    {
      return true;
    }

    public virtual Task<bool> EnsureCreatedAsync(CancellationToken cancellationToken = default(CancellationToken))
    {
      return Task.FromResult<bool>(EnsureCreated());
    }

    public virtual bool EnsureDeleted()
    {
      return true;
    }

    public virtual Task<bool> EnsureDeletedAsync(CancellationToken cancellationToken = default(CancellationToken))
    {
      return Task.FromResult<bool>(EnsureDeleted());
    }

    public virtual bool Exists()
    {
      return true;
    }

    public virtual Task<bool> ExistsAsync(CancellationToken cancellationToken = default(CancellationToken))
    {
      return Task.FromResult<bool>(Exists());
    }

    /// <summary>
    /// An empty script means a tool that asks for a creation script gets nothing to run.
    /// </summary>
    public virtual string GenerateCreateScript()
    {
      return string.Empty;
    }

    public virtual bool CanConnect()
    {
      return true;
    }

    public virtual Task<bool> CanConnectAsync(CancellationToken cancellationToken = default(CancellationToken))
    {
      return Task.FromResult<bool>(CanConnect());
    }

    public virtual bool HasTables()
    {
      return true;
    }

    public virtual Task<bool> HasTablesAsync(CancellationToken cancellationToken = default(CancellationToken))
    {
      return Task.FromResult<bool>(HasTables());
    }
  }
}
