/*
 * Translates Entity Framework command trees (query, insert, update and delete) into this library's
 * SQL node model, and collects the type of every parameter the tree references. Each public entry
 * point creates one SqlTranslationVisitor, runs the matching Visit method, then reads the
 * parameter types before the visitor is disposed. The visitor walks the tree recursively and
 * registers each input (table, subselect, join, union) in an alias map. Property references are
 * then resolved against that map. When a new clause cannot be merged into the current SELECT, the
 * SELECT is wrapped as a scoped, aliased derived table. Where that wrapping makes column names
 * collide, suffixed aliases are generated and recorded so that later references can be renamed.
 */
namespace Devart.Data.Expressions
{
  using System;
  using System.Collections.Generic;
  using Common.Entity;
  using Connectivity.Sql.Expressions;
  using System.Data.Entity.Core.Common.CommandTrees;
  using System.Data.Entity.Core.Metadata.Edm;
  using Connectivity.Sql.Internal.Parser;

  internal static class CommandTreeTranslator
  {
    /// <summary>
    /// Uses one visitor per translation, so alias and rename state never leaks between trees. The
    /// parameter types are taken inside the using block; Dispose leaves that dictionary in place,
    /// so the returned map stays usable.
    /// </summary>
    internal static SqlSelect TranslateQuery(DbQueryCommandTree tree, out Dictionary<string, TypeUsage> paramTypes)
    {
      using (var visitor = new SqlTranslationVisitor())
      {
        SqlSelect result = visitor.VisitQuery(tree);
        paramTypes = visitor.GetParameterTypes();
        return result;
      }
    }

    internal static SqlInsert TranslateInsert(DbInsertCommandTree tree, out Dictionary<string, TypeUsage> paramTypes)
    {
      using (var visitor = new SqlTranslationVisitor())
      {
        SqlInsert result = visitor.VisitInsert(tree);
        paramTypes = visitor.GetParameterTypes();
        return result;
      }
    }

    internal static SqlUpdate TranslateUpdate(DbUpdateCommandTree tree, out Dictionary<string, TypeUsage> paramTypes)
    {
      using (var visitor = new SqlTranslationVisitor())
      {
        SqlUpdate result = visitor.VisitUpdate(tree);
        paramTypes = visitor.GetParameterTypes();
        return result;
      }
    }

    internal static SqlDelete TranslateDelete(DbDeleteCommandTree tree, out Dictionary<string, TypeUsage> paramTypes)
    {
      using (var visitor = new SqlTranslationVisitor())
      {
        SqlDelete result = visitor.VisitDelete(tree);
        paramTypes = visitor.GetParameterTypes();
        return result;
      }
    }

    /// <summary>
    /// Holds all state for one translation. Instances are built by the static entry points, and
    /// briefly inside the DML visits for the target table, and are never shared between trees.
    /// </summary>
    private sealed class SqlTranslationVisitor : DbExpressionVisitor<SqlNode>, IDisposable
    {
      /// <summary>
      /// Maps variable names (binding aliases) to the SQL inputs they denote; property resolution
      /// looks names up here.
      /// </summary>
      private SqlInputAliasMap aliases;
      /// <summary>
      /// Remembers the scan that produced each table, so the entity members can later be listed as
      /// columns when the table becomes part of a wrapped subselect.
      /// </summary>
      private Dictionary<SqlTable, DbScanExpression> tableAlias;
      /// <summary>
      /// For each scoped select whose column extraction produced collisions, maps the upper-cased
      /// inner owner alias plus the original column name to the suffixed alias, for example "T2ID"
      /// to "Id0".
      /// </summary>
      private Dictionary<SqlInput, Dictionary<string, string>> renameMap;
      /// <summary>
      /// Scratch buffer reused by every property visit; it holds one property chain with the
      /// innermost member name at index 0 and the variable name last. Ten slots bound the chain
      /// depth.
      /// </summary>
      private string[] path;
      /// <summary>
      /// Parameter name to its type; later writes for the same name replace earlier ones.
      /// </summary>
      private Dictionary<string, TypeUsage> paramtypes;
      /// <summary>
      /// Created only when a scan carries a defining query, on the first such scan.
      /// </summary>
      private DefiningQueryParser parser;

      internal SqlTranslationVisitor()
      {
        aliases = new SqlInputAliasMap();
        tableAlias = new Dictionary<SqlTable, DbScanExpression>();
        renameMap = new Dictionary<SqlInput, Dictionary<string, string>>();
        path = new string[10];
        this.paramtypes = new Dictionary<string, TypeUsage>();
      }

      internal Dictionary<string, TypeUsage> GetParameterTypes()
      {
        return paramtypes;
      }

      internal SqlSelect VisitQuery(DbQueryCommandTree tree)
      {
        // Only a projection at the root is accepted. Sort, filter and the other clauses must sit
        // beneath that projection, and any other root kind throws NotSupportedException.
        if (tree.Query.ExpressionKind != DbExpressionKind.Project)
          throw new NotSupportedException(string.Format("Query type is not supported '{0}'.", tree.Query.ExpressionKind));

        return (SqlSelect)Visit((DbProjectExpression)tree.Query);
      }

      internal SqlInsert VisitInsert(DbInsertCommandTree tree)
      {
        SqlInsert insert = new SqlInsert();
        // The target table is translated by a separate visitor, so its scan entry goes into that
        // visitor's tableAlias rather than this one's. Only the resulting SqlTable is registered
        // here.
        using (SqlTranslationVisitor other = new SqlTranslationVisitor())
        {
          insert.Table = (SqlTable)tree.Target.Expression.Accept(other);
          // Registered before the set clauses are visited, so property references whose variable
          // is named "target" resolve to this table and get its name and alias.
          aliases.RegisterAlias("target", insert.Table);
          
          // With the Omit setting, a set clause whose value is a literal null expression is
          // dropped entirely, column and value alike, so that column does not appear in the INSERT
          // list.
          bool omit = ProviderConfigRegistry.GetDmlConfig().GetInsertNullBehaviour() == InsertNullBehaviour.Omit;
          foreach (DbSetClause item in tree.SetClauses)
          {
            if (omit && item.Value.ExpressionKind == DbExpressionKind.Null)
              continue;
            // Column and value are added in matching order, keeping the two lists aligned position
            // by position.
            insert.AddColumn((SqlColumn)item.Property.Accept(this));
            insert.AddValue(item.Value.Accept(this));
          }

          if (tree.Returning != null)
            insert.Returning = Visit(tree.Target, tree.Returning);
        }
        return insert;
      }

      internal SqlUpdate VisitUpdate(DbUpdateCommandTree tree)
      {
        SqlUpdate update = new SqlUpdate();
        using (SqlTranslationVisitor other = new SqlTranslationVisitor())
        {
          update.Table = (SqlTable)tree.Target.Expression.Accept(other);
          aliases.RegisterAlias("target", update.Table);
          foreach (DbSetClause item in tree.SetClauses)
          {
            update.AddColumn((SqlColumn)item.Property.Accept(this));
            update.AddValue(item.Value.Accept(this));
          }
            
          // The predicate is visited after the alias is registered, so its column references get
          // the target table's name.
          update.Where = tree.Predicate.Accept(this);
          if (tree.Returning != null)
            update.Returning = Visit(tree.Target, tree.Returning);
        }
        return update;
      }

      internal SqlDelete VisitDelete(DbDeleteCommandTree tree)
      {
        SqlDelete delete = new SqlDelete();
        using (SqlTranslationVisitor other = new SqlTranslationVisitor())
        {
          delete.Table = (SqlTable)tree.Target.Expression.Accept(other);
          aliases.RegisterAlias("target", delete.Table);
          delete.Where = tree.Predicate.Accept(this);
        }
        return delete;
      }

      /// <summary>
      /// Builds a SELECT whose columns come from the projection and whose FROM is the binding's
      /// input. It is used only for the RETURNING part of inserts and updates. The projection must
      /// be a new-instance expression, or the cast fails.
      /// </summary>
      private SqlSelect Visit(DbExpressionBinding input, DbExpression projection)
      {
        SqlSelect select = new SqlSelect();
        AppendProjection(select, (DbNewInstanceExpression)projection);
        select.From = (SqlInput)input.Expression.Accept(this);
        return select;
      }

      /// <summary>
      /// Does not touch paramtypes, so a dictionary already handed out by GetParameterTypes keeps
      /// its contents. Only the alias, rename and path state is released.
      /// </summary>
      public void Dispose()
      {
          tableAlias.Clear();
          renameMap.Clear();
          aliases = null;
          tableAlias = null;
          renameMap = null;
          path = null;
      }

      public override SqlNode Visit(DbExpression expression)
      {
        return expression.Accept(this);
      }

      /// <summary>
      /// A bare new-instance expression becomes a SELECT that has columns but no FROM.
      /// </summary>
      public override SqlNode Visit(DbNewInstanceExpression expression)
      {
        SqlSelect sqlSelect = new SqlSelect();
        AppendProjection(sqlSelect, expression);
        return sqlSelect;
      }

      public override SqlNode Visit(DbParameterReferenceExpression expression)
      {
          SqlParameter parameter = new SqlParameter();
          parameter.Name = expression.ParameterName;
          // Records the parameter's own result type. VisitBinaryExpression may later overwrite
          // this entry with a column's type.
          paramtypes[parameter.Name] = expression.ResultType;
          return parameter;
      }

      public override SqlNode Visit(DbScanExpression expression)
      {
        MetadataProperty property;

        string tableName = null;
        string sql = null;
        
        // A "DefiningQuery" metadata value takes precedence. Its SQL text is parsed into a node,
        // and no table or tableAlias entry is produced for it.
        expression.Target.MetadataProperties.TryGetValue("DefiningQuery", false, out property);
        sql = property.Value as string;

        if (string.IsNullOrEmpty(sql))
        {
          // Without a defining query, the "Table" metadata value names the table; when that is
          // absent or empty, the entity set's own name is used.
          if (expression.Target.MetadataProperties.TryGetValue("Table", false, out property))
            tableName = property.Value as string;

          if (string.IsNullOrEmpty(tableName))
            tableName = expression.Target.Name;

          SqlTable table = new SqlTable();
          table.Name = tableName;
          // Dictionary.Add means the same SqlTable instance can only be recorded once. Each scan
          // creates a new instance, so repeated scans of one set still get separate entries.
          tableAlias.Add(table, expression);
          return table;
        }
        else 
        {
            if (parser == null)
                parser = new DefiningQueryParser();
            return parser.Parse(sql);
        }
      }

      public override SqlNode Visit(DbNullExpression expression)
      {
        return new SqlNull();
      }

      public override SqlNode Visit(DbConstantExpression expression)
      {
        // The constant's result type is cast to PrimitiveType. GetSqlType then maps its kind and
        // throws NotSupportedException for kinds it does not list.
        PrimitiveTypeKind typeKind = ((PrimitiveType)expression.ResultType.EdmType).PrimitiveTypeKind;
        SqlConstant constant = new SqlConstant();
        constant.Value = expression.Value;
        constant.ValueType = GetSqlType(typeKind);

        return constant;
      }

      /// <summary>
      /// The method implements a dynamic name resolution algorithm.
      /// </summary>
      public override SqlNode Visit(DbPropertyExpression expression)
      {
        SqlColumn column = new SqlColumn();
        column.Name = column.Name = expression.Property.Name;
        
        // Without an instance there is nothing to resolve, and the column stays unqualified.
        if (expression.Instance == null)
          return column;

        // Obtain path
        int pathIndex = -1;
        DbExpression instance = expression.Instance;
        // Walks outward through nested property accesses. For e.Address.City the loop stores
        // "Address" at path[0], then the variable "e" at path[1], leaving pathIndex at 1. A chain
        // that does not end in a variable reference throws.
        while (instance.ExpressionKind == DbExpressionKind.Property)
        {
          DbPropertyExpression propertyExpression = (DbPropertyExpression)instance;
          path[++pathIndex] = propertyExpression.Property.Name;
          instance = propertyExpression.Instance;
        }
        if (instance.ExpressionKind == DbExpressionKind.VariableReference)
          path[++pathIndex] = ((DbVariableReferenceExpression)instance).VariableName;
        else
          throw new InvalidOperationException();

        // Single-step case such as e.Name: an unscoped select stands for its FROM input. Only a
        // scoped input qualifies the column, and if the name is unknown the column stays
        // unqualified.
        if (pathIndex == 0)
        {
          // Resolve given alias immediately
          SqlInput resolved = aliases.FindByAlias(path[pathIndex]);
          if (resolved != null)
          {
            if (!resolved.Scoped && resolved.Type == SqlNodeType.Select)
              resolved = ((SqlSelect)resolved).From;

            if (resolved.Scoped)
            {
              column.OwnerAlias = resolved.Alias;
              if (resolved.Type == SqlNodeType.Table)
                column.TableName = ((SqlTable)resolved).Name;
            }
          }
        }
        else
        {
          SqlSelect deffered = null;
          int defferedIndex = -1;
          // Scans from the variable (highest index) toward the innermost name. Unknown or unscoped
          // names are skipped, and the first unscoped select seen is kept as a fallback. The first
          // scoped input met sets the owner alias and ends the scan.
          for (; pathIndex >= 0;)
          {
            SqlInput resolved = aliases.FindByAlias(path[pathIndex]);
            if (resolved == null || !resolved.Scoped)
            {
              if (deffered == null && resolved != null && resolved.Type == SqlNodeType.Select)
              {
                deffered = (SqlSelect)resolved;
                defferedIndex = pathIndex;
              }
              pathIndex--;
              continue;
            }

            column.OwnerAlias = resolved.Alias;
            if (resolved.Type == SqlNodeType.Table)
            {
              column.TableName = ((SqlTable)resolved).Name;
              break;
            }

            Dictionary<string, string> hash;
            // Rename only for internal select statements
            if (resolved.Type == SqlNodeType.Select && pathIndex > 0 && renameMap.TryGetValue(resolved, out hash))
            {
              pathIndex--;
              while (pathIndex >= 0)
              {
                // Rename column is renamed
                string index = (path[pathIndex] + column.Name).ToUpper();
                string newName;
                if (hash.TryGetValue(index, out newName))
                {
                  column.Name = newName;
                  break;
                }
                pathIndex--;
              }
              break;
            }

            break;
          }

          // Apply deffered select
          if (string.IsNullOrEmpty(column.TableName) && string.IsNullOrEmpty(column.OwnerAlias) && deffered != null && deffered.From.Scoped && deffered.From.Type == SqlNodeType.Select)
          {
            column.OwnerAlias = deffered.From.Alias;
            Dictionary<string, string> hash;
            // Rename column is renamed for subselect's inputs with aliases
            if (renameMap.TryGetValue(deffered.From, out hash))
            {
              defferedIndex--;
              while (defferedIndex >= 0)
              {
                string index = (path[defferedIndex] + column.Name).ToUpper();
                string newName;
                if (hash.TryGetValue(index, out newName))
                {
                  column.Name = newName;
                  break;
                }
                defferedIndex--;
              }
            }
          }
        }
        return column;
      }

      public override SqlNode Visit(DbComparisonExpression expression)
      {
        return VisitBinaryExpression(expression.Left, expression.Right, expression.ExpressionKind);
      }

      public override SqlNode Visit(DbAndExpression expression)
      {
        return VisitBinaryExpression(expression.Left, expression.Right, expression.ExpressionKind);
      }

      public override SqlNode Visit(DbOrExpression expression)
      {
        return VisitBinaryExpression(expression.Left, expression.Right, expression.ExpressionKind);
      }

      public override SqlNode Visit(DbNotExpression expression)
      {
        return VisitUnaryExpression(expression.Argument, expression.ExpressionKind);
      }

      public override SqlNode Visit(DbCaseExpression expression)
      {
          SqlCase sqlCase = new SqlCase();

          for (int i = 0; i < expression.When.Count; i++)
          {
              sqlCase.When.Add(expression.When[i].Accept(this));
              sqlCase.Then.Add(expression.Then[i].Accept(this));
          }

          if (expression.Else != null)
              sqlCase.Else = expression.Else.Accept(this);

          return sqlCase;
      }

      /// <summary>
      /// IS NULL is built directly rather than through ConvertUnaryExpressionKind; both paths yield
      /// the same operation.
      /// </summary>
      public override SqlNode Visit(DbIsNullExpression expression)
      {
        SqlUnary unary = new SqlUnary();
        unary.Operation = UnaryOperation.IsNull;
        unary.Argument = expression.Argument.Accept(this);
        return unary;
      }

      /// <summary>
      /// Emptiness becomes NOT EXISTS over the argument, which is turned into a SELECT via
      /// VisitSubinput without an alias.
      /// </summary>
      public override SqlNode Visit(DbIsEmptyExpression expression)
      {
        SqlExists exists = new SqlExists();
        exists.Argument = VisitSubinput(expression.Argument, null);

        SqlUnary unary = new SqlUnary();
        unary.Argument = exists;
        unary.Operation = UnaryOperation.Not;

        return unary;
      }

      public override SqlNode Visit(DbCastExpression expression)
      {
        // The cast is dropped and only its argument is translated, so the SQL carries no
        // conversion.
        return expression.Argument.Accept(this);
      }

      private SqlNode VisitUnaryExpression(DbExpression expression, DbExpressionKind kind)
      {
        SqlUnary unary = new SqlUnary();
        unary.Operation = ConvertUnaryExpressionKind(kind);
        unary.Argument = expression.Accept(this);
        return unary;
      }

      /// <summary>
      /// Both operands are translated before the parameter type is adjusted. Visiting a parameter
      /// writes its own type into paramtypes, so doing it after the adjustment would undo the
      /// adjustment.
      /// </summary>
      private SqlNode VisitBinaryExpression(DbExpression left, DbExpression right, DbExpressionKind kind)
      {
        SqlBinary binary = new SqlBinary();
        binary.Operation = ConvertBinaryExpressionKind(kind);
        binary.Left = left.Accept(this);
        binary.Right = right.Accept(this);

        DbParameterReferenceExpression paramRef = null;
        DbPropertyExpression property = null;
        // The right operand is checked first, so when both sides are properties no parameter is
        // found. The left side is then never considered.
        if (right.ExpressionKind == DbExpressionKind.Property)
        {
          paramRef = GetParameterReference(left);
          property = (DbPropertyExpression)right;
        }
        else if (left.ExpressionKind == DbExpressionKind.Property)
        {
          paramRef = GetParameterReference(right);
          property = (DbPropertyExpression)left;
        }

        if (paramRef != null && property != null)
        {
          PrimitiveType primitiveType = paramRef.ResultType.EdmType as PrimitiveType;
          // Only when both the parameter and the compared column are DateTime does the parameter
          // take the column's full TypeUsage. That lets it carry the column's facets rather than
          // the parameter's own.
          if (primitiveType != null && primitiveType.PrimitiveTypeKind == PrimitiveTypeKind.DateTime)
          {
            if (property.Property != null && property.Property.TypeUsage != null)
            {
              primitiveType = property.Property.TypeUsage.EdmType as PrimitiveType;
              if (primitiveType != null && primitiveType.PrimitiveTypeKind == PrimitiveTypeKind.DateTime)
                paramtypes[paramRef.ParameterName] = property.Property.TypeUsage;
            }
          }
        }

        return binary;
      }

      private static DbParameterReferenceExpression GetParameterReference(DbExpression expression)
      {
        if (expression.ExpressionKind == DbExpressionKind.ParameterReference)
          return (DbParameterReferenceExpression)expression;

        if (expression.ExpressionKind == DbExpressionKind.Cast)
          return GetParameterReference(((DbCastExpression)expression).Argument);

        return null;
      }

      #region Helper methods

      private static UnaryOperation ConvertUnaryExpressionKind(DbExpressionKind kind)
      {
        switch (kind)
        {
          case DbExpressionKind.IsNull: return UnaryOperation.IsNull;
          case DbExpressionKind.Not: return UnaryOperation.Not;
        }
        throw new NotSupportedException(string.Format("Unsupported unary expression '{0}'.", kind));
      }

      private static BinaryOperation ConvertBinaryExpressionKind(DbExpressionKind kind)
      {
        switch (kind)
        {
          case DbExpressionKind.Equals: return BinaryOperation.Equal;
          case DbExpressionKind.NotEquals: return BinaryOperation.NotEqual;
          case DbExpressionKind.LessThan: return BinaryOperation.Less;
          case DbExpressionKind.LessThanOrEquals: return BinaryOperation.LessOrEqual;
          case DbExpressionKind.GreaterThan: return BinaryOperation.Greater;
          case DbExpressionKind.GreaterThanOrEquals: return BinaryOperation.GreaterOrEqual;
          case DbExpressionKind.And: return BinaryOperation.And;
          case DbExpressionKind.Or: return BinaryOperation.Or;
          case DbExpressionKind.Plus: return BinaryOperation.Add;
          case DbExpressionKind.Minus: return BinaryOperation.Subtract;
          case DbExpressionKind.Multiply: return BinaryOperation.Multiply;
          case DbExpressionKind.Divide: return BinaryOperation.Divide;
        }
        throw new NotSupportedException(string.Format("Unsupported binary expression '{0}'.", kind));
      }

      /// <summary>
      /// Unlisted kinds, for example geography types, throw NotSupportedException.
      /// </summary>
      private static SqlDataType GetSqlType(PrimitiveTypeKind kind)
      {
        switch (kind)
        {
          case PrimitiveTypeKind.Binary: return SqlDataType.Binary;
          case PrimitiveTypeKind.Boolean: return SqlDataType.Boolean;
          case PrimitiveTypeKind.Byte: return SqlDataType.Byte;
          case PrimitiveTypeKind.DateTime:
          case PrimitiveTypeKind.SByte:
          case PrimitiveTypeKind.DateTimeOffset: return SqlDataType.DateTime;
          case PrimitiveTypeKind.Decimal: return SqlDataType.Decimal;
          case PrimitiveTypeKind.Double: return SqlDataType.Double;
          case PrimitiveTypeKind.Guid: return SqlDataType.Guid;
          case PrimitiveTypeKind.Int16: return SqlDataType.Int16;
          case PrimitiveTypeKind.Int32: return SqlDataType.Int32;
          case PrimitiveTypeKind.Int64: return SqlDataType.Int64;
          case PrimitiveTypeKind.Single: return SqlDataType.Single;
          case PrimitiveTypeKind.String: return SqlDataType.String;
          case PrimitiveTypeKind.Time: return SqlDataType.Time;
        }

        throw new NotSupportedException(string.Format("Type '{0}' is not supported.", kind));
      }

      #endregion

      /// <summary>
      /// Translates the input under the binding's variable name, then merges the projection into
      /// that SELECT if it has no columns and is not DISTINCT; otherwise the input is wrapped
      /// first.
      /// </summary>
      public override SqlNode Visit(DbProjectExpression expression)
      {
        SqlSelect select = VisitSubinput(expression.Input.Expression, expression.Input.VariableName);
        select = VisitInput(select, expression.ExpressionKind);
        AppendProjection(select, (DbNewInstanceExpression)expression.Projection);

        return select;
      }

      public override SqlNode Visit(DbSortExpression expression)
      {
        SqlSelect select = VisitSubinput(expression.Input.Expression, expression.Input.VariableName);
        select = VisitInput(select, expression.ExpressionKind);
        // CheckInput allows merging only into a select with no ORDER BY, so this fresh list
        // replaces nothing.
        select.OrderBy = new List<OrderItem>(expression.SortOrder.Count);

        foreach (DbSortClause orderItem in expression.SortOrder)
          select.AddOrderBy(orderItem.Expression.Accept(this), orderItem.Ascending);

        return select;
      }

      public override SqlNode Visit(DbFilterExpression expression)
      {
        SqlSelect select = VisitSubinput(expression.Input.Expression, expression.Input.VariableName);
        select = VisitInput(select, expression.ExpressionKind);
        select.Where = expression.Predicate.Accept(this);

        return select;
      }

      public override SqlNode Visit(DbCrossJoinExpression expression)
      {
        // A cross join is translated from its first two inputs only, with no condition.
        return VisitJoinExpression(expression.Inputs[0], expression.Inputs[1], expression.ExpressionKind, null);
      }

      public override SqlNode Visit(DbJoinExpression expression)
      {
        return VisitJoinExpression(expression.Left, expression.Right, expression.ExpressionKind, expression.JoinCondition);
      }

      public override SqlNode Visit(DbDistinctExpression expression)
      {
        // Distinct has no binding, so the input gets no alias. It merges into the current SELECT
        // unless that SELECT is already ordered.
        SqlSelect select = VisitSubinput(expression.Argument, null);
        select = VisitInput(select, expression.ExpressionKind);
        select.IsDistinct = true;

        return select;
      }

      public override SqlNode Visit(DbUnionAllExpression expression)
      {
        return VisitUnionExpression(expression, SqlUnionType.All);
      }

      public override SqlNode Visit(DbExceptExpression expression)
      {
        return VisitUnionExpression(expression, SqlUnionType.Minus);
      }

      public override SqlNode Visit(DbIntersectExpression expression)
      {
        return VisitUnionExpression(expression, SqlUnionType.Intersect);
      }

      public override SqlNode Visit(DbGroupByExpression expression)
      {
        // The grouped row type lists the keys first, then the aggregates, and its property names
        // become the column aliases.
        RowType groupedType = GetRowType(expression.ResultType, true);

        // GroupBy Arguments
        DbGroupExpressionBinding input = expression.Input;
        SqlSelect result = VisitSubinput(input.Expression, input.VariableName);
        // The group variable name is mapped to the same select as the input variable, so key and
        // aggregate expressions can refer to either name.
        aliases.RegisterAlias(input.GroupVariableName, result);
        result = VisitInput(result, expression.ExpressionKind);

        // Each key goes into GROUP BY and is also projected. A plain column is copied with its
        // qualifiers, and any other expression is projected as is. Key i takes the alias of row
        // property i.
        for (int i = 0; i < expression.Keys.Count; i++)
        {
          SqlNode group = expression.Keys[i].Accept(this);
          result.AddGroupBy(group);

          SqlColumn column = new SqlColumn();
          column.Alias = groupedType.Properties[i].Name;

          if (group.Type == SqlNodeType.Column)
          {
            SqlColumn colGroup = (SqlColumn)group;
            column.Name = colGroup.Name;
            column.TableName = colGroup.TableName;
            column.OwnerAlias = colGroup.OwnerAlias;
          }
          else
          {
            column.Expression = group;
          }

          result.AddColumn(column);
        }

        // Aggregates continue the row's property numbering after the keys. With two keys and one
        // aggregate, the aggregate takes property 2's name.
        int keyColumnCount = expression.Keys.Count;
        for (int i = 0; i < expression.Aggregates.Count; i++)
        {
          DbFunctionAggregate aggregateSpec = expression.Aggregates[i] as DbFunctionAggregate;
          if (aggregateSpec == null)
            throw new NotSupportedException(string.Format("Unsupported aggregate type '{0}'", expression.Aggregates[i].GetType()));

          SqlColumn column = new SqlColumn();
          column.Expression = VisitAggregate(aggregateSpec);
          column.Alias = groupedType.Properties[keyColumnCount].Name;
          
          result.AddColumn(column);
          keyColumnCount++;
        }

        return result;
      }

      public override SqlNode Visit(DbElementExpression expression)
      {
        SqlSelect result = VisitSubinput(expression.Argument, null);
        // The element's input is marked scoped and registered, which also fills in its columns if
        // it has none, so it can be referenced as its own input.
        RegisterInput(result);
        
        return result;
      }

      public override SqlNode Visit(DbLimitExpression expression)
      {
        SqlSelect result = VisitSubinput(expression.Argument, null);
        result = VisitInput(result, expression.ExpressionKind);
        // An existing SqlLimit is reused. A Limit applied over a Skip keeps the Skip's offset and
        // adds the count in the same node, since CheckInput lets Limit merge while no count is
        // set.
        SqlLimit limit = result.Limit ?? new SqlLimit();
        limit.Count = expression.Limit.Accept(this);
        result.Limit = limit;

        return result;
      }

      public override SqlNode Visit(DbSkipExpression expression)
      {
        SqlSelect select = VisitSubinput(expression.Input.Expression, expression.Input.VariableName);
        select = VisitInput(select, expression.ExpressionKind);
        // The skip's sort keys are added to the select before the offset, so the offset applies to
        // that ordering.
        foreach (DbSortClause orderItem in expression.SortOrder)
          select.AddOrderBy(orderItem.Expression.Accept(this), orderItem.Ascending);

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
        // An escape that is a null expression is treated as no escape at all.
        if (expression.Escape != null && expression.Escape.ExpressionKind != DbExpressionKind.Null)
          like.Escape = Visit(expression.Escape);
        return like;
      }

      /// <summary>
      /// Accepts a row type, or a collection whose element is a row type. For anything else it
      /// returns null, or throws when throwOnNotSupported is set.
      /// </summary>
      private static RowType GetRowType(TypeUsage typeUsage, bool throwOnNotSupported)
      {
        // Assume input is ROW and return its RowType
        RowType type = typeUsage.EdmType as RowType;
        if (type == null)
        {
          // Handle scenario where target is Collection of ROW
          CollectionType collection = typeUsage.EdmType as CollectionType;
          if (collection != null)
          {
            type = collection.TypeUsage.EdmType as RowType;
          }
          
          if (type == null && throwOnNotSupported)
            throw new NotSupportedException(string.Format("Unexpected MetadataType '{0}'.", typeUsage));
        }
        return type;
      }

      private SqlNode VisitAggregate(DbFunctionAggregate expression)
      {
        // Only single-argument aggregates are supported. The function name is matched
        // case-insensitively, and the DISTINCT flag is carried over.
        if (expression.Arguments.Count != 1)
          throw new InvalidOperationException("Unsupported number of arguments.");

        SqlAggregateFunction aggregate = new SqlAggregateFunction();
        aggregate.AggregationType = ParseAggregationType(expression.Function.Name);
        aggregate.Argument = expression.Arguments[0].Accept(this);
        aggregate.IsDistinct = expression.Distinct;

        return aggregate;
      }

      /// <summary>
      /// A translated select is returned unchanged so the caller can merge into it via VisitInput.
      /// Tables, joins and unions get a new SELECT around them. A union is registered first because
      /// column extraction for a union requires it to be scoped.
      /// </summary>
      private SqlSelect VisitSubinput(DbExpression expression, string alias)
      {
        SqlInput input = VisitInputExpression(expression, alias);
        if (input.Type == SqlNodeType.Select)
          return (SqlSelect)input;

        SqlSelect select = new SqlSelect();
        if (input.Type == SqlNodeType.Union)
          RegisterInput(input);
        
        select.From = input;

        return select;
      }

      private SqlInput VisitInputExpression(DbExpression expression, string alias)
      {
        // The alias may be null, for inputs without a binding. The input is registered under
        // whatever alias it receives.
        SqlInput input = (SqlInput)expression.Accept(this);
        input.Alias = alias;
        aliases.Register(input);
        return input;
      }

      private void AppendProjection(SqlSelect target, DbNewInstanceExpression newExpression)
      {
        // A missing row type is tolerated here, and columns then keep whatever alias the visited
        // node already carries.
        RowType rowType = GetRowType(newExpression.ResultType, false);

        for (int i = 0; i < newExpression.Arguments.Count; i++)
        {
          DbExpression argument = newExpression.Arguments[i];
          SqlColumn column;

          SqlNode node = argument.Accept(this);

          // A column node is added as is; any other result, such as a function or constant, is
          // wrapped in a column holding that expression.
          if (node.Type == SqlNodeType.Column)
          {
            column = (SqlColumn)node;
          }
          else
          {
            column = new SqlColumn();
            column.Expression = node;
          }

          if (rowType != null)
            column.Alias = rowType.Properties[i].Name;

          target.AddColumn(column);
        }
      }

      private SqlNode VisitJoinExpression(DbExpressionBinding left, DbExpressionBinding right, DbExpressionKind type, DbExpression condition)
      {
        SqlJoin join = new SqlJoin();
        join.JoinType = ParseJoinType(type);

        // The left side, if it is a select or union, is registered as a scoped derived table so
        // its columns are listed and aliased.
        join.Left = VisitInputExpression(left.Expression, left.VariableName);
        if (join.Left.Type == SqlNodeType.Select || join.Left.Type == SqlNodeType.Union)
          RegisterInput(join.Left);

        join.Right = VisitInputExpression(right.Expression, right.VariableName);
        // A nested join on the right is wrapped in a SELECT that takes over the join's alias and
        // is registered. References through that alias then resolve to a derived table rather than
        // a bare join.
        if (join.Right.Type == SqlNodeType.Join)
        {
          SqlSelect subSelect = new SqlSelect();
          subSelect.From = join.Right;
          subSelect.Alias = join.Right.Alias;
          join.Right = subSelect;
          RegisterInput(subSelect);
        }
        else if (join.Right.Type == SqlNodeType.Select || join.Right.Type == SqlNodeType.Union)
        {
          RegisterInput(join.Right);
        }

        // The condition is visited only after both sides are registered, so its property
        // references can resolve against them.
        if (condition != null)
          join.Condition = condition.Accept(this);

        return join;
      }

      private SqlNode VisitUnionExpression(DbBinaryExpression expression, SqlUnionType subtype)
      {
        // Both branches are translated without aliases. Except maps to the Minus union type.
        return new SqlUnion()
        {
          UnionType = subtype,
          Left = VisitSubinput(expression.Left, null),
          Right = VisitSubinput(expression.Right, null),
        };
      }

      private void RegisterInput(SqlInput input)
      {
        // Marks the input as scoped and re-registers it, so the alias map entry reflects its
        // current alias.
        input.Scoped = true;
        aliases.Unregister(input);
        aliases.Register(input);

        if (input.Type != SqlNodeType.Select)
          return;

        SqlSelect select = (SqlSelect)input;
        // A select that already has columns is left alone. Only a column-less select gets its
        // columns listed from its FROM input.
        if (select.HasColumns)
          return;

        // Extract columns from input
        Dictionary<string, SqlColumn> columns = new Dictionary<string, SqlColumn>();
        // A rename map is stored only when extraction produced at least one suffixed alias.
        // Entries are kept just for columns whose alias differs from their name, keyed by
        // upper-cased owner alias plus name.
        if (ExtractColumnsFromInput(columns, select.From))
        {
          Dictionary<string, string> toRename = new Dictionary<string, string>();
          foreach (SqlColumn column in columns.Values)
          {
            if (column.Name == column.Alias)
              continue;
            toRename.Add((column.OwnerAlias + column.Name).ToUpper(), column.Alias);
          }

          renameMap.Add(select, toRename);
        }
        select.AddRangeOfColumns(columns.Values);
      }

      /// <summary>
      /// Fills columns keyed by upper-cased alias, so name clashes are detected without regard to
      /// case. It returns true when any column had to be given a suffixed alias. For a join the
      /// left side is listed first, so the right side's duplicates are the ones renamed.
      /// </summary>
      private bool ExtractColumnsFromInput(Dictionary<string, SqlColumn> columns, SqlInput input)
      {
        bool collisions = false;
        switch (input.Type)
        {
          case SqlNodeType.Table:
            collisions = ExtractColumnsFromInput(columns, (SqlTable)input);
            break;
          case SqlNodeType.Select:
            collisions = ExtractColumnsFromInput(columns, (SqlSelect)input);
            break;
          case SqlNodeType.Join:
            SqlJoin join = (SqlJoin)input;
            collisions |= ExtractColumnsFromInput(columns, join.Left);
            collisions |= ExtractColumnsFromInput(columns, join.Right);
            break;
          case SqlNodeType.Union:
            SqlUnion unionInput = (SqlUnion)input;
            collisions |= ExtractColumnsFromInput(columns, unionInput);
            break;
          default:
            throw new NotSupportedException(string.Format("Unsupported input expression '{0}'.", input.Type));
        }
        return collisions;
      }

      /// <summary>
      /// The table must have been produced by a scan visited by this same visitor, since tableAlias
      /// is indexed directly. Each entity member becomes a column qualified by the table's alias
      /// and name.
      /// </summary>
      private bool ExtractColumnsFromInput(Dictionary<string, SqlColumn> columns, SqlTable table)
      {
        bool alias = false;

        EntityTypeBase entityType = tableAlias[table].Target.ElementType;

        foreach (EdmMember member in entityType.Members)
        {
          SqlColumn column = new SqlColumn();
          column.Name = member.Name;
          column.OwnerAlias = table.Alias;
          column.TableName = table.Name;

          int n = 0;

          string prefixedName = column.Name;
          
          // Suffixes accumulate: "Id" becomes "Id0", and if that is also taken, "Id01", then
          // "Id012".
          while (columns.ContainsKey(prefixedName.ToUpper()))
          {
            prefixedName = prefixedName + (n++);
            alias = true;
          }

          column.Alias = prefixedName;
          columns.Add(prefixedName.ToUpper(), column);
        }
        return alias;
      }

      /// <summary>
      /// Takes its column list from the left branch only, and only when that branch is a select
      /// with columns. Each column is qualified by the union's alias, and an unscoped union throws.
      /// </summary>
      private bool ExtractColumnsFromInput(Dictionary<string, SqlColumn> columns, SqlUnion union)
      {
        if (!union.Scoped)
          throw new InvalidOperationException("UNION conversion failed.");

        bool aliased = false;
        if (union.Left.Type == SqlNodeType.Select)
        {
          SqlSelect select = (SqlSelect)union.Left;
          if (select.HasColumns)
          {
            foreach (SqlColumn selectColumn in select.Columns)
            {
              SqlColumn column = new SqlColumn();
              column.Name = selectColumn.Alias ?? selectColumn.Name;
              column.OwnerAlias = union.Alias;

              int n = 0;
              string name = column.Name;

              while (columns.ContainsKey(name.ToUpper()))
              {
                name = name + (n++);
                aliased = true;
              }

              column.Alias = name;
              columns.Add(name.ToUpper(), column);
            }
          }
        }
        return aliased;
      }

      /// <summary>
      /// Re-exposes the subselect's columns by their alias (or name when unaliased), owned by the
      /// subselect's alias, with the same suffixing on clashes. An unscoped select throws.
      /// </summary>
      private bool ExtractColumnsFromInput(Dictionary<string, SqlColumn> columns, SqlSelect select)
      {
        if (!select.Scoped)
          throw new InvalidOperationException("SELECT conversion failed.");

        bool aliased = false;
        if (select.HasColumns)
        {
          foreach (SqlColumn selectColumn in select.Columns)
          {
            SqlColumn column = new SqlColumn();
            column.Name = selectColumn.Alias ?? selectColumn.Name;
            column.OwnerAlias = select.Alias;

            int n = 0;
            string name = column.Name;

            while (columns.ContainsKey(name.ToUpper()))
            {
              name = name + (n++);
              aliased = true;
            }

            column.Alias = name;
            columns.Add(name.ToUpper(), column);
          }
        }

        return aliased;
      }

      /// <summary>
      /// Returns the same select when CheckInput says the new clause can be merged into it.
      /// Otherwise the select is registered as a scoped derived table, and a new empty SELECT
      /// reading from it is returned.
      /// </summary>
      private SqlSelect VisitInput(SqlSelect select, DbExpressionKind kind)
      {
        if (CheckInput(select, kind))
          return select;

        RegisterInput(select);

        SqlSelect result = new SqlSelect();
        result.From = select;
        return result;
      }

      /// <summary>
      /// Answers whether the clause kind can be added to this select without changing its meaning.
      /// For example, a filter over a select that already has columns or a WHERE returns false,
      /// which forces wrapping. Kinds not listed throw.
      /// </summary>
      private static bool CheckInput(SqlSelect select, DbExpressionKind kind)
      {
        switch (kind)
        {
          case DbExpressionKind.Filter:
            return (select.Where == null && !select.HasColumns);
          case DbExpressionKind.Project:
            return (!select.HasColumns && !select.IsDistinct);
          case DbExpressionKind.Limit:
            return (select.Limit == null || select.Limit.Count == null);
          case DbExpressionKind.Skip:
            return (select.Limit == null || select.Limit.Offset == null);
          case DbExpressionKind.Sort:
            return (!select.HasColumns && !select.HasGroupBy && !select.HasOrderBy);
          case DbExpressionKind.Distinct:
            return (!select.HasOrderBy);
          case DbExpressionKind.GroupBy:
            return (!select.HasColumns && !select.HasGroupBy && !select.HasOrderBy && select.Limit == null);
        }

        throw new NotSupportedException(string.Format("Expression '{0}' is not supported on this stage.", kind));
      }

      private static SqlJoinType ParseJoinType(DbExpressionKind kind)
      {
        switch (kind)
        {
          case DbExpressionKind.InnerJoin: return SqlJoinType.Inner;
          case DbExpressionKind.CrossJoin: return SqlJoinType.Cross;
          case DbExpressionKind.FullOuterJoin: return SqlJoinType.FullOuter;
          case DbExpressionKind.LeftOuterJoin: return SqlJoinType.Left;
        }

        throw new NotSupportedException(string.Format("Unsupported join expression '{0}'.", kind));
      }

      private static SqlAggregationType ParseAggregationType(string value)
      {
        // Matching is case-insensitive, and both COUNT and BIGCOUNT produce Count.
        switch (value.ToUpper())
        {
          case "AVG": return SqlAggregationType.Avg;
          case "COUNT":
          case "BIGCOUNT": return SqlAggregationType.Count;
          case "MIN": return SqlAggregationType.Min;
          case "MAX": return SqlAggregationType.Max;
          case "SUM": return SqlAggregationType.Sum;
        }

        throw new NotSupportedException(string.Format("Unsupported aggregate function '{0}'.", value));
      }

      public override SqlNode Visit(DbFunctionExpression expression)
      {
        // Only the function's name is carried over. Arguments stays unset when the function has
        // none.
        SqlCoreFunction function = new SqlCoreFunction(expression.Function.Name);
        if (expression.Arguments != null && expression.Arguments.Count > 0)
        {
          function.Arguments = new List<SqlNode>(expression.Arguments.Count);
          foreach (DbExpression arg in expression.Arguments)
            function.Arguments.Add(arg.Accept(this));
        }

        return function;
      }

      /// <summary>
      /// Expands IN into a left-nested OR of equalities, with the item translated again for every
      /// element. For a, b, c the first equality is held, the second forms (a OR b), and the third
      /// forms ((a OR b) OR c). A single element yields just its equality, and an empty list yields
      /// null.
      /// </summary>
      public override SqlNode Visit(DbInExpression expression)
      {
        SqlBinary or = null;
        SqlBinary lastBinary = null;

        foreach (DbExpression expr in expression.List)
        {
          SqlBinary binary = new SqlBinary();
          binary.Operation = BinaryOperation.Equal;
          binary.Left = expression.Item.Accept(this);
          binary.Right = expr.Accept(this);
          if (or != null)
          {
            or = new SqlBinary(BinaryOperation.Or, or, binary);
          }
          else if (lastBinary != null)
          {
            or = new SqlBinary(BinaryOperation.Or, lastBinary, binary);
            lastBinary = null;
          }
          else
          {
            lastBinary = binary;
          }
        }
        return (or ?? lastBinary);
      }

      #region NotSupported

      /// <summary>
      /// Variable references are consumed inside property resolution and never visited on their
      /// own, so a bare one throws here.
      /// </summary>
      public override SqlNode Visit(DbVariableReferenceExpression expression)
      {
        throw new NotSupportedException();
      }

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

      #endregion
    }
  }
}
