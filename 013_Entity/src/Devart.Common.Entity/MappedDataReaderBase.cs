/*
 * Wraps a DbDataReader and passes most calls straight through to it, while subclasses supply
 * mapped values through GetRawValue and tables through CreateTable. A per-column list of
 * IPrimitiveTypeMapping sets the reported field types and the column types used by ToDataTable.
 * NextResult clears that list, so later result sets report the inner reader's own types. Read adds
 * one synthetic row when the inner reader returns no rows but reports affected records, and
 * GetInt32(0) returns that count on that row. Dispose disposes and drops the inner reader, after
 * which IsClosed reports true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

namespace Devart.Common.Entity
{
  [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
  internal abstract class MappedDataReaderBase : DbDataReader
  {
    /// <summary>
    /// The wrapped reader; it becomes null after Dispose, which IsClosed and RecordsAffected check.
    /// </summary>
    protected DbDataReader innerReader;
    /// <summary>
    /// One mapping per column ordinal. Entries may be null, and the whole list is null after
    /// NextResult or Dispose.
    /// </summary>
    protected List<IPrimitiveTypeMapping> columnMappings;

    protected abstract object GetRawValue(int ordinal);
    protected abstract DbDataTable CreateTable();

    /// <summary>
    /// Private, so subclasses must use the constructor that takes a reader.
    /// </summary>
    private MappedDataReaderBase()
    {
    }

    /// <summary>
    /// Throws for a null reader. A null mapping list is accepted and makes GetFieldType fall back
    /// to the inner reader.
    /// </summary>
    protected MappedDataReaderBase(DbDataReader reader, List<IPrimitiveTypeMapping> typeMappings)
    {
      Guard.ThrowIfNull(reader, "reader");
      this.innerReader = reader;
      this.columnMappings = typeMappings;
    }

    #region Helper methods
    internal List<IPrimitiveTypeMapping> GetColumnMappings()
    {
      return this.columnMappings;
    }

    /// <summary>
    /// Returns the inner reader's value, bypassing the subclass's GetRawValue mapping.
    /// </summary>
    internal object GetUnmappedValue(int ordinal)
    {
      return this.innerReader.GetValue(ordinal);
    }
    #endregion

    #region DbDataReader implementation

    /// <summary>
    /// Skips the inner Close when already closed, which also covers a disposed wrapper whose inner
    /// reference is null.
    /// </summary>
    public override void Close()
    {
      if (!this.IsClosed)
        this.innerReader.Close();
    }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override bool GetBoolean(int ordinal) { return this.innerReader.GetBoolean(ordinal); }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override byte GetByte(int ordinal) { return this.innerReader.GetByte(ordinal); }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
    {
      return this.innerReader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
    }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override char GetChar(int ordinal) { return this.innerReader.GetChar(ordinal); }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
    {
      return this.innerReader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
    }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override string GetDataTypeName(int ordinal) { return this.innerReader.GetDataTypeName(ordinal); }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override DateTime GetDateTime(int ordinal) { return this.innerReader.GetDateTime(ordinal); }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override decimal GetDecimal(int ordinal) { return this.innerReader.GetDecimal(ordinal); }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override double GetDouble(int ordinal) { return this.innerReader.GetDouble(ordinal); }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override IEnumerator GetEnumerator() { return ((IEnumerable)this.innerReader).GetEnumerator(); }

    /// <summary>
    /// Reports the mapped CLR type when a mapping exists for the ordinal, otherwise the inner
    /// reader's type.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override Type GetFieldType(int ordinal) { return this.GetTypeMapping(ordinal); }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override float GetFloat(int ordinal) { return this.innerReader.GetFloat(ordinal); }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override Guid GetGuid(int ordinal) { return this.innerReader.GetGuid(ordinal); }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override short GetInt16(int ordinal) { return this.innerReader.GetInt16(ordinal); }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override int GetInt32(int ordinal)
    {
      // On the synthetic row added by Read, column 0 yields RecordsAffected. For example, an
      // update with no result rows and 3 affected records reads as one row whose GetInt32(0) is 3.
      if (ordinal == 0 && this.read.GetValueOrDefault())
        return this.RecordsAffected;
      else 
        return this.innerReader.GetInt32(ordinal);
    }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override long GetInt64(int ordinal) { return this.innerReader.GetInt64(ordinal); }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override string GetName(int ordinal) { return this.innerReader.GetName(ordinal); }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override int GetOrdinal(string name) { return this.innerReader.GetOrdinal(name); }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override DataTable GetSchemaTable() { return this.innerReader.GetSchemaTable(); }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override string GetString(int ordinal) { return this.innerReader.GetString(ordinal); }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override object GetValue(int ordinal)
    {
      // Values go through GetRawValue, while the two indexers return the inner reader's value
      // without mapping.
      return GetRawValue(ordinal);
    }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override int GetValues(object[] values)
    {
      // Copies at most FieldCount values: a 10-element array on a 4-column row gets 4 values and
      // the call returns 4, while a shorter array limits the count instead.
      int count = values.Length;
      if (count > this.innerReader.FieldCount)
        count = this.innerReader.FieldCount;

      for (int ordinal = 0; ordinal < count; ordinal++)
        values[ordinal] = this.GetRawValue(ordinal);

      return count;
    }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override bool IsDBNull(int ordinal) { return this.innerReader.IsDBNull(ordinal); }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override bool NextResult()
    {
      // The mappings describe only the current result set, so they are dropped before moving on.
      this.columnMappings = null;
      return this.innerReader.NextResult();
    }

    /// <summary>
    /// Null until the first Read; true only while the synthetic affected-records row is current,
    /// false otherwise.
    /// </summary>
    private bool? read = null;
    /// <summary>
    /// Starts at -1. Read decrements it and stops only when it was positive, so at -1 it never
    /// limits reading.
    /// </summary>
    private int rowsCount = -1;
    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override bool Read()
    {
      // On the first call, a real first row leaves read false. With no rows, read becomes true
      // exactly when RecordsAffected is above zero, and that value is returned.
      if (!read.HasValue)
      {
        bool result = this.innerReader.Read();
        if (result)
        {
          read = false;
          return true;
        }
        else
        {
          read = RecordsAffected > 0;
          return read.Value;
        }
      }
      else
      {
        // Any later call leaves the synthetic-row state and then reads on from the inner reader.
        read = false;
        if (rowsCount > 0)
        {
          rowsCount--;
          if (rowsCount == 0)
            return false;
        }

        return this.innerReader.Read();
      }
    }
    
    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override object this[string name] { get { return this.innerReader[name]; } }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override object this[int ordinal] { get { return this.innerReader[ordinal]; } }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override int Depth
    {
      get { return this.innerReader.Depth; }
    }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override int FieldCount
    {
      get { return this.innerReader.FieldCount; }
    }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override bool HasRows
    {
      get { return this.innerReader.HasRows; }
    }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override bool IsClosed
    {
      // A null inner reader counts as closed, which is the state after Dispose.
      get { return (this.innerReader == null) || this.innerReader.IsClosed; }
    }

    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    public override int RecordsAffected
    {
      // Returns -1 once the inner reader is gone.
      get { return (this.innerReader != null) ? this.innerReader.RecordsAffected : -1; }
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
      // The inner reader is disposed once; clearing the references makes repeat calls skip this
      // block.
      if (disposing && (this.innerReader != null))
      {
        this.innerReader.Dispose();
        this.innerReader = null;
        this.columnMappings = null;
      }
    }
    #endregion

    /// <summary>
    /// Indexes the mapping list by ordinal. A null list or a null entry falls back to the inner
    /// reader's field type.
    /// </summary>
    private Type GetTypeMapping(int ordinal)
    {
      if (this.columnMappings != null)
      {
        IPrimitiveTypeMapping mapping = this.columnMappings[ordinal];
        if (mapping != null)
          return ClrTypeHelper.ToClrType(mapping.GetPrimitiveTypeKind());
      }
      return this.innerReader.GetFieldType(ordinal);
    }

    /// <summary>
    /// Builds the columns first and then the rows, consuming the remaining rows of the current
    /// result set. It needs the mappings, so calling it after NextResult throws.
    /// </summary>
    public DbDataTable ToDataTable()
    {
      DbDataTable result = CreateTable();
      UpdateSchemaData(result);
      UpdateSchemaRows(result);
      return result;
    }

    /// <summary>
    /// Throws when there are no columns, no mappings, a mismatch between column and mapping counts,
    /// or a null mapping for any column. For example, 3 columns with 2 mappings gives '2 mapped
    /// columns expected, but 3 found.'
    /// </summary>
    private void UpdateSchemaData(DbDataTable dataTable)
    {
      // Check the arguments
      if (this.FieldCount == 0)
        throw new InvalidOperationException("Empty column list.");
      if (this.columnMappings == null)
        throw new InvalidOperationException("Empty type mappings.");
      if (this.FieldCount != this.columnMappings.Count)
        throw new InvalidOperationException(
          string.Format("{0} mapped columns expected, but {1} found.", this.columnMappings.Count, this.FieldCount));

      // setup a schema table
      for (int ordinal = 0; ordinal < this.FieldCount; ordinal++)
      {
        // Each column is named from the inner reader and typed from the mapping's primitive kind
        // through ClrTypeHelper.
        DataColumn dataColumn = dataTable.Columns.Add(this.GetName(ordinal));
        IPrimitiveTypeMapping dataMapping = this.columnMappings[ordinal];
        if (dataMapping == null)
          throw new InvalidOperationException("Undefined column mapping.");
        dataColumn.DataType = ClrTypeHelper.ToClrType(dataMapping.GetPrimitiveTypeKind());
      }
    }

    private void UpdateSchemaRows(DbDataTable dataTable)
    {
      // HasRows comes from the inner reader, so a result with no rows yields an empty table even
      // when Read would report the synthetic affected-records row.
      if (!HasRows)
        return;

      while (this.Read())
      {
        DataRow dataRow = dataTable.NewRow();
        for (int ordinal = 0; ordinal < this.FieldCount; ordinal++)
        {
          // Rows take mapped values through GetRawValue, matching the mapped column types set by
          // UpdateSchemaData.
          object value = GetRawValue(ordinal);
          dataRow[ordinal] = value;
        }
        dataTable.Rows.Add(dataRow);
      }
    }

    #region extensibility
    /// <summary>
    /// Unwraps Nullable&lt;T&gt; first so int? is served like int, then dispatches to a typed
    /// getter. A type not listed here goes to the inner reader's GetFieldValue.
    /// </summary>
    public override T GetFieldValue<T>(int ordinal)
    {
      Type fieldType = ClrTypeHelper.UnwrapNullable(typeof(T));

      if (fieldType == typeof(string))
        return (T)(object)GetString(ordinal);
      // Goes through this class's GetInt32, so on the synthetic row column 0 yields the affected
      // count here too.
      if (fieldType == typeof(int))
        return (T)(object)GetInt32(ordinal);
      if (fieldType == typeof(long))
        return (T)(object)GetInt64(ordinal);
      if (fieldType == typeof(short))
        return (T)(object)GetInt16(ordinal);
      // The sbyte, ushort, uint and ulong cases all read the column as Int64 and then cast to the
      // requested type.
      if (fieldType == typeof(sbyte))
        return (T)(object)(sbyte)GetInt64(ordinal);

      if (fieldType == typeof(decimal))
        return (T)(object)GetDecimal(ordinal);
      if (fieldType == typeof(double))
        return (T)(object)GetDouble(ordinal);
      if (fieldType == typeof(float))
        return (T)(object)GetFloat(ordinal);

      if (fieldType == typeof(DateTime))
        return (T)(object)GetDateTime(ordinal);
      if (fieldType == typeof(DateTimeOffset))
        return (T)(object)GetDateTimeOffsetValue(ordinal);
      if (fieldType == typeof(TimeSpan))
        return (T)(object)GetTimeSpanValue(ordinal);

      if (fieldType == typeof(Guid))
        return (T)(object)GetGuid(ordinal);
      if (fieldType == typeof(bool))
        return (T)(object)GetBoolean(ordinal);
      if (fieldType == typeof(byte[]))
        return (T)(object)GetBytesValue(ordinal);

      if (fieldType == typeof(byte))
        return (T)(object)GetByte(ordinal);
      if (fieldType == typeof(ushort))
        return (T)(object)(ushort)GetInt64(ordinal);
      if (fieldType == typeof(uint))
        return (T)(object)(uint)GetInt64(ordinal);
      if (fieldType == typeof(ulong))
        return (T)(object)(ulong)GetInt64(ordinal);
      if (fieldType == typeof(char))
        return (T)(object)GetChar(ordinal);
      // Enums are built from the column's Int64 value with Enum.ToObject.
      if (ClrTypeHelper.IsEnumType(fieldType))
      {
        return (T)Enum.ToObject(fieldType, GetInt64(ordinal));
      }

      return this.innerReader.GetFieldValue<T>(ordinal);
    }

    /// <summary>
    /// A Guid value is turned into its 16-byte array; any other value is cast to byte[], which
    /// throws for non-array values.
    /// </summary>
    protected virtual byte[] GetBytesValue(int ordinal)
    {
      object value = GetValue(ordinal);
      if (value is Guid)
      {
        return ((Guid)value).ToByteArray();
      }
      else
        return (byte[])value;
    }

    protected virtual TimeSpan GetTimeSpanValue(int ordinal)
    {
      // Parses the column's string form; TimeSpan.Parse throws FormatException for text it cannot
      // read.
      string value = GetString(ordinal);
      return TimeSpan.Parse(value);
    }

    protected virtual DateTimeOffset GetDateTimeOffsetValue(int ordinal)
    {
      // Parses the column text with DateTimeOffset.Parse, which uses the current culture's
      // formats.
      string value = GetString(ordinal);
      return DateTimeOffset.Parse(value);
    }
    #endregion
  }
}
