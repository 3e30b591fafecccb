/*
 * Runs one modification command per batch and, after the base class has consumed the reader,
 * enforces a row-count rule for optimistic concurrency. CreateStoreCommand builds the command text
 * and a dictionary of parameter values from the column modifications. It asks the
 * UpdateSqlGenerator2 taken from the dependencies which current and original values become
 * parameters. Consume and ConsumeAsync call CheckConcurrency only after base consumption has
 * finished, so RecordsAffected is read once the base has processed any results.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Update;

namespace Devart.Common.Entity
{
  internal class ConcurrencyModificationBatch : SingularModificationCommandBatch
  {
    /// <summary>
    /// Builder factory taken from the dependencies; CreateStoreCommand creates a fresh builder from
    /// it for each store command.
    /// </summary>
    private readonly IRelationalCommandBuilderFactory CommandBuilderFactory;
    
    public ConcurrencyModificationBatch(ModificationCommandBatchFactoryDependencies dependencies) : base(dependencies)
    {
      this.CommandBuilderFactory = dependencies.CommandBuilderFactory;
    }
    
    protected override void Consume(RelationalDataReader reader)
    {
      base.Consume(reader);
      this.CheckConcurrency(reader);
    }
    
    protected override async Task ConsumeAsync(RelationalDataReader reader, CancellationToken cancellationToken = default(CancellationToken))
    {
      await base.ConsumeAsync(reader, cancellationToken).ConfigureAwait(false);
      this.CheckConcurrency(reader);
    }
      
    /// <summary>
    /// Throws when a modify or delete that produced no result set touched a number of rows other
    /// than one. For example, an UPDATE whose WHERE compares an original value that another session
    /// has since changed affects 0 rows, so the exception is raised with expected 1 and actual 0.
    /// </summary>
    private void CheckConcurrency(RelationalDataReader dataReader)
    {
      var reader = dataReader.DbDataReader;
      // Only a batch holding exactly one command is checked; any other count passes without a
      // check.
      if (this.ModificationCommands.Count == 1)
      {
        ModificationCommand modification = this.ModificationCommands[0];
        ResultSetMapping resultSet = this.CommandResultSet[0];
        if (resultSet == ResultSetMapping.NoResultSet && (modification.EntityState == EntityState.Modified || modification.EntityState == EntityState.Deleted))
        {
          if (reader.RecordsAffected != 1)
          {
            this.ThrowAggregateUpdateConcurrencyException(1, 1, reader.RecordsAffected);
          }
        }
      }
    }

    public override bool AddCommand(ModificationCommand modificationCommand)
    {
      return base.AddCommand(modificationCommand);
    }

    protected override RawSqlCommand CreateStoreCommand()
    {
      var sb = this.CommandBuilderFactory.Create().Append(this.GetCommandText());
      var parameterValues = new Dictionary<string, object>(this.GetParameterCount());
      
      // Walks every column of every command in order, adding a parameter only when the generator
      // reports that the value is needed.
      for (var commandPosition = 0; commandPosition < this.ModificationCommands.Count; commandPosition++)
      {
        var command = this.ModificationCommands[commandPosition];
        for (var columnPosition = 0; columnPosition < command.ColumnModifications.Count; columnPosition++)
        {
          var columnModification = command.ColumnModifications[columnPosition];

          if (columnModification.UseCurrentValueParameter)
          {
            if (this.GetUpdateSqlGenerator().IsConditionRequired(columnModification))
            {
              var parameterName = this.GetSqlHelper().GenerateParameterName(columnModification.ParameterName);
              sb.AddParameter(columnModification.ParameterName, parameterName, columnModification.Property);
              // Dictionary.Add throws ArgumentException if two column modifications share a
              // parameter name.
              parameterValues.Add(columnModification.ParameterName, columnModification.Value);
            }
          }

          if (columnModification.UseOriginalValueParameter)
          {
            // Original values are parameterised only when the generator says an original value is
            // present for the column.
            if (this.GetUpdateSqlGenerator().HasOriginalValue(columnModification))
            {
              var parameterName = this.GetSqlHelper().GenerateParameterName(columnModification.OriginalParameterName);
              sb.AddParameter(columnModification.OriginalParameterName, parameterName, columnModification.Property);
              parameterValues.Add(columnModification.OriginalParameterName, columnModification.OriginalValue);
            }
          }
        }
      }

      return new RawSqlCommand(sb.Build(), parameterValues);
    }
    protected ISqlGenerationHelper GetSqlHelper() => this.Dependencies.SqlGenerationHelper;
    /// <summary>
    /// Casts the registered update SQL generator, so an InvalidCastException follows if that
    /// service is not an UpdateSqlGenerator2.
    /// </summary>
    protected UpdateSqlGenerator2 GetUpdateSqlGenerator() => (UpdateSqlGenerator2)this.Dependencies.UpdateSqlGenerator;
  }
}
