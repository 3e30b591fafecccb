/*
 * A DbParameterCollection backed by a list of DbParameterBase, kept in insertion order. Members
 * that take an object use a direct cast, so any other parameter type throws InvalidCastException.
 * The exception is AddRange, which silently skips such items. Name lookups compare ParameterName
 * with case-sensitive, ordinal string equality.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace Devart.Common.Entity
{
  internal class ParameterCollection : DbParameterCollection
  {
    public void AddParameter(DbParameterBase parameter)
    {
      this.parameters.Add(parameter);
    }
    
    public void AddParameters(IEnumerable<DbParameterBase> parameters)
    {
      this.parameters.AddRange(parameters);
    }

    /// <summary>
    /// Returns the new item's index, which is the last position in the list.
    /// </summary>
    public override int Add(object value)
    {
      var parameter = (DbParameterBase)value;
      this.AddParameter(parameter);
      return this.parameters.Count - 1;
    }

    public override void AddRange(Array values)
    {
      // OfType drops elements that are not DbParameterBase without raising an error.
      this.parameters.AddRange(values.OfType<DbParameterBase>());
    }

    public override void Clear()
    {
      this.parameters.Clear();
    }

    public override bool Contains(string value)
    {
      return this.parameters.Any(it => it.ParameterName == value);
    }

    public override bool Contains(object value)
    {
      var parameter = (DbParameterBase)value;
      return this.parameters.Contains(parameter);
    }

    public override void CopyTo(Array array, int index)
    {
      // Copies a snapshot array of all parameters into the target array, starting at index.
      Array.Copy(this.parameters.ToArray(), 0, array, index, this.parameters.Count);
    }

    public override int Count
    {
      get {return this.parameters.Count;}
    }

    public override System.Collections.IEnumerator GetEnumerator()
    {
      return this.parameters.GetEnumerator();
    }

    protected override DbParameter GetParameter(string parameterName)
    {
      // Single throws when no parameter has the name, and also when two or more share it.
      return this.parameters.Single(it => it.ParameterName == parameterName);
    }

    protected override DbParameter GetParameter(int index)
    {
      return this.parameters[index];
    }

    /// <summary>
    /// Returns -1 when the name is absent.
    /// </summary>
    public override int IndexOf(string parameterName)
    {
      return this.parameters.FindIndex(it => it.ParameterName == parameterName);
    }

    public override int IndexOf(object value)
    {
      var parameter = (DbParameterBase)value;
      return this.parameters.IndexOf(parameter);
    }

    public override void Insert(int index, object value)
    {
      var parameter = (DbParameterBase)value;
      this.parameters.Insert(index, parameter);
    }

    public override bool IsFixedSize
    {
      get {return false;}
    }

    public override bool IsReadOnly
    {
      get {return false;}
    }

    public override bool IsSynchronized
    {
      get {return false;}
    }

    public override void Remove(object value)
    {
      var parameter = (DbParameterBase)value;
      this.parameters.Remove(parameter);
    }

    public override void RemoveAt(string parameterName)
    {
      // A missing name gives index -1, so List.RemoveAt throws ArgumentOutOfRangeException.
      this.parameters.RemoveAt(this.IndexOf(parameterName));
    }

    public override void RemoveAt(int index)
    {
      this.parameters.RemoveAt(index);
    }

    protected override void SetParameter(string parameterName, DbParameter value)
    {
      var parameter = (DbParameterBase)value;
      // Replaces by name; as with RemoveAt(string), an unknown name gives index -1 and throws.
      this.parameters[this.IndexOf(parameterName)] = parameter;
    }

    protected override void SetParameter(int index, DbParameter value)
    {
      var parameter = (DbParameterBase)value;
      this.parameters[index] = parameter;
    }

    public override object SyncRoot
    {
      get {return this.syncRoot;}
    }

    private readonly List<DbParameterBase> parameters = new List<DbParameterBase>();
    /// <summary>
    /// Private object handed out through SyncRoot; the collection itself does no locking.
    /// </summary>
    private object syncRoot = new object();
  }
}
