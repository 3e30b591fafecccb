/*
 * A list-backed parameter collection. Every add, insert and set casts to QuickBooksParameter, so a
 * parameter of another type throws InvalidCastException. All name-based access goes through
 * IndexOf(string). An unknown name gives -1, so the name indexer, GetParameter, SetParameter and
 * RemoveAt(string) throw ArgumentOutOfRangeException instead of returning null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace Devart.Data.QuickBooks
{
	public sealed class QuickBooksParameterCollection : DbParameterCollection
	{
		private readonly List<QuickBooksParameter> items = new List<QuickBooksParameter>();

		public new QuickBooksParameter this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; }
		}

		public new QuickBooksParameter this[string parameterName]
		{
			get { return items[IndexOf(parameterName)]; }
			set { items[IndexOf(parameterName)] = value; }
		}

		public override int Count
		{
			get { return items.Count; }
		}

		public override object SyncRoot
		{
			get { return ((ICollection)items).SyncRoot; }
		}

		public QuickBooksParameter Add(QuickBooksParameter value)
		{
			items.Add(value);
			return value;
		}

		public QuickBooksParameter AddWithValue(string parameterName, object value)
		{
			return Add(new QuickBooksParameter(parameterName, value));
		}

		public override int Add(object value)
		{
			items.Add((QuickBooksParameter)value);
			// Returns the new item's position: with two items stored, the third Add returns 2.
			return items.Count - 1;
		}

		public override void AddRange(Array values)
		{
			// Elements are added one at a time; if a later element fails its cast, the earlier
			// ones stay added.
			foreach (object value in values)
				Add(value);
		}

		public override void Clear()
		{
			items.Clear();
		}

		public override bool Contains(object value)
		{
			// A value that is not a QuickBooksParameter is searched for as null.
			return items.Contains(value as QuickBooksParameter);
		}

		public override bool Contains(string value)
		{
			return IndexOf(value) >= 0;
		}

		public override void CopyTo(Array array, int index)
		{
			((ICollection)items).CopyTo(array, index);
		}

		public override IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}

		public override int IndexOf(object value)
		{
			return items.IndexOf(value as QuickBooksParameter);
		}

		// Names are compared without their prefix: ":p", "@p" and "p" are one parameter.
		public override int IndexOf(string parameterName)
		{
			// All leading ':' and '@' characters are trimmed, so "::@id" looks up "id".
			string name = parameterName.TrimStart(':', '@');
			// Comparison ignores case, and FindIndex returns the first match, so names differing
			// only in prefix or case all resolve to the earliest entry.
			return items.FindIndex(p => string.Equals(p.ParameterName.TrimStart(':', '@'), name, StringComparison.OrdinalIgnoreCase));
		}

		public override void Insert(int index, object value)
		{
			items.Insert(index, (QuickBooksParameter)value);
		}

		public override void Remove(object value)
		{
			items.Remove((QuickBooksParameter)value);
		}

		public override void RemoveAt(int index)
		{
			items.RemoveAt(index);
		}

		public override void RemoveAt(string parameterName)
		{
			items.RemoveAt(IndexOf(parameterName));
		}

		protected override DbParameter GetParameter(int index)
		{
			return items[index];
		}

		protected override DbParameter GetParameter(string parameterName)
		{
			return items[IndexOf(parameterName)];
		}

		protected override void SetParameter(int index, DbParameter value)
		{
			items[index] = (QuickBooksParameter)value;
		}

		protected override void SetParameter(string parameterName, DbParameter value)
		{
			items[IndexOf(parameterName)] = (QuickBooksParameter)value;
		}
	}
}
