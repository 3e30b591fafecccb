/*
 * Collects schema and table names into a schema-to-tables map and turns them into a SQL WHERE
 * fragment for catalog queries. BuildWhereClause emits one parenthesized group per schema, joined
 * with OR. Each group compares the schema column, and optionally the table column, to literals
 * after case adjustment and quote doubling. Subclasses supply the current-schema expression and
 * may change the case preference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Devart.Common.Entity
{
	internal abstract class SchemaFilter
	{
		#region Fields

		/// <summary>
		/// Sentinel key compared by value in BuildWhereClause; for this entry, GetSchemaValue's
		/// expression replaces a quoted literal.
		/// </summary>
		public static string CurrentSchemaMarker = "Current SCHEMA {C353AD3D-7207-416E-A4C4-7FE3BEE0E887}";
		private bool m_isCollecting;
		private Dictionary<string, List<string>> m_selection = new Dictionary<string, List<string>>();
		/// <summary>
		/// When false, no schema comparison is emitted and only the table conditions remain.
		/// </summary>
		protected bool IncludeSchemaInFilter = true;

		#endregion

		#region Constructors

		protected SchemaFilter()
		{
			IsCollecting = true;
		}

		#endregion

		#region Methods

		internal abstract string GetSchemaValue();

		/// <summary>
		/// Each name gets its own empty table list. Dictionary.Add throws on a name already
		/// present, including on a second AddDefaultSchema call.
		/// </summary>
		public void AddSchemaNames(List<string> p_schemaNames)
		{
			IsCollecting = false;
			var empty = new List<string>();
			foreach (var schemaName in p_schemaNames)
			{
				m_selection.Add(schemaName, new List<string>(empty));
			}
		}

		/// <summary>
		/// A null schema is stored under string.Empty, and duplicate table names are ignored. The
		/// ProviderContext and MagentoNaming checks can swap the table name before it is stored.
		/// </summary>
		public void AddFilter(string p_schemaName, string p_tableName)
		{
			IsCollecting = false;
			if (ProviderContext.b().c() && MagentoNaming.b() && p_tableName == MagentoNaming.h)
			{
				p_tableName = MagentoNaming.i;
			}
			if (p_schemaName == null)
			{
				p_schemaName = string.Empty;
			}

			if (!m_selection.Keys.Contains(p_schemaName))
			{
				m_selection.Add(p_schemaName, new List<string>());
			}

			var tables = m_selection[p_schemaName];
			if (!tables.Contains(p_tableName))
			{
				tables.Add(p_tableName);
			}
		}

		public void AddDefaultSchema()
		{
			AddSchemaNames(new List<string>() { CurrentSchemaMarker });
		}

		public string BuildWhereClause(string p_schemaColumn)
		{
			return BuildWhereClause(p_schemaColumn, null);
		}

		/// <summary>
		/// Example: schema A with [x] and schema B with [x, y] give ((s = 'A' AND t = 'x') OR (s =
		/// 'B' AND t IN ('x', then ProviderContext's separator, then 'y'))), with names passed
		/// through CheckCase. Without a table column, each group holds only the schema test. With
		/// no schemas, the result is empty.
		/// </summary>
		public string BuildWhereClause(string p_schemaColumn, string p_tableColumn)
		{
			var builder = new StringBuilder();
			var first = true;
			var schemaNames = m_selection.Keys.ToList();
			var isSchemaFilterComposite = schemaNames.Count > 1;

			if (isSchemaFilterComposite)
			{
				builder.Append("(");
			}

			foreach (var schemaName in schemaNames)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append("\n    OR ");
				}

				builder.Append("(");

				if (IncludeSchemaInFilter)
				{
					if (schemaName == CurrentSchemaMarker)
					{
						builder.AppendFormat("{0} = {1}", p_schemaColumn, GetSchemaValue());
					}
					else
					{
						var schemaIdent = EscapeLiteral(CheckCase(schemaName));
						builder.AppendFormat("{0} = '{1}'", p_schemaColumn, schemaIdent);
					}
					if (p_tableColumn != null)
					{
						builder.Append(" AND ");
					}
				}

				if (p_tableColumn != null)
				{
					var tables = m_selection[schemaName];

					if (tables.Count == 1)
					{
						var tableName = tables[0];
						var tableIdent = EscapeLiteral(CheckCase(tableName));
						builder.AppendFormat("{0} = '{1}'", p_tableColumn, tableIdent);
					}
					else
					{
						builder.AppendFormat("{0} IN (", p_tableColumn);

						var tableFirst = true;
						foreach (var table in tables)
						{
							var tableIdent = EscapeLiteral(CheckCase(table));

							if (tableFirst)
							{
								tableFirst = false;
							}
							else
							{
								builder.Append(ProviderContext.f().f());
							}

							builder.AppendFormat("'{0}'", tableIdent);
						}

						builder.Append(")");
					}
				}

				builder.Append(")");
			}

			if (isSchemaFilterComposite)
			{
				builder.Append(")");
			}

			return builder.ToString();
		}

		/// <summary>
		/// Upper case wins if PrefersUpperCase is true. Otherwise the text stays unchanged unless
		/// ProviderContext.b().c() is true, in which case it is lowered if PrefersLowerCase is true
		/// and uppered if not. With the defaults, Orders becomes orders or stays Orders.
		/// </summary>
		private string CheckCase(string text)
		{
			if (PrefersUpperCase())
			{
				return text.ToUpperInvariant();
			}
			if (!ProviderContext.b().c())
			{
				return text;
			}
			if (PrefersLowerCase())
			{
				return text.ToLowerInvariant();
			}
			return text.ToUpperInvariant();
		}

		/// <summary>
		/// Doubles single quotes, so the name it's is emitted as 'it''s'.
		/// </summary>
		private static string EscapeLiteral(string text)
		{
			return text == null ? null : text.Replace("'", "''");
		}

		protected virtual bool PrefersLowerCase()
		{
			return true;
		}

		protected virtual bool PrefersUpperCase()
		{
			return false;
		}
		#endregion

		#region Properties

		/// <summary>
		/// True only from construction until the first AddFilter or AddSchemaNames call.
		/// </summary>
		public bool IsCollecting
		{
			get { return m_isCollecting; }
			private set { m_isCollecting = value; }
		}

		#endregion
	}
}
