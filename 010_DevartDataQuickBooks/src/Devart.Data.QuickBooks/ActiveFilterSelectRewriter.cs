/*
 * Rewrites SELECT statements for a QuickBooks gateway in two passes and supplies the command that
 * runs them. The first pass, RewriteSelect, records in filterOnActive whether a plain single-table
 * query on a table with an active flag mentions an Active column in its WHERE. The second pass,
 * RewriteSelectWithActive, reads that flag and, if it is set, puts an Active IN (true, false) test
 * on the rewritten select. The flag is instance state, so the second pass depends on the first
 * having run on the same object.
 */
namespace Devart.Data.QuickBooks
{
    using Devart.Connectivity;
    using Devart.Connectivity.Sql;
    using Devart.Connectivity.Sql.Expressions;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Runtime.CompilerServices;

    internal sealed partial class ActiveFilterSelectRewriter : Devart.Connectivity.Sql.SelectExecutor<IQuickBooksGateway, DmlCommand>
    {
        /// <summary>
        /// Assigned only when RewriteSelect's condition holds, so otherwise it keeps its earlier
        /// value (false on a new instance).
        /// </summary>
        private bool filterOnActive;

        internal ActiveFilterSelectRewriter(IQuickBooksGateway gateway, Devart.Connectivity.Sql.Expressions.SqlUnion union, bool flag) : base(gateway, union, flag, null)
        {
        }

        internal ActiveFilterSelectRewriter(IQuickBooksGateway gateway, Devart.Connectivity.Sql.Expressions.SqlSelect select, bool flag) : base(gateway, select, flag, null)
        {
        }

        protected override Devart.Connectivity.Sql.Expressions.SqlSelect RewriteSelect(Devart.Connectivity.Sql.Expressions.SqlSelect select)
        {
            // SelectRewriter is called with false here and with true in the second pass; the
            // Active check below runs only when this call returns null.
            Devart.Connectivity.Sql.Expressions.SqlSelect selectTransform = SelectRewriter.RewriteSelect(base.GetSchema(), select, false);
            // FROM must be a single table node, and that table is cast to
            // RecurringTransactionTable to ask HasActiveFlag; joins and subqueries leave
            // filterOnActive untouched.
            if (selectTransform == null && (select.From != null) && (select.From.Type == Devart.Connectivity.Sql.Expressions.SqlNodeType.Table) && ((RecurringTransactionTable) base.GetSchema().GetTable(((Devart.Connectivity.Sql.Expressions.SqlTable) select.From).Name)).HasActiveFlag())
            {
                this.filterOnActive = ReferencesActiveColumn(select.Where);
            }
            return selectTransform;
        }

        protected override Devart.Connectivity.Sql.Expressions.SqlSelect RewriteSelectWithActive(Devart.Connectivity.Sql.Expressions.SqlSelect select)
        {
            Devart.Connectivity.Sql.Expressions.SqlSelect selectTransform = SelectRewriter.RewriteSelect(base.GetSchema(), select, true);
            if ((selectTransform != null) && this.filterOnActive)
            {
                SqlColumn column = new SqlColumn {
                    Name = "Active",
                    TableName = ((SqlTable) select.From).Name
                };
                SqlIn activeFilter = new SqlIn {
                    Argument = column,
                    Expressions = new List<Devart.Connectivity.Sql.Expressions.SqlNode>()
                };
                activeFilter.Expressions.Add(new SqlConstant(true));
                activeFilter.Expressions.Add(new SqlConstant(false));
                // The IN test becomes the entire WHERE of the rewritten select, so rows with
                // either Active value match.
                selectTransform.Where = activeFilter;
            }
            return selectTransform;
        }

        /// <summary>
        /// Binary nodes check both sides, while unary, LIKE, IN and BETWEEN nodes check only their
        /// argument, so a column inside an IN list or a BETWEEN bound is not found. The name test
        /// ignores letter case. Example: Name LIKE 'A%' AND Active = 1 descends into AND, misses on
        /// Name, then finds Active on the left of =. A null node gives false.
        /// </summary>
        private static bool ReferencesActiveColumn(Devart.Connectivity.Sql.Expressions.SqlNode node)
        {
            if (node == null)
            {
                return false;
            }
            if (node.Type == Devart.Connectivity.Sql.Expressions.SqlNodeType.Binary)
            {
                if (ReferencesActiveColumn(((Devart.Connectivity.Sql.Expressions.SqlBinary) node).Left) || ReferencesActiveColumn(((Devart.Connectivity.Sql.Expressions.SqlBinary) node).Right))
                {
                    return true;
                }
            }
            else if (node.Type == Devart.Connectivity.Sql.Expressions.SqlNodeType.Unary)
            {
                if (ReferencesActiveColumn(((Devart.Connectivity.Sql.Expressions.SqlUnary) node).Argument))
                {
                    return true;
                }
            }
            else if ((node.Type == Devart.Connectivity.Sql.Expressions.SqlNodeType.Like) && ReferencesActiveColumn(((Devart.Connectivity.Sql.Expressions.SqlLike) node).Argument))
            {
                return true;
            }
            if (node.Type == Devart.Connectivity.Sql.Expressions.SqlNodeType.In)
            {
                if (ReferencesActiveColumn(((Devart.Connectivity.Sql.Expressions.SqlIn) node).Argument))
                {
                    return true;
                }
            }
            else if ((node.Type == Devart.Connectivity.Sql.Expressions.SqlNodeType.Between) && ReferencesActiveColumn(((Devart.Connectivity.Sql.Expressions.SqlBetween) node).Argument))
            {
                return true;
            }
            if ((node.Type == Devart.Connectivity.Sql.Expressions.SqlNodeType.Column) && (((Devart.Connectivity.Sql.Expressions.SqlColumn) node).Name.ToLower() == "active"))
            {
                return true;
            }
            return false;
        }

        protected override Devart.Connectivity.Sql.TableSelectCommand CreateCommandBuilder(Devart.Connectivity.Sql.Expressions.SqlSelect select)
        {
            return new QuickBooksTableSelectCommand(base.GetGateway(), select);
        }
    }
}
