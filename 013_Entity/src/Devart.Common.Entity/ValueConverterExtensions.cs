/*
 * Finds a property's value converter: the one set on the property, else the Converter of the first
 * annotation holding a BaseTypeMapping, else null. HasValueConverter reports whether that search
 * finds one.
 */
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Devart.Common.Entity
{
  internal static class ValueConverterExtensions
  {
    public static bool HasValueConverter(this IProperty property)
    {
      return property.FindValueConverter() != null;
    }
    public static ValueConverter FindValueConverter(this IProperty property)
    {
      ValueConverter result = property.GetValueConverter();
      if (result == null)
      {
        var mapping = (BaseTypeMapping)property.GetAnnotations().FirstOrDefault(it => it.Value is BaseTypeMapping)?.Value;
        result = mapping?.Converter;
      }
      return result;
    }
  }
}
