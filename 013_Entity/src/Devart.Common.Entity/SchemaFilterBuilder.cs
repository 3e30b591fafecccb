/*
 * Collects schemas and table names and renders them as SQL condition text for schema queries.
 * AddTable and AddSchemas fill a map from schema to table names and clear the initialized flag.
 * BuildFilter turns each map entry into one parenthesized clause joined with OR, using the column
 * expressions the caller supplies. Literals are case-adjusted and quote-escaped, and subclasses
 * choose the casing and how the current schema is written.
 */
using System.Collections.Generic;

#nullable enable

namespace Devart.Common.Entity
{
  internal abstract class SchemaFilterBuilder
  {
    private bool initialized;

    internal abstract string GetSchemaName();

    /// <summary>
    /// The empty-string key stands for a null schema, and CurrentSchemaMarker stands for the schema
    /// written by GetSchemaName.
    /// </summary>
    protected Dictionary<string, List<string>> tablesBySchema = new Dictionary<string, List<string>>();
    protected bool includeSchema = true;

    protected SchemaFilterBuilder()
    {
      SetInitialized(true);
    }

    /// <summary>
    /// Add a list of values for the Big condition on field
    /// </summary>
    public void AddSchemas(List<string> values)
    {
      // Each name gets an empty table list; a name already in the map makes Dictionary.Add throw.
      SetInitialized(false);

      List<string> tempList = new List<string>();
      foreach (string name in values)
        tablesBySchema.Add(name, new List<string>(tempList));
    }

    /// <summary>
    /// Add a condition for the Big condition on field
    /// </summary>
    public void AddTable(string schema, string value)
    {
      SetInitialized(false);

      // With case-insensitive names in a design-time tool, the migrations history table is
      // filtered by its alias instead.
      if (ProviderServices.GetSqlOptions().UseCaseInsensitiveNames && MigrationsEnvironment.IsDesignTimeTool())
      {
        if (value == MigrationsEnvironment.MigrationsHistoryTable)
          value = MigrationsEnvironment.MigrationsHistoryAlias;
      }

      if (schema == null)
        schema = string.Empty;

      if(!tablesBySchema.ContainsKey(schema))
        tablesBySchema.Add(schema, new List<string>());

      List<string> currentList = tablesBySchema[schema];
      // Duplicate table names within a schema are stored once.
      if(!currentList.Contains(value)) currentList.Add(value);
    }

    public void AddDefaultSchema()
    {
      AddSchemas(new List<string>() {CurrentSchemaMarker});
    }

    public string BuildFilter(string schemaNameFilter)
    {
      return BuildFilter(schemaNameFilter, null);
    }

    public virtual string BuildFilter(string? schemaNameFilter, string? tableNameFilter)
    {
      System.Text.StringBuilder builder = new System.Text.StringBuilder();

      bool firstItem = true;
      List<string> keyList = new List<string>(tablesBySchema.Keys);
      // Outer parentheses are added only when several schema clauses are OR-ed together.
      bool addBrackets = keyList.Count > 1;
      if (addBrackets)
        builder.Append("(");

      foreach(string schema in keyList)
      {
        if (firstItem)
          firstItem = false;
        else
          builder.Append("\n    OR ");
        builder.Append("(");
        if(includeSchema)
        {
          // The marker emits GetSchemaName() unquoted, so a subclass can supply an expression
          // instead of a literal.
          if (schema == CurrentSchemaMarker)
            builder.AppendFormat("{0} = {1}", schemaNameFilter, GetSchemaName());
          else
          {
            string value = EscapeLiteral(FormatIdentifier(schema));
            builder.AppendFormat("{0} = '{1}'", schemaNameFilter, value);
          }

          if (tableNameFilter != null) 
            builder.Append(" AND ");
        }
        // Example with schemas dbo {a, b} and x {c}, filters S and T, and case unchanged: ((S =
        // 'dbo' AND T IN ('a', then the configured list separator, 'b')) then a newline and OR,
        // then (S = 'x' AND T = 'c')).
        if (tableNameFilter != null)
        {
          List<string> valueList = tablesBySchema[schema];
          if (valueList.Count == 1)
          {
            string value = valueList[0];
            string newValue = EscapeLiteral(FormatIdentifier(value));
            builder.AppendFormat("{0} = '{1}'", tableNameFilter, newValue);
          }
          else
          {
            builder.AppendFormat("{0} IN (", tableNameFilter);
            bool firstValue = true;
            foreach (string value in valueList)
            {
              string newValue = EscapeLiteral(FormatIdentifier(value));
              if (firstValue)
                firstValue = false;
              else
                builder.Append(ProviderServices.GetConnectionOptions().FilterListSeparator);

              builder.AppendFormat("'{0}'", newValue);
            }

            builder.Append(")");
          }
        }
        builder.Append(")");
      }

      if (addBrackets)
        builder.Append(")");

      return builder.ToString();
    }

    private static string? EscapeLiteral(string? value)
    {
      // Doubles single quotes, so it's becomes it''s inside the quoted literal; null stays null.
      return value?.Replace("'", "''");
    }

    protected string FormatIdentifier(string value)
    {
      // Forced upper case overrides every other setting. Otherwise a value keeps its case unless
      // names are case-insensitive, and then PrefersLowerCase chooses lower case (the default) or
      // upper case.
      if (ForcesUpperCase())
        return value.ToUpperInvariant();

      if (!ProviderServices.GetSqlOptions().UseCaseInsensitiveNames)
        return value;

      return PrefersLowerCase() ? value.ToLowerInvariant() : value.ToUpperInvariant();
    }

    /// <summary>
    /// Convert to lower case
    /// </summary>
    protected virtual bool PrefersLowerCase()
    {
      return true;
    }

    /// <summary>
    /// Convert to upper case
    /// </summary>
    protected virtual bool ForcesUpperCase()
    {
      return false;
    }

    public bool IsInitialized()
    {
      return initialized;
    }

    private void SetInitialized(bool value)
    {
      initialized = value;
    }

    public static string CurrentSchemaMarker = "Current SCHEMA {C353AD3D-7207-416E-A4C4-7FE3BEE0E887}";
  }
}
