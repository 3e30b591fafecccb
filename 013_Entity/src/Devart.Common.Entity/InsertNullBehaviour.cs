/*
 * Insert options for null values; Omit is explicitly given the value 3.
 */
using System.ComponentModel;

namespace Devart.Common.Entity
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  public enum InsertNullBehaviour
  {
    InsertNull,
    Omit = 3
  }
}
