/*
 * Controls how generated SQL text is spelled through four public switches (aliases, spacing, name
 * qualification and parameters) plus the operator and list-separator strings. The operator strings
 * have private setters and only SetSpacedOperators writes them, so spacing is the one way to
 * change them, and they always change together. The constructor calls EnableAll, which runs
 * SetSpacedOperators and so fills every operator string before any getter can be used. DisableAll
 * switches them to the unspaced forms rather than clearing them.
 */
namespace Devart.Common.Entity
{
  internal class SqlSyntaxSettings
  {
    public SqlSyntaxSettings()
    {
      // Without this call every operator string would stay null, since only SetSpacedOperators
      // assigns them.
      EnableAll();
    }

    public bool GetUseAliases()
    {
      return this.useAliases;
    }
    public void SetUseAliases(bool value)
    {
      this.useAliases = value;
    }
    private bool useAliases;

    /// <summary>
    /// Specifies spaces style for operators.
    /// Setting it also sets the text of every operator, with or without surrounding spaces.
    /// </summary>
    public bool GetSpacedOperators()
    {
      return this.spacedOperators;
    }
    public void SetSpacedOperators(bool value)
    {
      this.spacedOperators = value;
      // Each pair yields the padded or the bare form: true gives " = " and ", ", while false gives
      // "=" and ",". Unlike the operators, the separator only gains a trailing space.
      this.SetListSeparator(this.spacedOperators ? ", " : ",");
      this.SetEqualsOperator(this.spacedOperators ? " = " : "=");
      this.SetNotEqualsOperator(this.spacedOperators ? " <> " : "<>");
      this.SetGreaterOperator(this.spacedOperators ? " > " : ">");
      this.SetGreaterOrEqualOperator(this.spacedOperators ? " >= " : ">=");
      this.SetLessOperator(this.spacedOperators ? " < " : "<");
      this.SetLessOrEqualOperator(this.spacedOperators ? " <= " : "<=");
      this.SetAddOperator(this.spacedOperators ? " + " : "+");
      this.SetSubtractOperator(this.spacedOperators ? " - " : "-");
      this.SetMultiplyOperator(this.spacedOperators ? " * " : "*");
      this.SetDivideOperator(this.spacedOperators ? " / " : "/");
      this.SetConcatOperator(this.spacedOperators ? " || " : "||");
      this.SetAssignOperator(this.spacedOperators ? " := " : ":=");
    }
    /// <summary>
    /// Kept so GetSpacedOperators reports the last choice; the derived strings are never read back
    /// from it.
    /// </summary>
    private bool spacedOperators;

    public bool GetQualifyNames()
    {
      return this.qualifyNames;
    }
    public void SetQualifyNames(bool value)
    {
      this.qualifyNames = value;
    }
    private bool qualifyNames;

    public bool GetUseParameters()
    {
      return this.useParameters;
    }
    public void SetUseParameters(bool value)
    {
      this.useParameters = value;
    }
    private bool useParameters;

    internal bool IsAliasQualified()
    {
      // True only when both aliases and name qualification are on. SetAll toggles both together,
      // but the public setters can set them differently.
      return this.GetUseAliases() && this.GetQualifyNames();
    }

    internal string GetListSeparator()
    {
      return this.listSeparator;
    }
    /// <summary>
    /// Private, like the other operator setters, so callers cannot give one operator different
    /// spacing from the rest.
    /// </summary>
    private void SetListSeparator(string value)
    {
      this.listSeparator = value;
    }
    /// <summary>
    /// Holds ", " or "," for joining list items.
    /// </summary>
    private string listSeparator;

    internal string GetEqualsOperator()
    {
      return this.equalsOperator;
    }
    private void SetEqualsOperator(string value)
    {
      this.equalsOperator = value;
    }
    private string equalsOperator;

    internal string GetNotEqualsOperator()
    {
      return this.notEqualsOperator;
    }
    private void SetNotEqualsOperator(string value)
    {
      this.notEqualsOperator = value;
    }
    private string notEqualsOperator;

    internal string GetGreaterOperator()
    {
      return this.greaterOperator;
    }
    private void SetGreaterOperator(string value)
    {
      this.greaterOperator = value;
    }
    private string greaterOperator;

    internal string GetGreaterOrEqualOperator()
    {
      return this.greaterOrEqualOperator;
    }
    private void SetGreaterOrEqualOperator(string value)
    {
      this.greaterOrEqualOperator = value;
    }
    private string greaterOrEqualOperator;

    internal string GetLessOperator()
    {
      return this.lessOperator;
    }
    private void SetLessOperator(string value)
    {
      this.lessOperator = value;
    }
    private string lessOperator;

    internal string GetLessOrEqualOperator()
    {
      return this.lessOrEqualOperator;
    }
    private void SetLessOrEqualOperator(string value)
    {
      this.lessOrEqualOperator = value;
    }
    private string lessOrEqualOperator;

    internal string GetAddOperator()
    {
      return this.addOperator;
    }
    private void SetAddOperator(string value)
    {
      this.addOperator = value;
    }
    private string addOperator;

    internal string GetSubtractOperator()
    {
      return this.subtractOperator;
    }
    private void SetSubtractOperator(string value)
    {
      this.subtractOperator = value;
    }
    private string subtractOperator;

    internal string GetMultiplyOperator()
    {
      return this.multiplyOperator;
    }
    private void SetMultiplyOperator(string value)
    {
      this.multiplyOperator = value;
    }
    private string multiplyOperator;

    internal string GetDivideOperator()
    {
      return this.divideOperator;
    }
    private void SetDivideOperator(string value)
    {
      this.divideOperator = value;
    }
    private string divideOperator;

    internal string GetConcatOperator()
    {
      return this.concatOperator;
    }
    private void SetConcatOperator(string value)
    {
      this.concatOperator = value;
    }
    private string concatOperator;

    internal string GetAssignOperator()
    {
      return this.assignOperator;
    }
    private void SetAssignOperator(string value)
    {
      this.assignOperator = value;
    }
    private string assignOperator;

    /// <summary>
    /// Restores the constructor's state: every switch on and operators padded with spaces.
    /// </summary>
    public void EnableAll()
    {
      this.SetAll(true);
    }

    /// <summary>
    /// Turns every switch off; the operator getters still return text, only without spaces.
    /// </summary>
    public void DisableAll()
    {
      this.SetAll(false);
    }

    /// <summary>
    /// Applies one value to all four public switches. Through SetSpacedOperators this also rewrites
    /// all thirteen operator and separator strings.
    /// </summary>
    private void SetAll(bool value)
    {
      this.SetUseAliases(value);
      this.SetSpacedOperators(value);
      this.SetQualifyNames(value);
      this.SetUseParameters(value);
    }
  }
}
