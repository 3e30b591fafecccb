using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Devart.Connectivity;
using Devart.Connectivity.Sql.Expressions;

namespace Devart.Data.QuickBooks
{
    internal static class StatementBuilder
    {

		internal static DmlCommand BuildSelect(RecurringTransactionTable table, SqlSelect sqlSelect, CompiledStatement statement)
        {
            SelectBuilder builder = new SelectBuilder(statement, table);
            builder.AppendSelect(sqlSelect);
            return builder.GetStatement();
        }

        internal static DmlCommand BuildUpdate(RecurringTransactionTable table, SqlUpdate sqlUpdate, CompiledStatement statement)
        {
            UpdateContext context = new UpdateContext();
            context.Metadata = table;

            JsonValueConverter converter = new JsonValueConverter();
            converter.aa();
            converter.i("sparse");
            converter.e((object)"true", DbType.String, (ColumnNameInfo)null);
            AppendKeyConditions(context.Metadata, statement, (ap)converter, (SqlBinary)(object)sqlUpdate.Where);

            IEnumerable<KeyValuePair<FieldDescriptor, int>> source = sqlUpdate.Columns.Select(new Func<SqlColumn, int, KeyValuePair<FieldDescriptor, int>>(context.CreateEntry));
            IEnumerable<KeyValuePair<FieldDescriptor, int>> source1 = SplitSpecialFields(context.Metadata, (SqlUpdateStatementBase)sqlUpdate, ref source);

            IEnumerable<KeyValuePair<FieldDescriptor, int>> source2 = source.Where(FilterCache.IsPlainFieldFilter ?? (FilterCache.IsPlainFieldFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsPlainField)));
            IEnumerable<KeyValuePair<FieldDescriptor, int>> source3 = source.Where(FilterCache.IsSubFieldFilter ?? (FilterCache.IsSubFieldFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsSubField)));
            IEnumerable<KeyValuePair<FieldDescriptor, int>> source4 = source.Where(FilterCache.IsCustomFieldFilter ?? (FilterCache.IsCustomFieldFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsCustomField)));

            AppendPlainFields(converter, sqlUpdate, statement, (IEnumerable<KeyValuePair<FieldDescriptor, int>>)source2);
            AppendSubFields(converter, (SqlUpdateStatementBase)sqlUpdate, statement, (IEnumerable<KeyValuePair<FieldDescriptor, int>>)source3, 0);
            AppendCustomFields(converter, (SqlUpdateStatementBase)sqlUpdate, statement, (IEnumerable<KeyValuePair<FieldDescriptor, int>>)source4);
            AppendSpecialFields(context.Metadata, converter, (SqlUpdateStatementBase)sqlUpdate, statement, (IEnumerable<KeyValuePair<FieldDescriptor, int>>)source1);

            converter.ac();
            return (DmlCommand)converter;
        }

        internal static DmlCommand BuildInsert(RecurringTransactionTable table, SqlInsert sqlInsert, CompiledStatement statement)
        {
            InsertContext context = new InsertContext();
            context.Metadata = table;

            JsonValueConverter converter = new JsonValueConverter();
            converter.aa();
            if (context.Metadata.IsRecurring())
            {
                converter.i(context.Metadata.GetBaseName());
                converter.aa();
            }
            IEnumerable<KeyValuePair<FieldDescriptor, int>> source = sqlInsert.Columns.Select(new Func<SqlColumn, int, KeyValuePair<FieldDescriptor, int>>(context.CreateEntry));
            IEnumerable<KeyValuePair<FieldDescriptor, int>> source1 = SplitSpecialFields(context.Metadata, (SqlUpdateStatementBase)sqlInsert, ref source);

            IEnumerable<KeyValuePair<FieldDescriptor, int>> source2 = source.Where(FilterCache.IsPlainFieldForInsertFilter ?? (FilterCache.IsPlainFieldForInsertFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsPlainFieldForInsert)));
            IEnumerable<KeyValuePair<FieldDescriptor, int>> source3 = source.Where(FilterCache.IsSubFieldForInsertFilter ?? (FilterCache.IsSubFieldForInsertFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsSubFieldForInsert)));
            IEnumerable<KeyValuePair<FieldDescriptor, int>> source4 = source.Where(FilterCache.IsCustomFieldForInsertFilter ?? (FilterCache.IsCustomFieldForInsertFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsCustomFieldForInsert)));

            AppendPlainFields(converter, sqlInsert, statement, (IEnumerable<KeyValuePair<FieldDescriptor, int>>)source2);
            AppendSubFields(converter, (SqlUpdateStatementBase)sqlInsert, statement, (IEnumerable<KeyValuePair<FieldDescriptor, int>>)source3, 0);
            AppendCustomFields(converter, (SqlUpdateStatementBase)sqlInsert, statement, (IEnumerable<KeyValuePair<FieldDescriptor, int>>)source4);
            AppendSpecialFields(context.Metadata, converter, (SqlUpdateStatementBase)sqlInsert, statement, (IEnumerable<KeyValuePair<FieldDescriptor, int>>)source1);

            if (context.Metadata.IsRecurring())
            {
                converter.ac();
            }
            converter.ac();
            return (DmlCommand)converter;
        }

        private static void AppendKeyConditions(RecurringTransactionTable table, CompiledStatement statement, ap writer, SqlBinary sqlBinary)
        {
            SqlNode left = sqlBinary.Left;
            SqlNode right = sqlBinary.Right;
            if (sqlBinary.Operation == BinaryOperation.And)
            {
                AppendKeyConditions(table, statement, writer, (SqlBinary)(object)left);
                AppendKeyConditions(table, statement, writer, (SqlBinary)(object)right);
            }
            else
            {
                writer.i(((ColumnNameInfo)table.FindColumn(((SqlColumn)(object)left).Name)).GetName());
                ((DmlCommand)writer).b(statement.IndexOf(((SqlParameter)(object)right).Name), (ColumnNameInfo)null, (object)null);
            }
        }

        internal static DmlCommand BuildDelete(RecurringTransactionTable table, SqlDelete sqlDelete, CompiledStatement statement)
        {
            ap writer = new ap();
            writer.aa();
            if (table.IsRecurring())
            {
                writer.i(table.GetBaseName());
                writer.aa();
                AppendKeyConditions(table, statement, writer, (SqlBinary)(object)sqlDelete.Where);
                writer.ac();
            }
            else if (table.GetTableName() != "TimeActivity" && table.GetTableName() != "Attachable")
            {
                AppendKeyConditions(table, statement, writer, (SqlBinary)(object)sqlDelete.Where);

                if (!table.HasActiveFlag())
                {
                    writer.i("Line");
                    writer.ab();
                    writer.aa();
                    writer.i("Id");
                    writer.e((object)"1", DbType.String, (ColumnNameInfo)null);
                    writer.ac();
                    writer.ad();
                }
                else
                {
                    writer.i("sparse");
                    writer.e((object)"true", DbType.String, (ColumnNameInfo)null);
                    writer.i("Active");
                    writer.e((object)"false", DbType.String, (ColumnNameInfo)null);
                }
            }
            writer.ac();
            return (DmlCommand)writer;
        }

        private static void AppendPlainFields(JsonValueConverter converter, SqlUpdateStatementBase statementBase, CompiledStatement statement, IEnumerable<KeyValuePair<FieldDescriptor, int>> fields)
        {
            foreach (KeyValuePair<FieldDescriptor, int> pair in fields)
            {
                converter.i(pair.Key.GetName());
                if (pair.Key.GetNativeType() != 9)
                {
                    ((DmlCommand)converter).b(statement.IndexOf(((SqlParameter)(object)statementBase.Values[pair.Value]).Name), (ColumnNameInfo)pair.Key, (object)null);
                }
                else
                {
                    ((DmlCommand)converter).c(statement.IndexOf(((SqlParameter)(object)statementBase.Values[pair.Value]).Name), (ColumnNameInfo)pair.Key, pair.Key.ArrayObject, (object)null);
                }
            }
        }

        private static void AppendSubFields(JsonValueConverter converter, SqlUpdateStatementBase statementBase, CompiledStatement statement, IEnumerable<KeyValuePair<FieldDescriptor, int>> fields, int depth)
        {
            GroupContext groupContext = new GroupContext();
            groupContext.Depth = depth;
            foreach (IGrouping<string, KeyValuePair<FieldDescriptor, int>> group in from v in fields
                                                                                    group v by v.Key.ParentNodes[depth])
            {
                converter.i(group.Key);
                converter.aa();
                IEnumerable<KeyValuePair<FieldDescriptor, int>> pairs = from v in @group
                                                                        where v.Key.ParentNodes.Length == depth + 1
                                                                        select v;
                IEnumerable<KeyValuePair<FieldDescriptor, int>> source2 = group.Where(groupContext.ChildFilter ?? (groupContext.ChildFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(groupContext.HasDeeperNodes)));
                foreach (KeyValuePair<FieldDescriptor, int> pair in pairs)
                {
                    converter.i(pair.Key.ChildFieldName);
                    if (pair.Key.GetNativeType() != 9)
                    {
                        ((DmlCommand)converter).b(statement.IndexOf(((SqlParameter)(object)statementBase.Values[pair.Value]).Name), (ColumnNameInfo)pair.Key, (object)null);
                    }
                    else
                    {
                        ((DmlCommand)converter).c(statement.IndexOf(((SqlParameter)(object)statementBase.Values[pair.Value]).Name), (ColumnNameInfo)pair.Key, pair.Key.ArrayObject, (object)null);
                    }
                }
                if (source2.Count<KeyValuePair<FieldDescriptor, int>>() > 0)
                {
                    AppendSubFields(converter, statementBase, statement, (IEnumerable<KeyValuePair<FieldDescriptor, int>>)source2, groupContext.Depth + 1);
                }
                converter.ac();
            }
        }

        private static void AppendCustomFields(JsonValueConverter converter, SqlUpdateStatementBase statementBase, CompiledStatement statement, IEnumerable<KeyValuePair<FieldDescriptor, int>> fields)
        {
            converter.i("CustomField");
            converter.ab();
            foreach (KeyValuePair<FieldDescriptor, int> pair in fields)
            {
                converter.aa();

                converter.i("DefinitionId");
                converter.e((object)pair.Key.CustomFieldId, DbType.String, (ColumnNameInfo)null);
                converter.i("Name");
                converter.e((object)pair.Key.ApiName, DbType.String, (ColumnNameInfo)null);
                converter.i("Type");
                converter.e((object)"StringType", DbType.String, (ColumnNameInfo)null);
                converter.i("StringValue");
                ((DmlCommand)converter).b(statement.IndexOf(((SqlParameter)(object)statementBase.Values[pair.Value]).Name), (ColumnNameInfo)pair.Key, (object)null);
                converter.ac();
            }
            converter.ad();
        }

        private static IEnumerable<KeyValuePair<FieldDescriptor, int>> SplitSpecialFields(RecurringTransactionTable table, SqlUpdateStatementBase statementBase, ref IEnumerable<KeyValuePair<FieldDescriptor, int>> source)
        {
            IEnumerable<KeyValuePair<FieldDescriptor, int>> pairs = null;
            if (!(table.GetTableName() == "Item"))
            {
                if (!(table.GetTableName() == "TimeActivity"))
                {
                    if (!(table.GetTableName() == "Customer"))
                    {
                        if (!(table.GetTableName() == "Department"))
                        {
                            if (table.GetTableName() == "SalesReceipt")
                            {
                                if (statementBase.Columns.Exists(FilterCache.IsCustomerRefColumnPredicate ?? (FilterCache.IsCustomerRefColumnPredicate = new Predicate<SqlColumn>(FilterCache.Instance.IsCustomerRefColumn))))
                                {
                                    pairs = source.Where(FilterCache.IsCustomerRefEntryFilter ?? (FilterCache.IsCustomerRefEntryFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsCustomerRefEntry)));
                                    source = source.Where(FilterCache.IsNotCustomerRefEntryFilter ?? (FilterCache.IsNotCustomerRefEntryFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsNotCustomerRefEntry)));
                                }
                            }
                        }
                        else
                        {
                            if (statementBase.Columns.Exists(FilterCache.IsParentRefColumnForInsertPredicate ?? (FilterCache.IsParentRefColumnForInsertPredicate = new Predicate<SqlColumn>(FilterCache.Instance.IsParentRefColumnForInsert))))
                            {
                                pairs = source.Where(FilterCache.IsParentRefEntryForInsertFilter ?? (FilterCache.IsParentRefEntryForInsertFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsParentRefEntryForInsert)));
                                source = source.Where(FilterCache.IsNotParentRefEntryForInsertFilter ?? (FilterCache.IsNotParentRefEntryForInsertFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsNotParentRefEntryForInsert)));
                            }
                        }
                    }
                    else
                    {
                        if (statementBase.Columns.Exists(FilterCache.IsParentRefColumnPredicate ?? (FilterCache.IsParentRefColumnPredicate = new Predicate<SqlColumn>(FilterCache.Instance.IsParentRefColumn))))
                        {
                            pairs = source.Where(FilterCache.IsParentRefEntryFilter ?? (FilterCache.IsParentRefEntryFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsParentRefEntry)));
                            source = source.Where(FilterCache.IsNotParentRefEntryFilter ?? (FilterCache.IsNotParentRefEntryFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsNotParentRefEntry)));
                        }
                    }
                }
                else
                {
                    if (statementBase.Columns.Exists(FilterCache.IsNameOfColumnPredicate ?? (FilterCache.IsNameOfColumnPredicate = new Predicate<SqlColumn>(FilterCache.Instance.IsNameOfColumn))))
                    {
                        pairs = source.Where(FilterCache.IsNameOfOrPartyRefFilter ?? (FilterCache.IsNameOfOrPartyRefFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsNameOfOrPartyRef)));
                        source = source.Where(FilterCache.IsNotNameOfOrPartyRefFilter ?? (FilterCache.IsNotNameOfOrPartyRefFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsNotNameOfOrPartyRef)));
                    }
                }
            }
            else
            {
                if (statementBase.Columns.Exists(FilterCache.IsSubItemColumnPredicate ?? (FilterCache.IsSubItemColumnPredicate = new Predicate<SqlColumn>(FilterCache.Instance.IsSubItemColumn))))
                {
                    pairs = source.Where(FilterCache.IsSubItemOrParentRefFilter ?? (FilterCache.IsSubItemOrParentRefFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsSubItemOrParentRef)));
                    source = source.Where(FilterCache.IsNotSubItemOrParentRefFilter ?? (FilterCache.IsNotSubItemOrParentRefFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsNotSubItemOrParentRef)));
                }
            }
            return pairs;
        }

        private static void AppendSpecialFields(RecurringTransactionTable table, JsonValueConverter converter, SqlUpdateStatementBase statementBase, CompiledStatement statement, IEnumerable<KeyValuePair<FieldDescriptor, int>> source)
        {
            if (source == null)
            {
                return;
            }
            if (!(table.GetTableName() == "Item"))
            {
                if (!(table.GetTableName() == "TimeActivity"))
                {
                    if (!(table.GetTableName() == "Customer"))
                    {
                        if (!(table.GetTableName() == "Department"))
                        {
                            if (table.GetTableName() == "SalesReceipt")
                            {
                                if (statementBase.Columns.Exists(FilterCache.IsCustomerRefColumnForSplitPredicate ?? (FilterCache.IsCustomerRefColumnForSplitPredicate = new Predicate<SqlColumn>(FilterCache.Instance.IsCustomerRefColumnForSplit))))
                                {
                                    bool isInsert = ((SqlNode)(object)statementBase).Type == SqlNodeType.Insert;
                                    KeyValuePair<FieldDescriptor, int> customerRef = source.FirstOrDefault<KeyValuePair<FieldDescriptor, int>>((Func<KeyValuePair<FieldDescriptor, int>, bool>)(FilterCache.IsCustomerRefEntryForSplitFilter ?? (FilterCache.IsCustomerRefEntryForSplitFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsCustomerRefEntryForSplit))));
                                    JsonValueConverter.NullableRefValueProvider provider = new JsonValueConverter.NullableRefValueProvider(statement.IndexOf(((SqlParameter)(object)statementBase.Values[customerRef.Value]).Name), customerRef.Key, isInsert);
                                    converter.a((ap.e)provider);
                                }
                            }
                        }
                        else
                        {
                            if (statementBase.Columns.Exists(FilterCache.IsParentRefColumnForSplitPredicate ?? (FilterCache.IsParentRefColumnForSplitPredicate = new Predicate<SqlColumn>(FilterCache.Instance.IsParentRefColumnForSplit))))
                            {
                                KeyValuePair<FieldDescriptor, int> parentRef = source.FirstOrDefault<KeyValuePair<FieldDescriptor, int>>((Func<KeyValuePair<FieldDescriptor, int>, bool>)(FilterCache.IsParentRefEntryForSplitFilter ?? (FilterCache.IsParentRefEntryForSplitFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsParentRefEntryForSplit))));
                                JsonValueConverter.ParentRefValueProvider provider = new JsonValueConverter.ParentRefValueProvider(statement.IndexOf(((SqlParameter)(object)statementBase.Values[parentRef.Value]).Name), parentRef.Key);
                                converter.a((ap.e)provider);
                            }
                        }
                    }
                    else
                    {
                        if (statementBase.Columns.Exists(FilterCache.IsParentRefColumnForSelectPredicate ?? (FilterCache.IsParentRefColumnForSelectPredicate = new Predicate<SqlColumn>(FilterCache.Instance.IsParentRefColumnForSelect))))
                        {
                            KeyValuePair<FieldDescriptor, int> parentRef = source.FirstOrDefault<KeyValuePair<FieldDescriptor, int>>((Func<KeyValuePair<FieldDescriptor, int>, bool>)(FilterCache.IsParentRefEntryForSelectFilter ?? (FilterCache.IsParentRefEntryForSelectFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsParentRefEntryForSelect))));
                            JsonValueConverter.ParentRefValueProvider provider = new JsonValueConverter.ParentRefValueProvider(statement.IndexOf(((SqlParameter)(object)statementBase.Values[parentRef.Value]).Name), parentRef.Key);
                            converter.a((ap.e)provider);
                        }
                    }
                }
                else
                {
                    if (statementBase.Columns.Exists(FilterCache.IsNameOfColumnForUpdatePredicate ?? (FilterCache.IsNameOfColumnForUpdatePredicate = new Predicate<SqlColumn>(FilterCache.Instance.IsNameOfColumnForUpdate))))
                    {
                        KeyValuePair<FieldDescriptor, int> nameOf = source.FirstOrDefault<KeyValuePair<FieldDescriptor, int>>((Func<KeyValuePair<FieldDescriptor, int>, bool>)(FilterCache.IsNameOfEntryFilter ?? (FilterCache.IsNameOfEntryFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsNameOfEntry))));
                        KeyValuePair<FieldDescriptor, int> employeeRef = source.FirstOrDefault<KeyValuePair<FieldDescriptor, int>>((Func<KeyValuePair<FieldDescriptor, int>, bool>)(FilterCache.IsEmployeeRefEntryFilter ?? (FilterCache.IsEmployeeRefEntryFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsEmployeeRefEntry))));
                        KeyValuePair<FieldDescriptor, int> vendorRef = source.FirstOrDefault<KeyValuePair<FieldDescriptor, int>>((Func<KeyValuePair<FieldDescriptor, int>, bool>)(FilterCache.IsVendorRefEntryFilter ?? (FilterCache.IsVendorRefEntryFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsVendorRefEntry))));
                        converter.i(nameOf.Key.GetName());
                        DmlCommand.a nameOfValue = ((DmlCommand)converter).b(statement.IndexOf(((SqlParameter)(object)statementBase.Values[nameOf.Value]).Name), (ColumnNameInfo)nameOf.Key, (object)null);
                        if (employeeRef.Key != null)
                        {
                            ap.g employeeValue = converter.a(statement.IndexOf(((SqlParameter)(object)statementBase.Values[employeeRef.Value]).Name), (ColumnNameInfo)employeeRef.Key, employeeRef.Key.ParentNodes[0], nameOfValue.n(), DbType.String, (object)"Employee");
                            ((ap.c)employeeValue).f("{\"value\":");
                            ((ap.c)employeeValue).g("}");
                        }
                        if (vendorRef.Key != null)
                        {
                            ap.g vendorValue = converter.a(statement.IndexOf(((SqlParameter)(object)statementBase.Values[vendorRef.Value]).Name), (ColumnNameInfo)vendorRef.Key, vendorRef.Key.ParentNodes[0], nameOfValue.n(), DbType.String, (object)"Vendor");
                            ((ap.c)vendorValue).f("{\"value\":");
                            ((ap.c)vendorValue).g("}");
                        }
                    }
                }
            }
            else
            {
                if (statementBase.Columns.Exists(FilterCache.IsSubItemColumnForUpdatePredicate ?? (FilterCache.IsSubItemColumnForUpdatePredicate = new Predicate<SqlColumn>(FilterCache.Instance.IsSubItemColumnForUpdate))))
                {
                    KeyValuePair<FieldDescriptor, int> subItem = source.FirstOrDefault<KeyValuePair<FieldDescriptor, int>>((Func<KeyValuePair<FieldDescriptor, int>, bool>)(FilterCache.IsSubItemEntryFilter ?? (FilterCache.IsSubItemEntryFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsSubItemEntry))));
                    KeyValuePair<FieldDescriptor, int> parentRef = source.FirstOrDefault<KeyValuePair<FieldDescriptor, int>>((Func<KeyValuePair<FieldDescriptor, int>, bool>)(FilterCache.IsParentRefEntryForUpdateFilter ?? (FilterCache.IsParentRefEntryForUpdateFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsParentRefEntryForUpdate))));
                    converter.i(subItem.Key.GetName());
                    DmlCommand.a subItemValue = ((DmlCommand)converter).b(statement.IndexOf(((SqlParameter)(object)statementBase.Values[subItem.Value]).Name), (ColumnNameInfo)subItem.Key, (object)null);
                    if (parentRef.Key != null)
                    {
                        ap.g parentRefValue = converter.a(statement.IndexOf(((SqlParameter)(object)statementBase.Values[parentRef.Value]).Name), (ColumnNameInfo)parentRef.Key, parentRef.Key.ParentNodes[0], subItemValue.n(), DbType.Boolean, (object)true);
                        ((ap.c)parentRefValue).f("{\"value\":");
                        ((ap.c)parentRefValue).g("}");
                    }
                }
            }
        }

        private static string GetApiFieldName(RecurringTransactionTable table, string name, bool forSelectList = false)
        {
            FieldDescriptor obj = (FieldDescriptor)(object)table.FindColumn(name);

            if (forSelectList)
            {
                if (!obj.IsCustomField)
                {
                    return obj.ApiName;
                }
                return "*";
            }
            if (obj.IsParentId)
            {
                return "Id";
            }
            if (obj.IsSubField)
            {
                if (obj.GetNativeType() == 7)
                {
                    return obj.ParentFieldName;
                }
                return obj.ParentFieldName + "." + obj.ChildFieldName;
            }
            if (obj.ApiName == "*")
            {
                return obj.GetName();
            }
            return obj.ApiName;
        }

        private static string BuildRequiredQueryParameters(RecurringTransactionTable table, List<SqlColumn> columns)
        {
            ColumnNameMapper mapper = new ColumnNameMapper();
            mapper.Metadata = table;
            if (mapper.Metadata.IsChildTable())
            {
                RecurringTransactionTable parentTable = (RecurringTransactionTable)(object)mapper.Metadata.GetContext().GetTable(mapper.Metadata.Prefix);
                if (parentTable.IsLocked())
                {
                    string[] value = ((IEnumerable<ColumnMetadata>)parentTable.GetColumns()).Where<ColumnMetadata>(FilterCache.HasRequiredQueryParameterFilter ?? (FilterCache.HasRequiredQueryParameterFilter = new Func<ColumnMetadata, bool>(FilterCache.Instance.HasRequiredQueryParameter))).Select<ColumnMetadata, string>(FilterCache.RequiredQueryParameterSelector ?? (FilterCache.RequiredQueryParameterSelector = new Func<ColumnMetadata, string>(FilterCache.Instance.GetRequiredQueryParameter))).ToArray<string>();
                    return string.Join("&", value);
                }
                return string.Empty;
            }
            if (!mapper.Metadata.IsLocked())
            {
                return "";
            }
            string[] value2 = columns.Select<SqlColumn, string>(new Func<SqlColumn, string>(mapper.GetRequiredQueryParameter)).Where<string>(FilterCache.IsNonEmptyStringFilter ?? (FilterCache.IsNonEmptyStringFilter = new Func<string, bool>(FilterCache.Instance.IsNonEmptyString))).ToArray<string>();
            return string.Join("&", value2);
        }

        private sealed class SelectBuilder
        {
            private QuickBooksQueryFormatter formatter;

            private RecurringTransactionTable table;

            private CompiledStatement statement;

            internal SelectBuilder(CompiledStatement statement, RecurringTransactionTable table)
            {
                this.formatter = new QuickBooksQueryFormatter();
                this.table = table;
                this.statement = statement;
            }

            internal DmlCommand GetStatement()
            {
                return this.formatter;
            }

            internal void AppendSelect(SqlSelect select)
            {
                if (!this.table.IsChildTable())
                {
                    this.formatter.s("SELECT ");
                    string str = "";
                    bool flag = false;
                    if (this.table.IsRecurring())
                    {
                        str = "*";
                    }
                    else
                    {
                        for (int i = 0; i < select.Columns.Count; i++)
                        {
                            if (select.Columns[i].IsExpression)
                            {
                                str = "count(*)";
                                break;
                            }
                            string s = StatementBuilder.GetApiFieldName(this.table, select.Columns[i].Name, true);
                            if (!string.IsNullOrEmpty(s))
                            {
                                if (s == "*")
                                {
                                    str = "*";
                                    break;
                                }
                                if (flag)
                                {
                                    str += ",";
                                }
                                flag = true;
                                str += s;
                            }
                        }
                    }
                    this.formatter.s(str);
                    string str1 = (this.table.IsRecurring() ? "RecurringTransaction" : ((SqlTable)(object)select.From).Name);
                    this.formatter.s(" FROM " + str1 + " ");
                    if ((object)select.Where != null)
                    {
                        this.formatter.s(" WHERE ");
                        this.AppendCondition(select.Where, this.formatter);
                    }
                    if (this.table.IsRecurring())
                    {
                        this.formatter.s(((object)select.Where == null ? " WHERE " : " AND "));
                        this.formatter.s("Type = '" + this.table.GetBaseName() + "' ");
                    }
                    if (select.OrderBy != null && select.OrderBy.Count > 0)
                    {
                        this.formatter.s(" ORDER BY ");
                        for (int j = 0; j < select.OrderBy.Count; j++)
                        {
                            this.formatter.s(string.Concat(StatementBuilder.GetApiFieldName(this.table, ((SqlColumn)(object)select.OrderBy[j].Argument).Name, false), " ", (select.OrderBy[j].Ascending ? "ASC" : "DESC")));
                            if (j < select.OrderBy.Count - 1)
                            {
                                this.formatter.s(",");
                            }
                        }
                    }
                }
                else
                {
                    RecurringTransactionTable wTable = (RecurringTransactionTable)(object)this.table.GetContext().GetTable(this.table.Prefix);
                    string str2 = (wTable.IsRecurring() ? "RecurringTransaction" : this.table.Prefix);
                    this.formatter.s("SELECT * FROM " + str2);
                    if ((object)select.Where != null)
                    {
                        this.formatter.s(" WHERE ");
                        this.AppendCondition(select.Where, this.formatter);
                    }
                    if (wTable.IsRecurring())
                    {
                        this.formatter.s(((object)select.Where == null ? " WHERE " : " AND "));
                        this.formatter.s("Type = '" + wTable.GetBaseName() + "' ");
                    }
                    else if (select.OrderBy != null && select.OrderBy.Count == 1)
                    {
                        this.formatter.s(" ORDER BY ");
                        this.formatter.s(string.Concat(((FieldDescriptor)(object)((IEnumerable<ColumnMetadata>)wTable.GetColumns()).Single<ColumnMetadata>(OrderKeyCache.KeyFilter ?? (OrderKeyCache.KeyFilter = new Func<ColumnMetadata, bool>(OrderKeyCache.Instance.IsKeyAttribute)))).ApiName, " ", (select.OrderBy[0].Ascending ? "ASC" : "DESC")));
                    }
                }
                int offset = -1;
                int limit = -1;
                if ((object)select.Limit != null)
                {
                    limit = int.Parse(((object)((SqlConstant)(object)select.Limit.Count).Value).ToString());
                    if ((object)select.Limit.Offset != null)
                    {
                        offset = int.Parse(((object)((SqlConstant)(object)select.Limit.Offset).Value).ToString());
                    }
                }
                this.statement.SetParameter(":offset", DbType.Int32, (object)offset);
                this.statement.SetParameter(":limit", DbType.Int32, (object)limit);
                this.formatter.s(" STARTPOSITION ");
                this.formatter.b(this.statement.IndexOf(":offset"), (ColumnNameInfo)null, (object)null);
                this.formatter.s(" MAXRESULTS ");
                this.formatter.b(this.statement.IndexOf(":limit"), (ColumnNameInfo)null, (object)null);
                this.formatter.SetRequired(this.table.IsDeleted());
                this.formatter.SetExtraQuery(StatementBuilder.BuildRequiredQueryParameters(this.table, select.Columns));
            }

            private void AppendCondition(SqlNode node, QuickBooksQueryFormatter target)
            {
                if (IsAndNode(node))
                {
                    this.AppendCondition(((SqlBinary)(object)node).Left, target);
                    target.s(" AND ");
                    this.AppendCondition(((SqlBinary)(object)node).Right, target);
                }
                else
                {
                    if (node.Type == SqlNodeType.Unary)
                    {
                        SqlUnary argument = (SqlUnary)(object)node;
                        target.s(StatementBuilder.GetApiFieldName(this.table, ((SqlColumn)(object)argument.Argument).Name, false));
                        if (argument.Operation == UnaryOperation.IsNull)
                        {
                            target.s(SelectBuilder.GetOperator(BinaryOperation.Equal));
                        }
                        else if (argument.Operation != UnaryOperation.IsNotNull)
                        {
                            throw new InvalidOperationException(string.Format("Unsupported UnaryOperation '{0}'.", argument.Operation));
                        }
                        else
                        {
                            target.s(SelectBuilder.GetOperator(BinaryOperation.NotEqual));
                        }
                        target.s("' '");
                    }
                    else if (node.Type == SqlNodeType.Binary)
                    {
                        SqlBinary sqlBinary = (SqlBinary)(object)node;
                        target.s(StatementBuilder.GetApiFieldName(this.table, ((SqlColumn)(object)sqlBinary.Left).Name, false) + SelectBuilder.GetOperator(sqlBinary.Operation));
                        this.AppendValue(sqlBinary.Right, (SqlColumn)(object)sqlBinary.Left, target);
                    }
                    else if (node.Type == SqlNodeType.Like)
                    {
                        SqlLike sqlLike = (SqlLike)(object)node;
                        target.s(StatementBuilder.GetApiFieldName(this.table, ((SqlColumn)(object)sqlLike.Argument).Name, false) + " LIKE ");
                        this.AppendValue(sqlLike.Pattern, (SqlColumn)(object)sqlLike.Argument, target);
                    }
                    else if (node.Type == SqlNodeType.In)
                    {
                        SqlIn sqlIn = (SqlIn)(object)node;
                        target.s(StatementBuilder.GetApiFieldName(this.table, ((SqlColumn)(object)sqlIn.Argument).Name, false) + " IN (");
                        for (int i = 0; i < sqlIn.Expressions.Count; i++)
                        {
                            if (i > 0)
                            {
                                target.s(",");
                            }
                            this.AppendValue(sqlIn.Expressions[i], (SqlColumn)(object)sqlIn.Argument, target);
                        }
                        target.s(")");
                    }
                }
            }

            private static bool IsAndNode(SqlNode node)
            {
                if (node.Type == SqlNodeType.Binary)
                {
                    if (((SqlBinary)(object)node).Operation == BinaryOperation.And)
                    {
                        return true;
                    }
                }
                return false;
            }

            private static string GetOperator(BinaryOperation operation)
            {
                switch (operation)
                {
                    case BinaryOperation.Equal:
                    {
                        return "=";
                    }
                    case BinaryOperation.Greater:
                    {
                        return ">";
                    }
                    case BinaryOperation.GreaterOrEqual:
                    {
                        return ">=";
                    }
                    case BinaryOperation.Less:
                    {
                        return "<";
                    }
                    case BinaryOperation.LessOrEqual:
                    {
                        return "<=";
                    }
                    case BinaryOperation.NotEqual:
                    {
                        return "!=";
                    }
                }
                throw new NotSupportedException(operation.ToString());
            }

            private void AppendValue(SqlNode node, SqlColumn column, QuickBooksQueryFormatter target)
            {
                ColumnMetadata metadata = this.table.FindColumn(column.Name);
                if (node.Type != SqlNodeType.Parameter)
                {
                    target.WriteValue((object)((SqlConstant)(object)node).Value, ((ColumnTypeInfo)(object)metadata).GetDbType(), (ColumnNameInfo)(object)metadata);
                }
                else
                {
                    target.b(this.statement.IndexOf(((SqlParameter)(object)node).Name), (ColumnNameInfo)(object)metadata, (object)(null));
                }
            }

            [Serializable]
            private sealed class OrderKeyCache
            {
                public static Func<ColumnMetadata, bool> KeyFilter;

                public static readonly StatementBuilder.SelectBuilder.OrderKeyCache Instance = new StatementBuilder.SelectBuilder.OrderKeyCache();

                public OrderKeyCache()
                {
                }

                internal bool IsKeyAttribute(ColumnMetadata value)
                {
                    return value.IsKey();
                }
            }
        }

        private sealed class UpdateContext
        {
            public RecurringTransactionTable Metadata;

            public UpdateContext()
            {
            }

            internal KeyValuePair<FieldDescriptor, int> CreateEntry(SqlColumn column, int index)
            {
                return new KeyValuePair<FieldDescriptor, int>((FieldDescriptor)(object)this.Metadata.FindColumn(column.Name), index);
            }
        }

        [Serializable]
        private sealed class FilterCache
        {
            public static readonly StatementBuilder.FilterCache Instance;

            public static Func<KeyValuePair<FieldDescriptor, int>, bool> IsPlainFieldFilter;

            public static Func<KeyValuePair<FieldDescriptor, int>, bool> IsSubFieldFilter;

            public static Func<KeyValuePair<FieldDescriptor, int>, bool> IsCustomFieldFilter;

            public static Func<KeyValuePair<FieldDescriptor, int>, bool> IsPlainFieldForInsertFilter;

            public static Func<KeyValuePair<FieldDescriptor, int>, bool> IsSubFieldForInsertFilter;

            public static Func<KeyValuePair<FieldDescriptor, int>, bool> IsCustomFieldForInsertFilter;

            public static Predicate<SqlColumn> IsSubItemColumnPredicate;

            public static Func<KeyValuePair<FieldDescriptor, int>, bool> IsSubItemOrParentRefFilter;

            public static Func<KeyValuePair<FieldDescriptor, int>, bool> IsNotSubItemOrParentRefFilter;

            public static Predicate<SqlColumn> IsNameOfColumnPredicate;

            public static Func<KeyValuePair<FieldDescriptor, int>, bool> IsNameOfOrPartyRefFilter;

            public static Func<KeyValuePair<FieldDescriptor, int>, bool> IsNotNameOfOrPartyRefFilter;

            public static Predicate<SqlColumn> IsParentRefColumnPredicate;

            public static Func<KeyValuePair<FieldDescriptor, int>, bool> IsParentRefEntryFilter;

            public static Func<KeyValuePair<FieldDescriptor, int>, bool> IsNotParentRefEntryFilter;

            public static Predicate<SqlColumn> IsParentRefColumnForInsertPredicate;

            public static Func<KeyValuePair<FieldDescriptor, int>, bool> IsParentRefEntryForInsertFilter;

            public static Func<KeyValuePair<FieldDescriptor, int>, bool> IsNotParentRefEntryForInsertFilter;

            public static Predicate<SqlColumn> IsCustomerRefColumnPredicate;

            public static Func<KeyValuePair<FieldDescriptor, int>, bool> IsCustomerRefEntryFilter;

            public static Func<KeyValuePair<FieldDescriptor, int>, bool> IsNotCustomerRefEntryFilter;

            public static Predicate<SqlColumn> IsSubItemColumnForUpdatePredicate;

            public static Func<KeyValuePair<FieldDescriptor, int>, bool> IsSubItemEntryFilter;

            public static Func<KeyValuePair<FieldDescriptor, int>, bool> IsParentRefEntryForUpdateFilter;

            public static Predicate<SqlColumn> IsNameOfColumnForUpdatePredicate;

            public static Func<KeyValuePair<FieldDescriptor, int>, bool> IsNameOfEntryFilter;

            public static Func<KeyValuePair<FieldDescriptor, int>, bool> IsEmployeeRefEntryFilter;

            public static Func<KeyValuePair<FieldDescriptor, int>, bool> IsVendorRefEntryFilter;

            public static Predicate<SqlColumn> IsParentRefColumnForSelectPredicate;

            public static Func<KeyValuePair<FieldDescriptor, int>, bool> IsParentRefEntryForSelectFilter;

            public static Predicate<SqlColumn> IsParentRefColumnForSplitPredicate;

            public static Func<KeyValuePair<FieldDescriptor, int>, bool> IsParentRefEntryForSplitFilter;

            public static Predicate<SqlColumn> IsCustomerRefColumnForSplitPredicate;

            public static Func<KeyValuePair<FieldDescriptor, int>, bool> IsCustomerRefEntryForSplitFilter;

            public static Func<ColumnMetadata, bool> HasRequiredQueryParameterFilter;

            public static Func<ColumnMetadata, string> RequiredQueryParameterSelector;

            public static Func<string, bool> IsNonEmptyStringFilter;

            static FilterCache()
            {
                StatementBuilder.FilterCache.Instance = new StatementBuilder.FilterCache();
            }

            public FilterCache()
            {
            }

            internal bool IsPlainField(KeyValuePair<FieldDescriptor, int> entry)
            {
                return !entry.Key.IsSubField && !entry.Key.IsCustomField;
            }

            internal bool IsSubField(KeyValuePair<FieldDescriptor, int> entry)
            {
                return entry.Key.IsSubField;
            }

            internal bool IsCustomField(KeyValuePair<FieldDescriptor, int> entry)
            {
                return entry.Key.IsCustomField;
            }

            internal bool IsPlainFieldForInsert(KeyValuePair<FieldDescriptor, int> entry)
            {
                return !entry.Key.IsSubField && !entry.Key.IsCustomField;
            }

            internal bool IsSubFieldForInsert(KeyValuePair<FieldDescriptor, int> entry)
            {
                return entry.Key.IsSubField;
            }

            internal bool IsCustomFieldForInsert(KeyValuePair<FieldDescriptor, int> entry)
            {
                return entry.Key.IsCustomField;
            }

            internal bool IsSubItemColumn(SqlColumn column)
            {
                return column.Name.Equals("SubItem", StringComparison.InvariantCultureIgnoreCase);
            }

            internal bool IsSubItemOrParentRef(KeyValuePair<FieldDescriptor, int> entry)
            {
                if (entry.Key.GetName() == "SubItem")
                {
                    return true;
                }
                return entry.Key.GetName() == "ParentRefId";
            }

            internal bool IsNotSubItemOrParentRef(KeyValuePair<FieldDescriptor, int> entry)
            {
                if (entry.Key.GetName() == "SubItem")
                {
                    return false;
                }
                return entry.Key.GetName() != "ParentRefId";
            }

            internal bool IsNameOfColumn(SqlColumn column)
            {
                return column.Name.Equals("NameOf", StringComparison.InvariantCultureIgnoreCase);
            }

            internal bool IsNameOfOrPartyRef(KeyValuePair<FieldDescriptor, int> entry)
            {
                if (entry.Key.GetName() == "NameOf")
                {
                    return true;
                }
                if (entry.Key.GetName() == "EmployeeRefId")
                {
                    return true;
                }
                return entry.Key.GetName() == "VendorRefId";
            }

            internal bool IsNotNameOfOrPartyRef(KeyValuePair<FieldDescriptor, int> entry)
            {
                if (entry.Key.GetName() == "NameOf")
                {
                    return false;
                }
                if (entry.Key.GetName() == "EmployeeRefId")
                {
                    return false;
                }
                return entry.Key.GetName() != "VendorRefId";
            }

            internal bool IsParentRefColumn(SqlColumn column)
            {
                return column.Name.Equals("ParentRefId", StringComparison.InvariantCultureIgnoreCase);
            }

            internal bool IsParentRefEntry(KeyValuePair<FieldDescriptor, int> entry)
            {
                return entry.Key.GetName() == "ParentRefId";
            }

            internal bool IsNotParentRefEntry(KeyValuePair<FieldDescriptor, int> entry)
            {
                return entry.Key.GetName() != "ParentRefId";
            }

            internal bool IsParentRefColumnForInsert(SqlColumn column)
            {
                return column.Name.Equals("ParentRefId", StringComparison.InvariantCultureIgnoreCase);
            }

            internal bool IsParentRefEntryForInsert(KeyValuePair<FieldDescriptor, int> entry)
            {
                return entry.Key.GetName() == "ParentRefId";
            }

            internal bool IsNotParentRefEntryForInsert(KeyValuePair<FieldDescriptor, int> entry)
            {
                return entry.Key.GetName() != "ParentRefId";
            }

            internal bool IsCustomerRefColumn(SqlColumn column)
            {
                return column.Name.Equals("CustomerRefId", StringComparison.InvariantCultureIgnoreCase);
            }

            internal bool IsCustomerRefEntry(KeyValuePair<FieldDescriptor, int> entry)
            {
                return entry.Key.GetName() == "CustomerRefId";
            }

            internal bool IsNotCustomerRefEntry(KeyValuePair<FieldDescriptor, int> entry)
            {
                return entry.Key.GetName() != "CustomerRefId";
            }

            internal bool IsSubItemColumnForUpdate(SqlColumn column)
            {
                return column.Name.Equals("SubItem", StringComparison.InvariantCultureIgnoreCase);
            }

            internal bool IsSubItemEntry(KeyValuePair<FieldDescriptor, int> entry)
            {
                return entry.Key.GetName() == "SubItem";
            }

            internal bool IsParentRefEntryForUpdate(KeyValuePair<FieldDescriptor, int> entry)
            {
                return entry.Key.GetName() == "ParentRefId";
            }

            internal bool IsNameOfColumnForUpdate(SqlColumn column)
            {
                return column.Name.Equals("NameOf", StringComparison.InvariantCultureIgnoreCase);
            }

            internal bool IsNameOfEntry(KeyValuePair<FieldDescriptor, int> entry)
            {
                return entry.Key.GetName() == "NameOf";
            }

            internal bool IsEmployeeRefEntry(KeyValuePair<FieldDescriptor, int> entry)
            {
                return entry.Key.GetName() == "EmployeeRefId";
            }

            internal bool IsVendorRefEntry(KeyValuePair<FieldDescriptor, int> entry)
            {
                return entry.Key.GetName() == "VendorRefId";
            }

            internal bool IsParentRefColumnForSelect(SqlColumn column)
            {
                return column.Name.Equals("ParentRefId", StringComparison.InvariantCultureIgnoreCase);
            }

            internal bool IsParentRefEntryForSelect(KeyValuePair<FieldDescriptor, int> entry)
            {
                return entry.Key.GetName() == "ParentRefId";
            }

            internal bool IsParentRefColumnForSplit(SqlColumn column)
            {
                return column.Name.Equals("ParentRefId", StringComparison.InvariantCultureIgnoreCase);
            }

            internal bool IsParentRefEntryForSplit(KeyValuePair<FieldDescriptor, int> entry)
            {
                return entry.Key.GetName() == "ParentRefId";
            }

            internal bool IsCustomerRefColumnForSplit(SqlColumn column)
            {
                return column.Name.Equals("CustomerRefId", StringComparison.InvariantCultureIgnoreCase);
            }

            internal bool IsCustomerRefEntryForSplit(KeyValuePair<FieldDescriptor, int> entry)
            {
                return entry.Key.GetName() == "CustomerRefId";
            }

            internal bool HasRequiredQueryParameter(ColumnMetadata col)
            {
                return !string.IsNullOrEmpty(((FieldDescriptor)(object)col).RequiredQueryParameter);
            }

            internal string GetRequiredQueryParameter(ColumnMetadata col)
            {
                return ((FieldDescriptor)(object)col).RequiredQueryParameter;
            }

            internal bool IsNonEmptyString(string str)
            {
                return !string.IsNullOrEmpty(str);
            }
        }

        private sealed class InsertContext
        {
            public RecurringTransactionTable Metadata;

            public InsertContext()
            {
            }

            internal KeyValuePair<FieldDescriptor, int> CreateEntry(SqlColumn column, int index)
            {
                return new KeyValuePair<FieldDescriptor, int>((FieldDescriptor)(object)this.Metadata.FindColumn(column.Name), index);
            }
        }

        private sealed class GroupContext
        {
            public int Depth;

            public Func<KeyValuePair<FieldDescriptor, int>, string> KeySelector;

            public Func<KeyValuePair<FieldDescriptor, int>, bool> LeafFilter;

            public Func<KeyValuePair<FieldDescriptor, int>, bool> ChildFilter;

            public GroupContext()
            {
            }

            internal string GetNodeNameAtDepth(KeyValuePair<FieldDescriptor, int> entry)
            {
                return entry.Key.ParentNodes[this.Depth];
            }

            internal bool IsLeafAtDepth(KeyValuePair<FieldDescriptor, int> entry)
            {
                return entry.Key.ParentNodes.Length == this.Depth + 1;
            }

            internal bool HasDeeperNodes(KeyValuePair<FieldDescriptor, int> entry)
            {
                return entry.Key.ParentNodes.Length > this.Depth + 1;
            }
        }

        private sealed class ColumnNameMapper
        {
            public RecurringTransactionTable Metadata;

            public ColumnNameMapper()
            {
            }

            internal string GetRequiredQueryParameter(SqlColumn column)
            {
                if (column.IsExpression || column.IsStar)
                {
                    return "";
                }
                return ((FieldDescriptor)(object)this.Metadata.FindColumn(column.Name)).RequiredQueryParameter;
            }
        }
    }
}
