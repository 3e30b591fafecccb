/*
 * Keeps formatting choices for generated SQL text as four flags and a set of separator and
 * operator strings. The string setters are private, and ApplySpacing rewrites all of the strings
 * together, so they always match the spaced flag. ApplyDefaults and ResetAll go through SetAll,
 * which switches every flag and the spacing at once. The constructor applies the defaults, so a
 * new instance starts with all flags on and padded operators.
 */
using System.Data.Common;
using System.Diagnostics;
namespace Devart.Common.Entity
{
  internal class SqlFormatOptions
  {
    /// <summary>
    /// Read by IsSpaced. It is changed only through ApplySpacing, which also rewrites every string.
    /// </summary>
    private bool spaced;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool quoted;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool ordered;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool grouped;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string commaSeparator;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string equalOperator;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string notEqualOperator;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string greaterOperator;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string greaterOrEqualOperator;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string lessOperator;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string lessOrEqualOperator;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string plusOperator;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string minusOperator;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string multiplyOperator;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string divideOperator;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string concatOperator;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string assignOperator;
    public SqlFormatOptions() => this.ApplyDefaults();
    public bool IsQuoted() => this.quoted;
    public void SetQuoted(bool value) => this.quoted = value;
    public bool IsSpaced() => this.spaced;
    /// <summary>
    /// Sets the flag first, then picks each string from it. Spaced gives each operator one space on
    /// each side and a comma followed by a space; compact gives the bare symbol. For example,
    /// joining a, EqualOperator() and b gives "a = b" when spaced and "a=b" otherwise, and a list
    /// joined with CommaSeparator() gives "x, y" or "x,y".
    /// </summary>
    public void ApplySpacing(bool value)
    {
      this.spaced = value;
      this.SetCommaSeparator(this.spaced ? ", " : ",");
      this.SetEqualOperator(this.spaced ? " = " : "=");
      this.SetNotEqualOperator(this.spaced ? " <> " : "<>");
      this.SetGreaterOperator(this.spaced ? " > " : ">");
      this.SetGreaterOrEqualOperator(this.spaced ? " >= " : ">=");
      this.SetLessOperator(this.spaced ? " < " : "<");
      this.SetLessOrEqualOperator(this.spaced ? " <= " : "<=");
      this.SetPlusOperator(this.spaced ? " + " : "+");
      this.SetMinusOperator(this.spaced ? " - " : "-");
      this.SetMultiplyOperator(this.spaced ? " * " : "*");
      this.SetDivideOperator(this.spaced ? " / " : "/");
      this.SetConcatOperator(this.spaced ? " || " : "||");
      this.SetAssignOperator(this.spaced ? " := " : ":=");
    }
    public bool IsOrdered() => this.ordered;
    public void SetOrdered(bool value) => this.ordered = value;
    public bool IsGrouped() => this.grouped;
    public void SetGrouped(bool value) => this.grouped = value;
    /// <summary>
    /// True only when both quoted and ordered are on. This is true after ApplyDefaults and false
    /// after ResetAll.
    /// </summary>
    internal bool IsQuotedAndOrdered() => this.IsQuoted() && this.IsOrdered();
    internal string CommaSeparator() => this.commaSeparator;
    /// <summary>
    /// Private, so only ApplySpacing can change the separator and keep it in step with the spaced
    /// flag. The same holds for every operator setter below.
    /// </summary>
    private void SetCommaSeparator(string value) => this.commaSeparator = value;
    internal string EqualOperator() => this.equalOperator;
    private void SetEqualOperator(string value) => this.equalOperator = value;
    internal string NotEqualOperator() => this.notEqualOperator;
    private void SetNotEqualOperator(string value) => this.notEqualOperator = value;
    internal string GreaterOperator() => this.greaterOperator;
    private void SetGreaterOperator(string value) => this.greaterOperator = value;
    internal string GreaterOrEqualOperator() => this.greaterOrEqualOperator;
    private void SetGreaterOrEqualOperator(string value) => this.greaterOrEqualOperator = value;
    internal string LessOperator() => this.lessOperator;
    private void SetLessOperator(string value) => this.lessOperator = value;
    internal string LessOrEqualOperator() => this.lessOrEqualOperator;
    private void SetLessOrEqualOperator(string value) => this.lessOrEqualOperator = value;
    internal string PlusOperator() => this.plusOperator;
    private void SetPlusOperator(string value) => this.plusOperator = value;
    internal string MinusOperator() => this.minusOperator;
    private void SetMinusOperator(string value) => this.minusOperator = value;
    internal string MultiplyOperator() => this.multiplyOperator;
    private void SetMultiplyOperator(string value) => this.multiplyOperator = value;
    internal string DivideOperator() => this.divideOperator;
    private void SetDivideOperator(string value) => this.divideOperator = value;
    internal string ConcatOperator() => this.concatOperator;
    private void SetConcatOperator(string value) => this.concatOperator = value;
    internal string AssignOperator() => this.assignOperator;
    private void SetAssignOperator(string value) => this.assignOperator = value;
    public void ApplyDefaults() => this.SetAll(true);
    public void ResetAll() => this.SetAll(false);
    /// <summary>
    /// Applies one value to quoted, spacing, ordered and grouped alike. To mix values, change
    /// individual flags afterwards through SetQuoted, ApplySpacing, SetOrdered or SetGrouped.
    /// </summary>
    private void SetAll(bool value)
    {
      this.SetQuoted(value);
      this.ApplySpacing(value);
      this.SetOrdered(value);
      this.SetGrouped(value);
    }
  }
}
