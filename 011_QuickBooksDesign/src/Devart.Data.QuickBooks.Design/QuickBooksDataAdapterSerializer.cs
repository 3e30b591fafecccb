/*
 * Data adapter serializer that reports QuickBooksDataAdapter as its serialized type.
 */
using System;
using Devart.Common.Design;

namespace Devart.Data.QuickBooks.Design
{
  public class QuickBooksDataAdapterSerializer : DbDataAdapterSerializer
  {
    protected override Type GetSerializedType()
    {
      return typeof(QuickBooksDataAdapter);
    }
  }
}
