using System.Data.Entity.Core.Metadata.Edm;

namespace Devart.Common.Entity
{
  internal static class FunctionFlagReader
  {
    public static bool a(EdmFunction function)
    {
      return EdmFacetReader.HasBuiltInAttribute(function);
    }
  }
}
