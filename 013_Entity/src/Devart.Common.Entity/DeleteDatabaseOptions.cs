/*
 * Holds how database deletion behaves, defaulting to ModelObjectsOnly.
 */
using System.Diagnostics;

namespace Devart.Common.Entity
{
  internal class DeleteDatabaseOptions
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DeleteDatabaseBehaviour _behaviour;

    /// <summary>
    /// The constructor is internal, so only this assembly creates instances, as GenerationOptions
    /// does.
    /// </summary>
    internal DeleteDatabaseOptions()
    {
      Behaviour = DeleteDatabaseBehaviour.ModelObjectsOnly;
    }

    public DeleteDatabaseBehaviour Behaviour
    {
      get { return _behaviour; }
      set { _behaviour = value; }
    }
  }
}
