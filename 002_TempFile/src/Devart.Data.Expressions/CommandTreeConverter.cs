/*
 * Translates Entity Framework command trees for queries, inserts, updates and deletes into a SQL
 * node model. Each statement comes back with a map from parameter name to TypeUsage for every
 * parameter the tree referenced. Each static entry point creates a CommandTreeTranslator, runs the
 * matching Translate method, reads the collected parameter types and disposes the translator. The
 * translator is a DbExpressionVisitor that builds SqlNode trees recursively. A relational operator
 * reuses the SqlSelect produced by its input while HaveSpace allows the clause; otherwise it
 * scopes that select as a derived table through EnsureSingleSelect and wraps it in a new one. An
 * InputScope maps binding variables to inputs so that property references resolve to owner
 * aliases, table names and, after collision renames, to the names kept in FExpectedNames.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Common.CommandTrees;
using System.Data.Common.CommandTrees.ExpressionBuilder;
using System.Data.Metadata.Edm;
using System.Data.Objects;
using System.Data.Objects.DataClasses;

using Devart.Common;
using Devart.Connectivity.Sql.Expressions;
using Devart.Connectivity.Sql.Internal.Parser;
using Devart.Common.Entity;

namespace Devart.Data.Expressions
{
  internal static partial class CommandTreeConverter
  {
    /// <summary>
    /// Visits the tree first and only then reads the parameter map, so the map holds every
    /// parameter met during translation. Dispose does not clear FMetadataParams, so the returned
    /// dictionary keeps its entries after the translator is disposed.
    /// </summary>
    internal static SqlSelect ConvertQuery(DbQueryCommandTree tree, out Dictionary<string, TypeUsage> metadataParams)
    {
      using (CommandTreeTranslator converter = new CommandTreeTranslator())
      {
        SqlSelect result = converter.TranslateQuery(tree);
        metadataParams = converter.GetParameterTypes();
        return result;
      }
    }

    /// <summary>
    /// Same pattern as ConvertQuery; the map also covers parameters used in set clause values and
    /// the returning projection.
    /// </summary>
    internal static SqlInsert ConvertInsert(DbInsertCommandTree tree, out Dictionary<string, TypeUsage> metadataParams)
    {
      using (CommandTreeTranslator converter = new CommandTreeTranslator())
      {
        SqlInsert result = converter.TranslateInsert(tree);
        metadataParams = converter.GetParameterTypes();
        return result;
      }
    }

    /// <summary>
    /// Same pattern as ConvertQuery; parameters from the set clauses, the predicate and the
    /// returning projection all end up in the map.
    /// </summary>
    internal static SqlUpdate ConvertUpdate(DbUpdateCommandTree tree, out Dictionary<string, TypeUsage> metadataParams)
    {
      using (CommandTreeTranslator converter = new CommandTreeTranslator())
      {
        SqlUpdate result = converter.TranslateUpdate(tree);
        metadataParams = converter.GetParameterTypes();
        return result;
      }
    }

    /// <summary>
    /// Same pattern as ConvertQuery; only the predicate can contribute parameters here.
    /// </summary>
    internal static SqlDelete ConvertDelete(DbDeleteCommandTree tree, out Dictionary<string, TypeUsage> metadataParams)
    {
      using (CommandTreeTranslator converter = new CommandTreeTranslator())
      {
        SqlDelete result = converter.TranslateDelete(tree);
        metadataParams = converter.GetParameterTypes();
        return result;
      }
    }

    private sealed partial class CommandTreeTranslator : DbExpressionVisitor<SqlNode>, IDisposable
    {
      /// <summary>
      /// Maps binding variable names, and the literal name "target" for modification trees, to the
      /// SqlInput they denote. Visit(DbPropertyExpression) resolves column owners through it, so an
      /// input must be bound before any expression referring to it is visited.
      /// </summary>
      private InputScope FNameMapping;
      /// <summary>
      /// Remembers the scan each SqlTable came from, keyed by the table node itself, so
      /// TryGetOutput can list the entity's members when a derived table needs explicit columns.
      /// </summary>
      private Dictionary<SqlTable, DbScanExpression> FScanExpressions;
      /// <summary>
      /// For a scoped select whose output columns had to be renamed to stay unique, maps the
      /// uppercased owner alias plus original column name to the new alias, for example "BID" to
      /// "ID0".
      /// </summary>
      private Dictionary<SqlInput, Dictionary<string, string>> FExpectedNames;
      /// <summary>
      /// Scratch buffer for the property chain in Visit(DbPropertyExpression). Slot 0 holds the
      /// name nearest the column and the highest used slot holds the root variable; it has ten
      /// slots and is reused by every visit.
      /// </summary>
      private string[] FPath;
      /// <summary>
      /// Parameter name to result type, filled by Visit(DbParameterReferenceExpression); a repeated
      /// name keeps the last type seen.
      /// </summary>
      private Dictionary<string, TypeUsage> FMetadataParams;
      /// <summary>
      /// Created on the first scan that carries a defining query and reused for later ones.
      /// </summary>
      private DefiningQueryParser defParser;

      internal CommandTreeTranslator()
      {
        FNameMapping = new InputScope();
        FScanExpressions = new Dictionary<SqlTable, DbScanExpression>();
        FExpectedNames = new Dictionary<SqlInput, Dictionary<string, string>>();
        FPath = new string[10];
        FMetadataParams = new Dictionary<string, TypeUsage>();
      }

      internal Dictionary<string, TypeUsage> GetParameterTypes()
      {
        return FMetadataParams;
      }

      /// <summary>
      /// Only a projection is accepted at the root; Visit(DbProjectExpression) always returns a
      /// SqlSelect, so the cast holds. Any other root kind throws NotSupportedException.
      /// </summary>
      internal SqlSelect TranslateQuery(DbQueryCommandTree tree)
      {
        if (tree.Query.ExpressionKind != DbExpressionKind.Project)
        {
          throw new NotSupportedException(string.Format("Query type is not supported '{0}'.", tree.Query.ExpressionKind));
        }
        return (SqlSelect)Visit((DbProjectExpression)tree.Query);
      }

      internal SqlInsert TranslateInsert(DbInsertCommandTree tree)
      {
        SqlInsert statement = new SqlInsert();
        using (CommandTreeTranslator visitor = new CommandTreeTranslator())
        {
          // The target table is translated by a separate translator, so its scan is registered
          // there and not in this translator's FScanExpressions. This translator reaches the table
          // only through the "target" binding made next.
          statement.Table = (SqlTable)tree.Target.Expression.Accept(visitor);
          // Set clauses and the returning projection resolve their owner by name through
          // FNameMapping, so the binding must exist before any of them is visited.
          FNameMapping.Bind("target", statement.Table);
          // With the Omit setting, a clause whose value is a literal null is dropped. Column and
          // value are added or skipped together, so the two lists stay aligned by position.
          bool omitNulls = ProviderSettings.GetCurrent().GetInsertNullBehaviour() == InsertNullBehaviour.Omit;
          foreach (DbSetClause clause in tree.SetClauses)
          {
            if (!omitNulls || clause.Value.ExpressionKind != DbExpressionKind.Null)
            {
              statement.AddColumn((SqlColumn)clause.Property.Accept(this));
              statement.AddValue(clause.Value.Accept(this));
            }
          }
          // The returning projection becomes a SELECT over the target. CreateSelect visits the
          // target expression again with this translator, so that scan is registered here.
          if (tree.Returning != null)
            statement.Returning = CreateSelect(tree.Target, tree.Returning);
        }
        return statement;
      }

      internal SqlUpdate TranslateUpdate(DbUpdateCommandTree tree)
      {
        SqlUpdate statement = new SqlUpdate();
        using (CommandTreeTranslator visitor = new CommandTreeTranslator())
        {
          // Like insert, the target is translated by a throwaway translator and reached here only
          // through the "target" binding.
          statement.Table = (SqlTable)tree.Target.Expression.Accept(visitor);
          FNameMapping.Bind("target", statement.Table);
          // Unlike insert, every set clause is kept, including literal nulls. The predicate is
          // visited after the binding and becomes the WHERE clause.
          foreach (DbSetClause clause in tree.SetClauses)
          {
            statement.AddColumn((SqlColumn)clause.Property.Accept(this));
            statement.AddValue(clause.Value.Accept(this));
          }
          statement.Where = tree.Predicate.Accept(this);
          if (tree.Returning != null)
            statement.Returning = CreateSelect(tree.Target, tree.Returning);
        }
        return statement;
      }

      internal SqlDelete TranslateDelete(DbDeleteCommandTree tree)
      {
        SqlDelete statement = new SqlDelete();
        using (CommandTreeTranslator visitor = new CommandTreeTranslator())
        {
          // Only the target and the predicate are translated; the predicate is visited after the
          // "target" binding exists.
          statement.Table = (SqlTable)tree.Target.Expression.Accept(visitor);
          FNameMapping.Bind("target", statement.Table);
          statement.Where = tree.Predicate.Accept(this);
        }
        return statement;
      }

      /// <summary>
      /// Columns are filled before FROM is visited, so column references resolve through bindings
      /// already in FNameMapping. An expression that is not a row constructor fails the cast.
      /// </summary>
      private SqlSelect CreateSelect(DbExpressionBinding binding, DbExpression expression)
      {
        SqlSelect statement = new SqlSelect();
        FillSelectColumns(statement, (DbNewInstanceExpression)expression);
        statement.From = (SqlInput)binding.Expression.Accept(this);
        return statement;
      }

      /// <summary>
      /// Clears and drops the name, scan, expected-name and path state. The parameter map and the
      /// parser are left as they are. Any further visit would reach the nulled fields.
      /// </summary>
      public void Dispose()
      {
        FScanExpressions.Clear();
        FExpectedNames.Clear();
        FNameMapping = null;
        FScanExpressions = null;
        FExpectedNames = null;
        FPath = null;
      }

      /// <summary>
      /// Double dispatch: Accept calls back into the overload that matches the runtime expression
      /// type.
      /// </summary>
      public override SqlNode Visit(DbExpression expression)
      {
        return expression.Accept(this);
      }

      /// <summary>
      /// A bare row constructor becomes a SELECT with output columns and no FROM.
      /// </summary>
      public override SqlNode Visit(DbNewInstanceExpression expression)
      {
        SqlSelect select = new SqlSelect();
        FillSelectColumns(select, expression);
        return select;
      }

      /// <summary>
      /// Only the name goes into the SQL node; the EDM type is recorded separately so the caller
      /// can type the parameter.
      /// </summary>
      public override SqlNode Visit(DbParameterReferenceExpression expression)
      {
        SqlParameter parameter = new SqlParameter();
        parameter.Name = expression.ParameterName;
        FMetadataParams[parameter.Name] = expression.ResultType;
        return parameter;
      }

      public override SqlNode Visit(DbScanExpression expression)
      {
        // Name resolution order: the DefiningQuery metadata wins; otherwise the "Table" metadata
        // property is used, and when that is missing or empty, the entity set's own name.
        MetadataProperty property;
        string tableName = null;

        string definingQuery = null;
        expression.Target.MetadataProperties.TryGetValue("DefiningQuery", false, out property);
        definingQuery = property.Value as string;
        if (string.IsNullOrEmpty(definingQuery))
        {
          if (expression.Target.MetadataProperties.TryGetValue("Table", false, out property))
          {
            tableName = property.Value as string;
          }
          if (string.IsNullOrEmpty(tableName))
          {
            tableName = expression.Target.Name;
          }
          SqlTable table = new SqlTable();
          table.Name = tableName;
          // Registered under this new SqlTable instance so that TryGetOutput can later list the
          // set's members for exactly this node.
          FScanExpressions.Add(table, expression);
          return table;
        }
        else
        {
          // The parsed defining query is returned as is and is not added to FScanExpressions.
          if (defParser == null)
            defParser = new DefiningQueryParser();
          return defParser.Parse(definingQuery);
        }
      }

      public override SqlNode Visit(DbNullExpression expression)
      {
        return new SqlNull();
      }

      public override SqlNode Visit(DbConstantExpression expression)
      {
        // The constant's EDM type must be primitive. Its kind picks the SqlDataType, and an
        // unlisted kind throws from GetDataType.
        PrimitiveTypeKind kind = ((PrimitiveType)expression.ResultType.EdmType).PrimitiveTypeKind;
        return new SqlConstant()
        {
          Value = expression.Value,
          ValueType = GetDataType(kind)
        };
      }

      public override SqlNode Visit(DbPropertyExpression expression)
      {
        SqlColumn column = new SqlColumn();
        column.Name = expression.Property.Name;

        // A property with no instance stays an unqualified column.
        if (expression.Instance == null)
          return column;

        // Walks the instance chain outward, storing each intermediate property name and finally
        // the variable name. For x.b.ID the column is ID, FPath[0] is "b", FPath[1] is "x" and
        // index ends at 1. For x.ID, FPath[0] is "x" and index is 0.
        int index = -1;
        DbExpression instance = expression.Instance;
        while (instance.ExpressionKind == DbExpressionKind.Property)
        {
          DbPropertyExpression property = (DbPropertyExpression)instance;
          FPath[++index] = property.Property.Name;
          instance = property.Instance;
        }
        // A chain must end at a variable reference; anything else throws
        // InvalidOperationException.
        if (instance.ExpressionKind == DbExpressionKind.VariableReference)
          FPath[++index] = ((DbVariableReferenceExpression)instance).VariableName;
        else
          throw new InvalidOperationException();

        // Direct reference to a binding variable. An unscoped select has not become a derived
        // table, so its columns come from its FROM input and the owner moves there. Only a scoped
        // owner contributes an alias, plus the table name when it is a table.
        if (index == 0)
        {
          SqlInput owner = FNameMapping.Resolve(FPath[index]);
          if (owner != null)
          {
            if (!owner.Scoped && owner.Type == SqlNodeType.Select)
              owner = ((SqlSelect)owner).From;
            if (owner.Scoped)
            {
              column.OwnerAlias = owner.Alias;
              if (owner.Type == SqlNodeType.Table)
                column.TableName = ((SqlTable)owner).Name;
            }
          }
        }
        else
        {
          // Longer chains scan from the root variable inward for the first scoped owner.
          // selectTemp remembers the first unscoped select met on the way, for the fallback below
          // when no table is found.
          SqlSelect selectTemp = null;
          int indexTemp = -1;
          while (index >= 0)
          {
            // A name that resolves to nothing, or to an unscoped non-select input, is skipped and
            // the next inner name is tried.
            SqlInput owner = FNameMapping.Resolve(FPath[index]);
            if ((owner != null) && owner.Scoped)
            {
              column.OwnerAlias = owner.Alias;
              if (owner.Type == SqlNodeType.Table)
              {
                // Reaching a table ends the search; the column is now fully qualified.
                column.TableName = ((SqlTable)owner).Name;
                break;
              }
              else
              {
                Dictionary<string, string> dictionary;
                // A scoped select whose output columns were renamed: the remaining inner names are
                // tried as prefixes of the column name. Over a join of a and b that both expose
                // ID, FExpectedNames holds "BID" to "ID0", so x.b.ID becomes column ID0 owned by
                // x. If no key matches, the original name stays.
                if ((owner.Type == SqlNodeType.Select) && (index > 0) && FExpectedNames.TryGetValue(owner, out dictionary))
                {
                  index--;
                  while (index >= 0)
                  {
                    string name = (FPath[index] + column.Name).ToUpper();
                    string expectedName;
                    if (dictionary.TryGetValue(name, out expectedName))
                    {
                      column.Name = expectedName;
                      break;
                    }
                    index--;
                  }
                  break;
                }
                else
                  break;
              }
            }
            else if (selectTemp == null && owner != null && owner.Type == SqlNodeType.Select)
            {
              selectTemp = (SqlSelect)owner;
              indexTemp = index;
            }

            index--;
          }

          // When no table was found and no alias was set, a remembered unscoped select that reads
          // from a scoped select lends that inner select's alias. That inner select's renames are
          // then applied the same way, starting from the name just below the remembered slot.
          if (string.IsNullOrEmpty(column.TableName))
          {
            if (string.IsNullOrEmpty(column.OwnerAlias) && (selectTemp != null) && selectTemp.From.Scoped
              && selectTemp.From.Type == SqlNodeType.Select)
            {
              column.OwnerAlias = selectTemp.From.Alias;
              Dictionary<string, string> dictionary;
              if (FExpectedNames.TryGetValue(selectTemp.From, out dictionary))
              {
                indexTemp--;
                while (indexTemp >= 0)
                {
                  string name = (FPath[indexTemp] + column.Name).ToUpper();
                  string expectedName;
                  if (dictionary.TryGetValue(name, out expectedName))
                  {
                    column.Name = expectedName;
                    break;
                  }
                  indexTemp--;
                }
              }
            }
          }
        }

        return column;
      }

      public override SqlNode Visit(DbComparisonExpression expression)
      {
        return CreateBinary(expression.Left, expression.Right, expression.ExpressionKind);
      }

      public override SqlNode Visit(DbAndExpression expression)
      {
        return CreateBinary(expression.Left, expression.Right, expression.ExpressionKind);
      }

      public override SqlNode Visit(DbOrExpression expression)
      {
        return CreateBinary(expression.Left, expression.Right, expression.ExpressionKind);
      }

      public override SqlNode Visit(DbNotExpression expression)
      {
        return CreateUnary(expression.Argument, expression.ExpressionKind);
      }

      public override SqlNode Visit(DbCaseExpression expression)
      {
        SqlCase @case = new SqlCase();

        // When and Then are parallel lists translated pair by pair in order; Else stays unset when
        // the tree has none.
        for (int i = 0; i < expression.When.Count; i++)
        {
          @case.When.Add(expression.When[i].Accept(this));
          @case.Then.Add(expression.Then[i].Accept(this));
        }

        if (expression.Else != null)
          @case.Else = expression.Else.Accept(this);

        return @case;
      }

      public override SqlNode Visit(DbIsNullExpression expression)
      {
        return new SqlUnary()
        {
          Operation = UnaryOperation.IsNull,
          Argument = expression.Argument.Accept(this),
        };
      }

      public override SqlNode Visit(DbIsEmptyExpression expression)
      {
        // IsEmpty(x) becomes NOT EXISTS over a select built from x.
        SqlExists exists = new SqlExists();
        exists.Argument = CreateSelect(expression.Argument, null);
        return new SqlUnary()
        {
          Argument = exists,
          Operation = UnaryOperation.Not
        };
      }

      public override SqlNode Visit(DbCastExpression expression)
      {
        // Casts are dropped: the argument's translation is returned with no conversion node.
        return expression.Argument.Accept(this);
      }

      private SqlNode CreateUnary(DbExpression argument, DbExpressionKind kind)
      {
        return new SqlUnary()
        {
          Operation = CreateUnaryOperation(kind),
          Argument = argument.Accept(this),
        };
      }

      /// <summary>
      /// Looks through any number of casts to a parameter reference; returns null when the
      /// innermost expression is something else.
      /// </summary>
      private static DbParameterReferenceExpression CreateParameterReferenceExpression(DbExpression argument)
      {
        if (argument.ExpressionKind == DbExpressionKind.ParameterReference)
          return (DbParameterReferenceExpression)argument;
        if (argument.ExpressionKind == DbExpressionKind.Cast)
          return CreateParameterReferenceExpression(((DbCastExpression)argument).Argument);
        return null;
      }

      /// <summary>
      /// Only IsNull and Not have unary forms; other kinds throw NotSupportedException.
      /// </summary>
      private static UnaryOperation CreateUnaryOperation(DbExpressionKind kind)
      {
        switch (kind)
        {
          case DbExpressionKind.IsNull:
            return UnaryOperation.IsNull;
          case DbExpressionKind.Not:
            return UnaryOperation.Not;
          default:
            throw new NotSupportedException(string.Format("Unsupported unary expression '{0}'.", kind));
        }
      }

      /// <summary>
      /// Maps comparison, logical and arithmetic kinds to BinaryOperation; any other kind throws
      /// NotSupportedException.
      /// </summary>
      private static BinaryOperation CreateBinaryOperation(DbExpressionKind kind)
      {
        switch (kind)
        {
          case DbExpressionKind.LessThan:
            return BinaryOperation.Less;
          case DbExpressionKind.LessThanOrEquals:
            return BinaryOperation.LessEqual;
          case DbExpressionKind.NotEquals:
            return BinaryOperation.NotEqual;
          case DbExpressionKind.GreaterThan:
            return BinaryOperation.Greater;
          case DbExpressionKind.GreaterThanOrEquals:
            return BinaryOperation.GreaterEqual;
          case DbExpressionKind.Equals:
            return BinaryOperation.Equal;
          case DbExpressionKind.And:
            return BinaryOperation.And;
          case DbExpressionKind.Or:
            return BinaryOperation.Or;
          case DbExpressionKind.Plus:
            return BinaryOperation.Add;
          case DbExpressionKind.Minus:
            return BinaryOperation.Substract;
          case DbExpressionKind.Multiply:
            return BinaryOperation.Multiply;
          case DbExpressionKind.Divide:
            return BinaryOperation.Devide;
          default:
            throw new NotSupportedException(string.Format("Unsupported binary expression '{0}'.", kind));
        }
      }

      /// <summary>
      /// Unlisted primitive kinds throw NotSupportedException.
      /// </summary>
      private static SqlDataType GetDataType(PrimitiveTypeKind kind)
      {
        switch (kind)
        {
          case PrimitiveTypeKind.Binary:
            return SqlDataType.Binary;
          case PrimitiveTypeKind.Boolean:
            return SqlDataType.Boolean;
          case PrimitiveTypeKind.Byte:
            return SqlDataType.Byte;
          case PrimitiveTypeKind.DateTime:
          case PrimitiveTypeKind.SByte:
          case PrimitiveTypeKind.DateTimeOffset:
            return SqlDataType.DateTime;
          case PrimitiveTypeKind.Decimal:
            return SqlDataType.Decimal;
          case PrimitiveTypeKind.Double:
            return SqlDataType.Double;
          case PrimitiveTypeKind.Guid:
            return SqlDataType.Guid;
          case PrimitiveTypeKind.Int16:
            return SqlDataType.Int16;
          case PrimitiveTypeKind.Int32:
            return SqlDataType.Int32;
          case PrimitiveTypeKind.Int64:
            return SqlDataType.Int64;
          case PrimitiveTypeKind.Single:
            return SqlDataType.Single;
          case PrimitiveTypeKind.String:
            return SqlDataType.String;
          case PrimitiveTypeKind.Time:
            return SqlDataType.Time;
          default:
            throw new NotSupportedException(string.Format("Type '{0}' is not supported.", kind));
        }
      }

      public override SqlNode Visit(DbProjectExpression expression)
      {
        // The input becomes a select aliased with the binding variable. If it already has columns
        // or is distinct, LazySelect first moves it into a subquery, so the projection is never
        // merged over an earlier one.
        SqlSelect select = CreateSelect(expression.Input.Expression, expression.Input.VariableName);
        select = LazySelect(select, expression.ExpressionKind);
        FillSelectColumns(select, (DbNewInstanceExpression)expression.Projection);
        return select;
      }

      public override SqlNode Visit(DbSortExpression expression)
      {
        SqlSelect select = CreateSelect(expression.Input.Expression, expression.Input.VariableName);
        select = LazySelect(select, expression.ExpressionKind);
        // The ORDER BY list is replaced, not appended to; HaveSpace lets a select through only if
        // it has no ordering yet.
        select.OrderBy = new List<OrderItem>(expression.SortOrder.Count);
        foreach (DbSortClause clause in expression.SortOrder)
          select.AddOrderBy(clause.Expression.Accept(this), clause.Ascending);
        return select;
      }

      public override SqlNode Visit(DbFilterExpression expression)
      {
        // A filter over a select that already has a WHERE or output columns goes into a new outer
        // select. Filter(Project(...)) therefore yields an outer WHERE over the projected select.
        SqlSelect select = CreateSelect(expression.Input.Expression, expression.Input.VariableName);
        select = LazySelect(select, expression.ExpressionKind);
        select.Where = expression.Predicate.Accept(this);
        return select;
      }

      public override SqlNode Visit(DbCrossJoinExpression expression)
      {
        // Only the first two inputs are read, and no join condition is passed.
        return CreateJoin(expression.Inputs[0], expression.Inputs[1], expression.ExpressionKind, null);
      }

      public override SqlNode Visit(DbJoinExpression expression)
      {
        return CreateJoin(expression.Left, expression.Right, expression.ExpressionKind, expression.JoinCondition);
      }

      public override SqlNode Visit(DbDistinctExpression expression)
      {
        // Distinct is set in place unless the select is already ordered. The argument has no
        // binding, so the input gets a null alias.
        SqlSelect select = CreateSelect(expression.Argument, null);
        select = LazySelect(select, expression.ExpressionKind);
        select.IsDistinct = true;
        return select;
      }

      public override SqlNode Visit(DbUnionAllExpression expression)
      {
        return CreateUnion(expression, SqlUnionType.UnionAll);
      }

      public override SqlNode Visit(DbExceptExpression expression)
      {
        return CreateUnion(expression, SqlUnionType.Except);
      }

      public override SqlNode Visit(DbIntersectExpression expression)
      {
        return CreateUnion(expression, SqlUnionType.Intersect);
      }

      public override SqlNode Visit(DbGroupByExpression expression)
      {
        // The result row type is required: its properties give the output aliases, keys first and
        // aggregates after them.
        RowType rowType = GetRowType(expression.ResultType, true);
        DbGroupExpressionBinding input = expression.Input;
        SqlSelect select = CreateSelect(input.Expression, input.VariableName);
        // The group variable is bound to the same select, so key and aggregate expressions that
        // use it resolve to this input.
        FNameMapping.Bind(input.GroupVariableName, select);
        select = LazySelect(select, expression.ExpressionKind);

        int index;
        SqlNode node;
        // Each key is both a GROUP BY item and an output column. A plain column key is copied into
        // a new column, so the GROUP BY node and the aliased output column are separate objects.
        for (index = 0; index < expression.Keys.Count; ++index)
        {
          node = expression.Keys[index].Accept(this);
          select.AddGroupBy(node);
          SqlColumn column = new SqlColumn();
          column.Alias = rowType.Properties[index].Name;
          if (node.Type == SqlNodeType.Column)
          {
            SqlColumn keyColumn = (SqlColumn)node;
            column.Name = keyColumn.Name;
            column.TableName = keyColumn.TableName;
            column.OwnerAlias = keyColumn.OwnerAlias;
          }
          else
            column.Expression = node;
          select.AddColumn(column);
        }

        // Aggregate aliases continue after the keys: with two keys and one aggregate, the keys
        // take properties 0 and 1 and the aggregate takes property 2. Only function aggregates are
        // accepted.
        int aggregateIndex = 0;
        int propertyIndex = expression.Keys.Count;
        for (; aggregateIndex < expression.Aggregates.Count; ++aggregateIndex)
        {
          DbFunctionAggregate aggregate = expression.Aggregates[aggregateIndex] as DbFunctionAggregate;
          if (aggregate == null)
            throw new NotSupportedException(string.Format("Unsupported aggregate type '{0}'", expression.Aggregates[aggregateIndex].GetType()));
          SqlColumn column = new SqlColumn();
          column.Expression = CreateAggregate(aggregate);
          column.Alias = rowType.Properties[propertyIndex].Name;
          select.AddColumn(column);
          ++propertyIndex;
        }
        return select;
      }

      public override SqlNode Visit(DbElementExpression expression)
      {
        // The select is scoped as a derived table and given explicit columns by
        // EnsureSingleSelect.
        SqlSelect select = CreateSelect(expression.Argument, null);
        EnsureSingleSelect(select);
        return select;
      }

      public override SqlNode Visit(DbLimitExpression expression)
      {
        SqlSelect select = CreateSelect(expression.Argument, null);
        select = LazySelect(select, expression.ExpressionKind);
        // Limit and Skip share one SqlLimit. After a Skip has set Offset with no Count, HaveSpace
        // keeps the select and this call fills Count on the same object.
        SqlLimit limit = select.Limit ?? new SqlLimit();
        limit.Count = expression.Limit.Accept(this);
        select.Limit = limit;
        return select;
      }

      public override SqlNode Visit(DbSkipExpression expression)
      {
        SqlSelect select = CreateSelect(expression.Input.Expression, expression.Input.VariableName);
        select = LazySelect(select, expression.ExpressionKind);
        // Offset is set on the existing SqlLimit when it has none yet; otherwise LazySelect has
        // already moved the select into a subquery.
        SqlLimit limit = select.Limit ?? new SqlLimit();
        limit.Offset = expression.Count.Accept(this);
        select.Limit = limit;
        return select;
      }

      public override SqlNode Visit(DbLikeExpression expression)
      {
        SqlLike like = new SqlLike();
        like.Argument = Visit(expression.Argument);
        like.Pattern = Visit(expression.Pattern);
        // An escape given as a literal null is treated as absent.
        if (expression.Escape != null && expression.Escape.ExpressionKind != DbExpressionKind.Null)
          like.Escape = Visit(expression.Escape);
        return like;
      }

      /// <summary>
      /// Accepts a row type or a collection of rows. With ensure false, any other type yields null
      /// instead of an exception.
      /// </summary>
      private static RowType GetRowType(TypeUsage type, bool ensure)
      {
        RowType rowType = type.EdmType as RowType;
        if (rowType == null)
        {
          CollectionType collectionType = type.EdmType as CollectionType;
          if (collectionType != null)
            rowType = collectionType.TypeUsage.EdmType as RowType;
          if (rowType == null && ensure)
            throw new NotSupportedException(string.Format("Unexpected MetadataType '{0}'.", type));
        }
        return rowType;
      }

      private SqlNode CreateAggregate(DbFunctionAggregate aggregate)
      {
        // Only single-argument aggregates are supported. The function name picks the aggregation
        // type, and Distinct carries over.
        if (aggregate.Arguments.Count != 1)
          throw new InvalidOperationException("Unsupported number of arguments.");

        return new SqlAggregateFunction()
        {
          AggregationType = CreateAggregationType(aggregate.Function.Name),
          Argument = aggregate.Arguments[0].Accept(this),
          IsDistinct = aggregate.Distinct,
        };
      }

      /// <summary>
      /// Reuses a select produced by the input, so consecutive operators can share one SELECT. A
      /// table or join becomes the FROM of a new select. A union is first scoped, so it gets its
      /// own alias and column list.
      /// </summary>
      private SqlSelect CreateSelect(DbExpression expression, string alias)
      {
        SqlInput input = CreateInput(expression, alias);
        if (input.Type == SqlNodeType.Select)
          return (SqlSelect)input;
        SqlSelect result = new SqlSelect();
        if (input.Type == SqlNodeType.Union)
          EnsureSingleSelect(input);
        result.From = input;
        return result;
      }

      private SqlInput CreateInput(DbExpression expression, string alias)
      {
        // The alias overwrites any earlier alias of a reused select, and the input is bound so
        // later property references can resolve it.
        SqlInput input = (SqlInput)expression.Accept(this);
        input.Alias = alias;
        FNameMapping.Bind(input);
        return input;
      }

      /// <summary>
      /// A column node is used directly as the output column; any other node is wrapped in a new
      /// column as its Expression. The alias comes from the row type property at the same index and
      /// stays unset when the result type is not a row.
      /// </summary>
      private void FillSelectColumns(SqlSelect select, DbNewInstanceExpression expression)
      {
        RowType rowType = GetRowType(expression.ResultType, false);
        for (int index = 0; index < expression.Arguments.Count; ++index)
        {
          DbExpression argument = expression.Arguments[index];
          SqlColumn column = null;
          SqlNode node = argument.Accept(this);
          if (node.Type == SqlNodeType.Column)
            column = (SqlColumn)node;
          else
          {
            column = new SqlColumn();
            column.Expression = node;
          }
          if (rowType != null)
            column.Alias = rowType.Properties[index].Name;
          select.AddColumn(column);
        }
      }

      private SqlNode CreateJoin(DbExpressionBinding left, DbExpressionBinding right, DbExpressionKind joinKind, DbExpression condition)
      {
        // Left select or union inputs are scoped as derived tables. A join on the left stays as
        // is, so left-deep chains stay flat. A join on the right is wrapped in a scoped select
        // carrying the join's alias. The condition is visited after both sides are bound, so its
        // column references resolve.
        SqlJoin join = new SqlJoin();
        join.JoinType = CreateJoinType(joinKind);

        join.Left = CreateInput(left.Expression, left.VariableName);
        if ((join.Left.Type == SqlNodeType.Select) || (join.Left.Type == SqlNodeType.Union))
          EnsureSingleSelect(join.Left);

        join.Right = CreateInput(right.Expression, right.VariableName);
        if (join.Right.Type == SqlNodeType.Join)
        {
          SqlSelect select = new SqlSelect();
          select.From = join.Right;
          select.Alias = join.Right.Alias;
          join.Right = select;
          EnsureSingleSelect(select);
        }
        else if ((join.Right.Type == SqlNodeType.Select) || (join.Right.Type == SqlNodeType.Union))
          EnsureSingleSelect(join.Right);

        if (condition != null)
          join.Condition = condition.Accept(this);

        return join;
      }

      private SqlNode CreateUnion(DbBinaryExpression expression, SqlUnionType unionType)
      {
        // The union node is left unscoped; CreateSelect or CreateJoin scopes it when it is used as
        // an input.
        return new SqlUnion()
        {
          UnionType = unionType,
          Left = CreateSelect(expression.Left, null),
          Right = CreateSelect(expression.Right, null)
        };
      }

      private void EnsureSingleSelect(SqlInput source)
      {
        // Turns an input into a derived table: marks it scoped, then removes and re-adds its
        // binding so name resolution sees the scoped node.
        source.Scoped = true;
        FNameMapping.RemoveBinding(source);
        FNameMapping.Bind(source);

        if (source.Type == SqlNodeType.Select)
        {
          SqlSelect select = (SqlSelect)source;
          // A select that already lists columns keeps them. Otherwise its output is built from its
          // FROM input, and the original-to-new name map is stored only when some name needed a
          // suffix.
          if (select.HasColumns)
            return;

          Dictionary<string, SqlColumn> columnNames = new Dictionary<string, SqlColumn>();
          if (TryGetOutput(columnNames, select.From))
          {
            Dictionary<string, string> expected = new Dictionary<string, string>();
            foreach (SqlColumn column in columnNames.Values)
            {
              // Only renamed columns are recorded. The key is the owner alias plus the original
              // name, uppercased, which matches the lookups built from FPath in
              // Visit(DbPropertyExpression).
              if (column.Name != column.Alias)
              {
                expected.Add((column.OwnerAlias + column.Name).ToUpper(), column.Alias);
              }
            }
            FExpectedNames.Add(select, expected);
          }
          select.AddRangeOfColumns(columnNames.Values);
        }
      }

      /// <summary>
      /// Appends the output columns of an input and returns true if any name needed a numeric
      /// suffix. A join feeds both sides into the same dictionary, so a right-side name equal to a
      /// left-side one is renamed.
      /// </summary>
      private bool TryGetOutput(Dictionary<string, SqlColumn> output, SqlInput input)
      {
        bool result = false;
        SqlNodeType type = input.Type;
        switch (type)
        {
          case SqlNodeType.Table:
            {
              result = TryGetOutput(output, (SqlTable)input);
              break;
            }
          case SqlNodeType.Select:
            {
              result = TryGetOutput(output, (SqlSelect)input);
              break;
            }
          case SqlNodeType.Join:
            {
              SqlJoin join = (SqlJoin)input;
              result |= TryGetOutput(output, join.Left);
              result |= TryGetOutput(output, join.Right);
              break;
            }
          case SqlNodeType.Union:
            {
              SqlUnion union = (SqlUnion)input;
              result |= TryGetOutput(output, union);
              break;
            }
          default:
            throw new NotSupportedException(string.Format("Unsupported input expression '{0}'.", input.Type));
        }
        return result;
      }

      /// <summary>
      /// Lists every member of the scanned entity type, so the table must have come from this
      /// translator's Visit(DbScanExpression). Keys are uppercased, so collisions ignore case.
      /// Suffixes accumulate: a clash on ID gives ID0, and if ID0 is also taken, ID01.
      /// </summary>
      private bool TryGetOutput(Dictionary<string, SqlColumn> output, SqlTable table)
      {
        bool result = false;
        foreach (EdmMember property in FScanExpressions[table].Target.ElementType.Members)
        {
          SqlColumn column = new SqlColumn();
          column.Name = property.Name;
          column.OwnerAlias = table.Alias;
          column.TableName = table.Name;
          int index = 0;
          string alias = column.Name;
          while (output.ContainsKey(alias.ToUpper()))
          {
            alias = alias + (index++);
            result = true;
          }
          column.Alias = alias;
          output.Add(alias.ToUpper(), column);
        }
        return result;
      }

      /// <summary>
      /// A union's output names come from its left select's columns, preferring alias over name. A
      /// left side that is not a select, or has no columns, adds nothing. The union must already be
      /// scoped.
      /// </summary>
      private bool TryGetOutput(Dictionary<string, SqlColumn> output, SqlUnion union)
      {
        bool result = false;
        if (!union.Scoped)
          throw new InvalidOperationException("UNION conversion failed.");

        if (union.Left.Type == SqlNodeType.Select)
        {
          SqlSelect select = (SqlSelect)union.Left;
          if (select.HasColumns)
          {
            foreach (SqlColumn column in select.Columns)
            {
              SqlColumn c = new SqlColumn();
              c.Name = column.Alias ?? column.Name;
              c.OwnerAlias = union.Alias;
              int index = 0;
              string alias = c.Name;
              while (output.ContainsKey(alias.ToUpper()))
              {
                alias = alias + (index++);
                result = true;
              }
              c.Alias = alias;
              output.Add(alias.ToUpper(), c);
            }
          }
        }
        return result;
      }

      /// <summary>
      /// A select contributes its output names qualified by its own alias, so it must be scoped. A
      /// select with no columns adds nothing.
      /// </summary>
      private bool TryGetOutput(Dictionary<string, SqlColumn> output, SqlSelect select)
      {
        if (!select.Scoped)
          throw new InvalidOperationException("SELECT conversion failed.");

        bool result = false;
        if (select.HasColumns)
        {
          foreach (SqlColumn column in select.Columns)
          {
            SqlColumn c = new SqlColumn();
            c.Name = column.Alias ?? column.Name;
            c.OwnerAlias = select.Alias;
            int index = 0;
            string alias = c.Name;
            while (output.ContainsKey(alias.ToUpper()))
            {
              alias = alias + (index++);
              result = true;
            }
            c.Alias = alias;
            output.Add(alias.ToUpper(), c);
          }
        }
        return result;
      }

      /// <summary>
      /// Returns the same select when the operation still fits in it. Otherwise the select becomes
      /// a scoped derived table, and a fresh select reading from it is returned.
      /// </summary>
      private SqlSelect LazySelect(SqlSelect select, DbExpressionKind operationKind)
      {
        if (HaveSpace(select, operationKind))
          return select;
        EnsureSingleSelect(select);
        return new SqlSelect()
        {
          From = select,
        };
      }

      /// <summary>
      /// Decides whether the select can take a clause of this kind: a filter needs no WHERE and no
      /// columns yet, a sort needs no columns, grouping or ordering, and limit and skip each need
      /// their own slot of the SqlLimit free. Unlisted kinds throw NotSupportedException.
      /// </summary>
      private static bool HaveSpace(SqlSelect select, DbExpressionKind operationKind)
      {
        switch (operationKind)
        {
          case DbExpressionKind.Filter:
            return select.Where == null && !select.HasColumns;
          case DbExpressionKind.Project:
            return !select.HasColumns && !select.IsDistinct;
          case DbExpressionKind.Limit:
            return select.Limit == null || select.Limit.Count == null;
          case DbExpressionKind.Skip:
            return select.Limit == null || select.Limit.Offset == null;
          case DbExpressionKind.Sort:
            return !select.HasColumns && !select.HasGroupBy && !select.HasOrderBy;
          case DbExpressionKind.Distinct:
            return !select.HasOrderBy;
          case DbExpressionKind.GroupBy:
            return !select.HasColumns && !select.HasGroupBy && !select.HasOrderBy && select.Limit == null;
          default:
            throw new NotSupportedException(string.Format("Expression '{0}' is not supported on this stage.", operationKind));
        }
      }

      /// <summary>
      /// Only the four listed join kinds are supported; others throw NotSupportedException.
      /// </summary>
      private static SqlJoinType CreateJoinType(DbExpressionKind joinKind)
      {
        switch (joinKind)
        {
          case DbExpressionKind.LeftOuterJoin:
            return SqlJoinType.LeftOuter;
          case DbExpressionKind.InnerJoin:
            return SqlJoinType.Join;
          case DbExpressionKind.CrossJoin:
            return SqlJoinType.Cross;
          case DbExpressionKind.FullOuterJoin:
            return SqlJoinType.FullOuter;
          default:
            throw new NotSupportedException(string.Format("Unsupported join expression '{0}'.", joinKind));
        }
      }


      /// <summary>
      /// Matched case-insensitively; BIGCOUNT and COUNT both map to Count, and unknown names throw.
      /// </summary>
      private static SqlAggregationType CreateAggregationType(string name)
      {
        switch (name.ToUpper())
        {
          case "AVG":
            return SqlAggregationType.Average;
          case "BIGCOUNT":
          case "COUNT":
            return SqlAggregationType.Count;
          case "MIN":
            return SqlAggregationType.Min;
          case "MAX":
            return SqlAggregationType.Max;
          case "SUM":
            return SqlAggregationType.Sum;
          default:
            throw new NotSupportedException(string.Format("Unsupported aggregate function '{0}'.", name));
        }
      }

      public override SqlNode Visit(DbFunctionExpression expression)
      {
        // Translates to a core function by name, with its arguments in order. The argument list is
        // created only when there is at least one argument.
        SqlCoreFunction function = new SqlCoreFunction(expression.Function.Name);
        if ((expression.Arguments != null) && (expression.Arguments.Count > 0))
        {
          function.Arguments = new List<SqlNode>(expression.Arguments.Count);
          foreach (DbExpression argument in expression.Arguments)
            function.Arguments.Add(argument.Accept(this));
        }
        return function;
      }

      /// <summary>
      /// Variable references are read only by Visit(DbPropertyExpression), which walks the chain
      /// itself, so a bare one reaching the visitor throws.
      /// </summary>
      public override SqlNode Visit(DbVariableReferenceExpression expression)
      {
        throw new NotSupportedException();
      }

      /// <summary>
      /// This and the remaining expression kinds have no translation and throw
      /// NotSupportedException.
      /// </summary>
      public override SqlNode Visit(DbTreatExpression expression)
      {
        throw new NotSupportedException();
      }

      public override SqlNode Visit(DbRelationshipNavigationExpression expression)
      {
        throw new NotSupportedException();
      }

      public override SqlNode Visit(DbRefExpression expression)
      {
        throw new NotSupportedException();
      }

      public override SqlNode Visit(DbQuantifierExpression expression)
      {
        throw new NotSupportedException();
      }

      public override SqlNode Visit(DbOfTypeExpression expression)
      {
        throw new NotSupportedException();
      }

      public override SqlNode Visit(DbIsOfExpression expression)
      {
        throw new NotSupportedException();
      }

      public override SqlNode Visit(DbRefKeyExpression expression)
      {
        throw new NotSupportedException();
      }

      public override SqlNode Visit(DbEntityRefExpression expression)
      {
        throw new NotSupportedException();
      }

      public override SqlNode Visit(DbDerefExpression expression)
      {
        throw new NotSupportedException();
      }

      public override SqlNode Visit(DbArithmeticExpression expression)
      {
        throw new NotSupportedException();
      }

      public override SqlNode Visit(DbApplyExpression expression)
      {
        throw new NotSupportedException();
      }
    }
  }
}
