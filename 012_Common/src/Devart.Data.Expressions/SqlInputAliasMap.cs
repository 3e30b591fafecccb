/*
 * A lookup from SQL alias to SqlInput that ignores case by uppercasing every key with the current
 * culture. Register and RegisterAlias add entries. Dictionary.Add throws ArgumentException on a
 * duplicate, so registering "t" and then "T" fails. Unregister removes an input's alias and walks
 * nested select FROM clauses, join sides and union sides to remove their aliases as well.
 */
using System;
using System.Collections.Generic;
using Devart.Connectivity.Sql.Expressions;

namespace Devart.Data.Expressions
{
    internal sealed class SqlInputAliasMap
    {
        Dictionary<string, SqlInput> declarations = new Dictionary<string, SqlInput>();

        /// <summary>
        /// Inputs with a null or empty alias are skipped, so they can never be found by
        /// FindByAlias.
        /// </summary>
        internal void Register(SqlInput input)
        {
            if (!string.IsNullOrEmpty(input.Alias))
                declarations.Add(input.Alias.ToUpper(), input);
        }

        /// <summary>
        /// Adds an extra key for an input, independent of the input's own Alias.
        /// </summary>
        internal void RegisterAlias(string key, SqlInput input)
        {
            if (!string.IsNullOrEmpty(key))
                declarations.Add(key.ToUpper(), input);
        }

        /// <summary>
        /// Only aliases taken from input.Alias are removed, so keys added through RegisterAlias
        /// under another name stay. Removing an alias that is not present does nothing.
        /// </summary>
        internal void Unregister(SqlInput input)
        {
            if (!string.IsNullOrEmpty(input.Alias))
                declarations.Remove(input.Alias.ToUpper());

            switch (input.Type)
            {
                case SqlNodeType.Select:
                    SqlSelect select = (SqlSelect)input;
                    if (select.From != null)
                        Unregister(select.From);
                    break;
                case SqlNodeType.Join:
                    SqlJoin join = (SqlJoin)input;
                    Unregister(join.Left);
                    Unregister(join.Right);
                    break;
                case SqlNodeType.Union:
                    SqlUnion union = (SqlUnion)input;
                    Unregister(union.Left);
                    Unregister(union.Right);
                    break;
            }
        }

        /// <summary>
        /// Returns null when the alias is not registered. The lookup uppercases the name the same
        /// way as registration, so "t" finds "T".
        /// </summary>
        internal SqlInput FindByAlias(string name)
        {
            SqlInput ret;
            this.declarations.TryGetValue(name.ToUpper(), out ret);
            return ret;
        }
    }
}
