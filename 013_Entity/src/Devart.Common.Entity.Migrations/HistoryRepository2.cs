/*
 * Supplies a migrations history repository whose store-specific steps all refuse to run. The
 * existence query, the reading of its result and every conditional script fragment throw
 * NotSupportedException. As a result, checking whether the history table exists, or generating an
 * idempotent migration script, ends with that exception.
 */
using System;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Internal;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Storage;

namespace Devart.Common.Entity.Migrations
{
  internal class HistoryRepository2 : HistoryRepository
  {
    public HistoryRepository2(HistoryRepositoryDependencies dependencies)
      : base(dependencies)
    {
    }

    protected override string ExistsSql
    {
      get
      {
        throw new NotSupportedException();
      }
    }

    public override string GetBeginIfExistsScript(string migrationId)
    {
      throw new NotSupportedException();
    }

    public override string GetBeginIfNotExistsScript(string migrationId)
    {
      throw new NotSupportedException();
    }

    public override string GetCreateIfNotExistsScript()
    {
      throw new NotSupportedException();
    }

    public override string GetEndIfScript()
    {
      throw new NotSupportedException();
    }

    protected override bool InterpretExistsResult(object value)
    {
      throw new NotSupportedException();
    }
  }
}
