/*
 * Customizes EF Core's single-command batch in two ways: it builds the store command's parameters
 * itself, and after consuming results it checks the affected row count of a lone update or delete.
 * CreateStoreCommand turns each column modification into current-value and original-value
 * parameters. Consume and ConsumeAsync call the base method first and then run
 * CheckRecordsAffected on the same reader. The command builder factory is captured once, from the
 * dependencies passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Update;
using System.Data;
using Microsoft.EntityFrameworkCore;
using System.Threading.Tasks;
using System.Threading;
using System.Data.Common;
namespace Devart.Common.Entity
{
    internal class EntityCommandBatch : SingularModificationCommandBatch
    {
        IRelationalCommandBuilderFactory commandBuilderFactory;
        public EntityCommandBatch(ModificationCommandBatchFactoryDependencies dependencies)
            : base(dependencies)
        {
            this.commandBuilderFactory = dependencies.CommandBuilderFactory;
        }

        protected override void Consume(RelationalDataReader reader)
        {
            base.Consume(reader);

            this.CheckRecordsAffected(reader);
        }

        protected override Task ConsumeAsync(RelationalDataReader reader, CancellationToken cancellationToken = default(CancellationToken))
        {
            var res = base.ConsumeAsync(reader, cancellationToken);
            this.CheckRecordsAffected(reader);
            return res;
        }

        /// <summary>
        /// Throws only when the batch holds exactly one command, that command maps to no result
        /// set, and it is a delete or an update. For example, an update that matches no row reports
        /// RecordsAffected 0, which is not 1, so the concurrency exception is raised with the
        /// actual count 0. Inserts, and commands whose results come back as a result set, pass
        /// through unchecked.
        /// </summary>
        void CheckRecordsAffected(RelationalDataReader reader)
        {
            DbDataReader dataReader = reader.DbDataReader;

            if (this.ModificationCommands.Count == 1)
            {
                var command = this.ModificationCommands[0];
                var resultSetMapping = this.CommandResultSet[0];
                if (resultSetMapping == ResultSetMapping.NoResultSet && (command.EntityState == EntityState.Deleted || command.EntityState == EntityState.Modified))
                {
                    if (dataReader.RecordsAffected != 1)
                        this.ThrowAggregateUpdateConcurrencyException(1, 1, dataReader.RecordsAffected);
                }
            }
        }

        public override bool AddCommand(ModificationCommand modificationCommand)
        {
            return base.AddCommand(modificationCommand);
        }

        protected override RawSqlCommand CreateStoreCommand()
        {
            var commandBuilder = commandBuilderFactory.Create()
                .Append(GetCommandText());

            // GetParameterCount supplies only the initial capacity. Dictionary.Add throws on a
            // repeated key, so every parameter name must be unique across the whole batch.
            var parameterValues = new Dictionary<string, object>(GetParameterCount());
            for (int i = 0; i < this.ModificationCommands.Count; i++)
            {
                var command = this.ModificationCommands[i];
                for (int j = 0; j < command.ColumnModifications.Count; j++)
                {
                    var column = command.ColumnModifications[j];
                    if (column.UseCurrentValueParameter)
                    {
                        var parameterName = this.GetSqlGenerationHelper().GenerateParameterName(column.ParameterName);
                        commandBuilder.AddParameter(column.ParameterName, parameterName, column.Property);
                        parameterValues.Add(column.ParameterName, column.Value);
                    }

                    if (column.UseOriginalValueParameter)
                    {
                        var originalValue = column.OriginalValue;
                        // A null or DBNull original value adds no parameter, so an original-value
                        // parameter exists only for non-null originals.
                        if (originalValue != null && originalValue != DBNull.Value)
                        {
                            var originalParameterName = GetSqlGenerationHelper().GenerateParameterName(column.OriginalParameterName);
                            commandBuilder.AddParameter(column.OriginalParameterName, originalParameterName, column.Property);
                            parameterValues.Add(column.OriginalParameterName, originalValue);
                        }
                    }
                }
            }

            return new RawSqlCommand(commandBuilder.Build(), parameterValues);
        }

        protected ISqlGenerationHelper GetSqlGenerationHelper()
        {
            return this.Dependencies.SqlGenerationHelper;
        }
    }
}
