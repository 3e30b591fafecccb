/*
 * Groups four option objects for generation: deletion, schema, validation and extension settings.
 * The constructor creates all four eagerly, and the setters are private, so the references never
 * change after construction and are never null in this code. Callers change settings by mutating
 * the nested objects, e.g. DeleteOptions.Behaviour, rather than by swapping them.
 */
using System.Diagnostics;

namespace Devart.Common.Entity
{
  internal class GenerationOptions
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DeleteDatabaseOptions _deleteOptions;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private SchemaOptions _schemaOptions;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ValidationOptions _validationOptions;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ExtensionOptions _extensionOptions;

    /// <summary>
    /// Creating every child here means callers need no null checks before reaching through these
    /// properties.
    /// </summary>
    internal GenerationOptions()
    {
      DeleteOptions = new DeleteDatabaseOptions();
      SchemaOptions = new SchemaOptions();
      ValidationOptions = new ValidationOptions();
      ExtensionOptions = new ExtensionOptions();
    }

    public DeleteDatabaseOptions DeleteOptions
    {
      get { return _deleteOptions; }
      private set { _deleteOptions = value; }
    }

    public SchemaOptions SchemaOptions
    {
      get { return _schemaOptions; }
      private set { _schemaOptions = value; }
    }

    public ValidationOptions ValidationOptions
    {
      get { return _validationOptions; }
      private set { _validationOptions = value; }
    }

    public ExtensionOptions ExtensionOptions
    {
      get { return _extensionOptions; }
      private set { _extensionOptions = value; }
    }
  }
}
