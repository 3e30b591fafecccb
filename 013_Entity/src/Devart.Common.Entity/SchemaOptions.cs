/*
 * Holds an optional schema name, null until a caller sets it.
 */
using System.Diagnostics;

namespace Devart.Common.Entity
{
  internal class SchemaOptions
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _schemaName;

    internal SchemaOptions()
    {
    }

    public string SchemaName
    {
      get { return _schemaName; }
      set { _schemaName = value; }
    }
  }
}
