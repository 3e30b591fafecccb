/*
 * Adapts EF Core's update SQL generation. Insert, update and delete text is first written by the
 * base class, and then its trailing semicolon and line break are trimmed. Generated values are
 * read back with a RETURNING clause on that same statement instead of a separate query. Identity
 * and row-count conditions become the always-true 1=1, no affected-count result set is produced,
 * and sequence requests throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Update;

namespace Devart.Common.Entity
{
  internal class UpdateSqlGenerator2 : UpdateSqlGenerator
  {
    public UpdateSqlGenerator2(UpdateSqlGeneratorDependencies dependencies)
      : base(dependencies)
    {
    }

    protected override void AppendInsertCommand(StringBuilder commandStringBuilder, string name, string schema, IReadOnlyList<ColumnModification> operations)
    {
      base.AppendInsertCommand(commandStringBuilder, name, schema, operations);

      RemoveNewLineAndSemicolon(commandStringBuilder);
    }

    protected override void AppendUpdateCommand(StringBuilder commandStringBuilder, string name, string schema, IReadOnlyList<ColumnModification> writeOperations, IReadOnlyList<ColumnModification> conditionOperations)
    {
      base.AppendUpdateCommand(commandStringBuilder, name, schema, writeOperations, conditionOperations);

      RemoveNewLineAndSemicolon(commandStringBuilder);
    }

    protected override void AppendDeleteCommand(StringBuilder commandStringBuilder, string name, string schema, IReadOnlyList<ColumnModification> conditionOperations)
    {
      base.AppendDeleteCommand(commandStringBuilder, name, schema, conditionOperations);

      RemoveNewLineAndSemicolon(commandStringBuilder);
    }

    protected override ResultSetMapping AppendSelectAffectedCommand(StringBuilder commandStringBuilder, string name, string schema, IReadOnlyList<ColumnModification> readOperations, IReadOnlyList<ColumnModification> conditionOperations, int commandPosition)
    {
      Guard.ThrowIfNull(commandStringBuilder, "commandStringBuilder");
      Guard.ThrowIfNull(readOperations, "readOperations");

      // For read columns Id and Name this writes " RETURNING " followed by the two delimited names
      // separated by ", "; only the read operations are used, and the table and conditions are not
      // written again.
      StringBuilderExtensions.AppendJoined(commandStringBuilder.Append(" RETURNING "), readOperations.Select(GetColumnName), ", ");

      return ResultSetMapping.LastInResultSet;
    }
    
    protected override void AppendIdentityWhereCondition(StringBuilder commandStringBuilder, ColumnModification columnModification)
    {
      Guard.ThrowIfNull(commandStringBuilder, "builder");
      Guard.ThrowIfNull(columnModification, "columnModification");

      // An always-true condition, so any WHERE clause built with it is not narrowed by the
      // identity column's value.
      commandStringBuilder.Append("1=1");
    }

    protected override void AppendRowsAffectedWhereCondition(StringBuilder commandStringBuilder, int expectedRowsAffected)
    {
      Guard.ThrowIfNull(commandStringBuilder, "builder");

      // Also always true: expectedRowsAffected is ignored, so no row-count test is added.
      commandStringBuilder.Append("1=1");
    }

    protected override ResultSetMapping AppendSelectAffectedCountCommand(StringBuilder commandStringBuilder, string name, string schema, int commandPosition)
    {
      // With no result set for affected counts, no separate count is read back for these commands.
      return ResultSetMapping.NoResultSet;
    }

    public override string GenerateNextSequenceValueOperation(string name, string schema)
    {
      throw new NotSupportedException("Cloud data source does not support sequences.");
    }

    public virtual bool IsConditionRequired(ColumnModification columnModification)
    {
      return true;
    }

    /// <summary>
    /// A value counts as original only when it is neither null nor DBNull.Value; an original of
    /// DBNull.Value gives false.
    /// </summary>
    public virtual bool HasOriginalValue(ColumnModification columnModification)
    {
      var originalValue = columnModification.OriginalValue;

      return originalValue != null && originalValue != DBNull.Value;
    }

    /// <summary>
    /// Trims at most one ';', then one Environment.NewLine, then one more ';'. With "\r\n" as the
    /// newline, "INSERT ...;\r\n" loses "\r\n" and then ";", which leaves "INSERT ..."; "X;"
    /// becomes "X". Text shorter than two characters is left as it is.
    /// </summary>
    private static void RemoveNewLineAndSemicolon(StringBuilder commandStringBuilder)
    {
      if (commandStringBuilder.Length < 2)
        return;

      if (commandStringBuilder[commandStringBuilder.Length - 1] == ';')
        commandStringBuilder.Length -= 1;

      // The strict comparison keeps text that consists only of a newline.
      if (commandStringBuilder.Length > Environment.NewLine.Length)
      {
        var endsWithNewLine = true;

        // Compares the tail with Environment.NewLine character by character; that is "\r\n" or
        // "\n" depending on the platform, so on Windows an ending of a lone "\n" is kept.
        for (var i = 0; i < Environment.NewLine.Length; i++)
        {
          var newLineChar = Environment.NewLine[i];
          var commandChar = commandStringBuilder[commandStringBuilder.Length - Environment.NewLine.Length + i];

          if (newLineChar != commandChar)
          {
            endsWithNewLine = false;

            break;
          }
        }

        if (endsWithNewLine)
          commandStringBuilder.Length -= Environment.NewLine.Length;
      }

      // This second check catches a ';' that stood before the newline; Length > 1 makes sure at
      // least one character remains.
      if (commandStringBuilder.Length > 1 && commandStringBuilder[commandStringBuilder.Length - 1] == ';')
        commandStringBuilder.Length -= 1;
    }

    /// <summary>
    /// Used by the RETURNING clause to delimit each column name with the helper's identifier
    /// quoting.
    /// </summary>
    private string GetColumnName(ColumnModification c)
    {
      return SqlGenerationHelper.DelimitIdentifier(c.ColumnName);
    }
  }
}
