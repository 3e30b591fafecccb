/*
 * Maps QuickBooks identifiers between object arrays and SQL text for Visual Studio's data tools.
 * The resolver sizes an array by object type and right-aligns the parts it is given. The converter
 * quotes and joins parts into text. It also splits text back into parts and passes them through
 * the resolver, so the array has the length the type requires.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.VisualStudio.Data;

namespace Devart.Data.QuickBooks.Vs.DDEX
{
	// QuickBooks has no catalogs or schemas: a table is named by its name, a column by its table and name.
	internal class QuickBooksDataObjectIdentifierResolver : DataObjectIdentifierResolver
	{
		private readonly DataConnection connection;

		public QuickBooksDataObjectIdentifierResolver(DataConnection connection)
		{
			this.connection = connection;
		}

		internal static int GetLength(string typeName)
		{
			switch (typeName)
			{
				// The empty type name is the root object, which has no identifier parts.
				case "": return 0;
				case "Table": return 1;
				case "Column": return 2;
				default: throw new ArgumentException("Unknown object type '" + typeName + "'.");
			}
		}

		public override object[] ExpandIdentifier(string typeName, object[] partialIdentifier)
		{
			object[] identifier = new object[GetLength(typeName)];
			if (partialIdentifier != null)
				Array.Copy(partialIdentifier, 0, identifier, identifier.Length - Math.Min(identifier.Length, partialIdentifier.Length), Math.Min(identifier.Length, partialIdentifier.Length));
			return identifier;
		}

		public override object[] ContractIdentifier(string typeName, object[] fullIdentifier)
		{
			// Uses the same sizing, so a full identifier of the right length comes back unchanged.
			return ExpandIdentifier(typeName, fullIdentifier);
		}
	}

	// Identifiers as SQL text: Invoice.Id, "SalesCustom1_Crew #" (double quotes where a part is not a plain name).
	internal class QuickBooksDataObjectIdentifierConverter : DataObjectIdentifierConverter
	{
		private readonly DataConnection connection;

		public QuickBooksDataObjectIdentifierConverter(DataConnection connection)
		{
			this.connection = connection;
		}

		public override string ConvertToString(string typeName, object[] identifier)
		{
			List<string> parts = new List<string>();
			// Null parts, such as the empty leading slot from ExpandIdentifier, are left out of
			// the text.
			foreach (object part in identifier)
				if (part != null)
					parts.Add(SqlShimUtils.QuoteIfNeed(part.ToString()));
			return string.Join(".", parts);
		}

		public override object[] ConvertToArray(string typeName, string identifier)
		{
			List<object> parts = new List<object>();
			StringBuilder part = new StringBuilder();
			// Holds the awaited closing character while inside a quoted part, '\0' outside one.
			char close = '\0';
			for (int i = 0; i < identifier.Length; i++)
			{
				char c = identifier[i];
				if (close != '\0')
				{
					if (c != close)
						part.Append(c);
					else if (close == '"' && i + 1 < identifier.Length && identifier[i + 1] == '"')
						part.Append(identifier[++i]);
					else
						close = '\0';
				}
				else if (c == '"' || c == '[')
					close = c == '"' ? '"' : ']';
				else if (c == '.')
				{
					parts.Add(part.ToString());
					part.Length = 0;
				}
				else
					part.Append(c);
			}
			// The last part is always added, so empty text gives [""] and a trailing dot gives an
			// empty final part.
			parts.Add(part.ToString());
			return new QuickBooksDataObjectIdentifierResolver(connection).ExpandIdentifier(typeName, parts.ToArray());
		}
	}
}
