/*
 * Implements the EF Core migrations SQL generator contract without producing any SQL: Generate
 * throws NotSupportedException for every operation list, so applying or scripting migrations
 * through this service stops at once.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;

namespace Devart.Common.Entity.Migrations
{
  public class CloudMigrationSqlGenerator : IMigrationsSqlGenerator
  {
    public CloudMigrationSqlGenerator()
      : base()
    {
    }

    public IReadOnlyList<MigrationCommand> Generate(IReadOnlyList<MigrationOperation> operations, IModel model = null)
    {
      throw new NotSupportedException();
    }
  }
}
