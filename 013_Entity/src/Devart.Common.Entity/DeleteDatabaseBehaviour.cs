/*
 * Lists deletion scopes, from model objects only up to the whole database.
 */
using System.ComponentModel;

namespace Devart.Common.Entity
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  public enum DeleteDatabaseBehaviour
  {
    ModelObjectsOnly,
    AllSchemaObjects,
    Schema,
    Database
  }
}
