/*
 * Holds SQL rendering switches and the operator strings that go with them. The operator strings
 * have private setters that are assigned only in the Spaced setter, so their spacing always
 * matches the last value given to Spaced. The constructor calls EnableAll, which goes through
 * SetAll and sets Spaced, so every operator string is filled before first use. IsFullyEnabled and
 * FilterListSeparator are derived from the stored settings.
 */
using System.Diagnostics;

namespace Devart.Common.Entity
{
  internal class SqlOperatorFormatter
  {
    /// <summary>
    /// Backing value for Spaced; the operator strings below are derived from it in the Spaced
    /// setter rather than set on their own.
    /// </summary>
    private bool _spaced;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _useBrackets;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _useQualifiers;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _useAliases;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _comma;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _equal;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _notEqual;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _greater;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _greaterOrEqual;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _less;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _lessOrEqual;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _plus;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _minus;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _multiply;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _divide;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _concat;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _assign;

    /// <summary>
    /// Default ctor
    /// </summary>
    public SqlOperatorFormatter()
    {
      // Needed to fill the operator strings, which only the Spaced setter assigns; without this
      // call they would stay null.
      EnableAll();
    }

    public bool UseBrackets
    {
      get { return _useBrackets; }
      set { _useBrackets = value; }
    }

    /// <summary>
    /// If true then each binary operator is surrounded by spaces, otherwise it isn't
    /// </summary>
    public bool Spaced
    {
      get { return _spaced; }
      set
      {
        // Each string is recomputed from the new value. Spaced = true gives Equal " = " and Comma
        // ", ", while false gives "=" and ","; assigning the same value again rebuilds identical
        // strings.
        _spaced = value;
        Comma = _spaced ? ", " : ",";
        Equal = _spaced ? " = " : "=";
        NotEqual = _spaced ? " <> " : "<>";
        Greater = _spaced ? " > " : ">";
        GreaterOrEqual = _spaced ? " >= " : ">=";
        Less = _spaced ? " < " : "<";
        LessOrEqual = _spaced ? " <= " : "<=";
        Plus = _spaced ? " + " : "+";
        Minus = _spaced ? " - " : "-";
        Multiply = _spaced ? " * " : "*";
        Divide = _spaced ? " / " : "/";
        Concat = _spaced ? " || " : "||";
        Assign = _spaced ? " := " : ":=";
      }
    }

    public bool UseQualifiers
    {
      get { return _useQualifiers; }
      set { _useQualifiers = value; }
    }

    public bool UseAliases
    {
      get { return _useAliases; }
      set { _useAliases = value; }
    }

    internal bool IsFullyEnabled
    {
      // Spaced and UseAliases take no part, so this is true whenever brackets and qualifiers are
      // both on, whatever the spacing.
      get { return UseBrackets && UseQualifiers; }
    }

    /// <summary>
    /// Not stored separately: it returns Comma, so it switches between "," and ", " together with
    /// Spaced.
    /// </summary>
    internal string FilterListSeparator => Comma;

    internal string Comma
    {
      get { return _comma; }
      private set { _comma = value; }
    }

    internal string Equal
    {
      get { return _equal; }
      private set { _equal = value; }
    }

    internal string NotEqual
    {
      get { return _notEqual; }
      private set { _notEqual = value; }
    }

    internal string Greater
    {
      get { return _greater; }
      private set { _greater = value; }
    }

    internal string GreaterOrEqual
    {
      get { return _greaterOrEqual; }
      private set { _greaterOrEqual = value; }
    }

    internal string Less
    {
      get { return _less; }
      private set { _less = value; }
    }

    internal string LessOrEqual
    {
      get { return _lessOrEqual; }
      private set { _lessOrEqual = value; }
    }

    internal string Plus
    {
      get { return _plus; }
      private set { _plus = value; }
    }

    internal string Minus
    {
      get { return _minus; }
      private set { _minus = value; }
    }

    internal string Multiply
    {
      get { return _multiply; }
      private set { _multiply = value; }
    }

    internal string Divide
    {
      get { return _divide; }
      private set { _divide = value; }
    }

    internal string Concat
    {
      get { return _concat; }
      private set { _concat = value; }
    }

    internal string Assign
    {
      get { return _assign; }
      private set { _assign = value; }
    }

    public void EnableAll()
    {
      SetAll(true);
    }

    public void DisableAll()
    {
      SetAll(false);
    }

    /// <summary>
    /// Assigning Spaced here switches every operator string between the padded and compact forms,
    /// so DisableAll also produces the compact operators.
    /// </summary>
    private void SetAll(bool value)
    {
      UseBrackets = value;
      Spaced = value;
      UseQualifiers = value;
      UseAliases = value;
    }
  }
}
