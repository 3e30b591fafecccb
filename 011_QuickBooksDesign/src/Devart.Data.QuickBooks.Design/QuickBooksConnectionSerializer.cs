/*
 * Connection serializer that reports QuickBooksConnection as its serialized type.
 */
using System;
using Devart.Common.Design;

namespace Devart.Data.QuickBooks.Design
{
  public class QuickBooksConnectionSerializer : DbConnectionSerializer
  {
    protected override Type GetSerializedType()
    {
      return typeof(QuickBooksConnection);
    }
  }
}
