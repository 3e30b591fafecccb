/*
 * Implements DbParameterCollection over a plain List of DbParameterBase, so insertion order is
 * index order and every lookup by name scans the list. Members that take an object cast it to
 * DbParameterBase. No member takes a lock; SyncRoot only hands out a private object.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace Devart.Common.Entity
{
    internal class ParameterCollection : DbParameterCollection
    {
        private List<DbParameterBase> parameters = new List<DbParameterBase>();
        private object syncRoot = new object();

        public void AddParameter(DbParameterBase parameter) => this.parameters.Add(parameter);

        public void AddParameters(IEnumerable<DbParameterBase> values) => this.parameters.AddRange(values);

        /// <summary>
        /// The cast throws InvalidCastException for anything that is not a DbParameterBase. The
        /// returned index is the new last position, for example 2 after adding a third parameter.
        /// </summary>
        public override int Add(object value)
        {
            DbParameterBase parameter = (DbParameterBase) value;
            this.AddParameter(parameter);
            return this.parameters.Count - 1;
        }

        /// <summary>
        /// Unlike Add, OfType silently skips elements of any other type, so a mixed array adds only
        /// its DbParameterBase items.
        /// </summary>
        public override void AddRange(Array values) => this.parameters.AddRange(values.OfType<DbParameterBase>());

        public override void Clear() => this.parameters.Clear();

        /// <summary>
        /// Names are matched with ==, which is ordinal and case-sensitive. Nothing checks for
        /// duplicates on add, so the same name can appear more than once.
        /// </summary>
        public override bool Contains(string value) => this.parameters.Any<DbParameterBase>((Func<DbParameterBase, bool>) (parameter => parameter.ParameterName == value));

        public override bool Contains(object value)
        {
            DbParameterBase parameter = (DbParameterBase) value;
            return this.parameters.Contains(parameter);
        }

        public override void CopyTo(Array array, int index) => Array.Copy((Array)this.parameters.ToArray(), 0, array, index, this.parameters.Count);

        public override int Count => this.parameters.Count;

        public override System.Collections.IEnumerator GetEnumerator() => (System.Collections.IEnumerator)this.parameters.GetEnumerator();

        /// <summary>
        /// Single throws when no parameter has the name, and also when more than one does.
        /// </summary>
        protected override System.Data.Common.DbParameter GetParameter(string parameterName) => (System.Data.Common.DbParameter)this.parameters.Single<DbParameterBase>((Func<DbParameterBase, bool>)(parameter => parameter.ParameterName == parameterName));

        protected override System.Data.Common.DbParameter GetParameter(int index) => (System.Data.Common.DbParameter)this.parameters[index];

        /// <summary>
        /// When names repeat, only the first match's index is returned.
        /// </summary>
        public override int IndexOf(string parameterName) => this.parameters.FindIndex((Predicate<DbParameterBase>)(parameter => parameter.ParameterName == parameterName));

        public override int IndexOf(object value)
        {
            DbParameterBase parameter = (DbParameterBase) value;
            return this.parameters.IndexOf(parameter);
        }

        public override void Insert(int index, object value)
        {
            DbParameterBase parameter = (DbParameterBase) value;
            this.parameters.Insert(index, parameter);
        }

        public override bool IsFixedSize => false;

        public override bool IsReadOnly => false;

        public override bool IsSynchronized => false;

        public override void Remove(object value)
        {
            DbParameterBase parameter = (DbParameterBase) value;
            this.parameters.Remove(parameter);
        }

        /// <summary>
        /// IndexOf returns -1 for an unknown name, and List.RemoveAt(-1) then throws
        /// ArgumentOutOfRangeException. SetParameter by name behaves the same way through the list
        /// indexer.
        /// </summary>
        public override void RemoveAt(string parameterName) => this.parameters.RemoveAt(this.IndexOf(parameterName));

        public override void RemoveAt(int index) => this.parameters.RemoveAt(index);

        protected override void SetParameter(string parameterName, System.Data.Common.DbParameter value)
        {
            DbParameterBase parameter = (DbParameterBase) value;
            this.parameters[this.IndexOf(parameterName)] = parameter;
        }

        protected override void SetParameter(int index, System.Data.Common.DbParameter value)
        {
            DbParameterBase parameter = (DbParameterBase) value;
            this.parameters[index] = parameter;
        }

        public override object SyncRoot => this.syncRoot;
    }
}
