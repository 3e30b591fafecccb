/*
 * Result reader for QuickBooks commands. It passes raw column values from the wrapped reader to
 * MappedDataReaderBase, and passes null as the base constructor's second argument.
 */
namespace Devart.Common.Entity
{
  using System;
  using System.Collections.Generic;
  using System.Data.Common;
  using System.Data;

  using Devart.Data.QuickBooks;

  using Devart.Common;

  internal class QuickBooksDataReader : MappedDataReaderBase
  {
    public QuickBooksDataReader(DbDataReader reader)
      : base(reader, null)
    {
    }

    protected override object GetRawValue(int ordinal)
    {
      // A database null is returned as DBNull.Value without calling GetValue.
      if(innerReader.IsDBNull(ordinal))
        return DBNull.Value;
      return innerReader.GetValue(ordinal);
    }

    /// <summary>
    /// This reader does not support table creation and always throws NotSupportedException.
    /// </summary>
    protected override DbDataTable CreateTable()
    {
      throw new System.NotSupportedException();
    }
  }
}
