using System.Data.Entity.Core.Metadata.Edm;

namespace Devart.Common.Entity
{
  internal static class FunctionFlagReader
  {
    /// <summary>
    /// True when the function carries the built-in attribute as read by EdmFacetReader.
    /// </summary>
    public static bool IsBuiltIn(EdmFunction function)
    {
      return EdmFacetReader.HasBuiltInAttribute(function);
    }
  }
}
