/*
 * Turns parsed SQL statements against a RecurringTransactionTable into DmlCommand objects: SELECT
 * becomes query text assembled by SelectBuilder on a QuickBooksQueryFormatter, while INSERT,
 * UPDATE and DELETE become JSON bodies written through JsonValueConverter or JsonDmlCommand.
 * Values are never inlined into DML bodies; each column's SqlParameter is found by name in the
 * CompiledStatement and written as a parameter slot by its index. Insert and update map columns to
 * (FieldDescriptor, position) pairs, let SplitSpecialFields pull out table-specific columns first,
 * then write plain, nested and custom fields before the special ones. FilterCache keeps the LINQ
 * delegates in static fields that are filled on first use and shared by every later call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Devart.Connectivity;
using Devart.Connectivity.Sql.Expressions;

namespace Devart.Data.QuickBooks
{
    /// <summary>
    /// Holds no instance state; besides its arguments, the only data shared between calls is the
    /// static delegate fields of FilterCache and SelectBuilder.OrderKeyCache.
    /// </summary>
    internal static class StatementBuilder
    {

		/// <summary>
		/// The query text goes into the builder's formatter, and as a side effect AppendSelect
		/// registers the :offset and :limit parameters on the statement, so the statement has
		/// changed by the time this returns.
		/// </summary>
		internal static DmlCommand BuildSelect(RecurringTransactionTable table, SqlSelect sqlSelect, CompiledStatement statement)
        {
            SelectBuilder builder = new SelectBuilder(statement, table);
            builder.AppendSelect(sqlSelect);
            return builder.GetStatement();
        }

        /// <summary>
        /// The body opens with a sparse member set to the string "true", then the key members from
        /// WHERE, then the SET columns. sqlUpdate.Where is cast straight to SqlBinary, so an update
        /// needs a WHERE clause made only of column-to-parameter comparisons joined by AND.
        /// </summary>
        internal static DmlCommand BuildUpdate(RecurringTransactionTable table, SqlUpdate sqlUpdate, CompiledStatement statement)
        {
            // The context holds the table so that CreateEntry can be passed as a method group to
            // the indexed Select overload below.
            UpdateContext context = new UpdateContext();
            context.Metadata = table;

            JsonValueConverter converter = new JsonValueConverter();
            converter.BeginObject();
            converter.WriteName("sparse");
            converter.WriteValue("true", DbType.String, null);
            // Writes each WHERE comparison as a member of the top-level body. For example, WHERE
            // Id = :p1 AND SyncToken = :p2 yields two members, named by each column's GetName(),
            // bound to the slots of :p1 and :p2.
            AppendKeyConditions(context.Metadata, statement, converter, (SqlBinary)sqlUpdate.Where);

            // Pairs each SET column with its position in the column list, so Values[pair.Value]
            // later finds its value: the third column gets 2 and reads Values[2]. Select is
            // deferred, so every Where built on this sequence enumerates Columns and runs
            // FindColumn again.
            IEnumerable<KeyValuePair<FieldDescriptor, int>> source = sqlUpdate.Columns.Select(new Func<SqlColumn, int, KeyValuePair<FieldDescriptor, int>>(context.CreateEntry));
            // Must run before the three Where calls below. It may replace source with a sequence
            // that leaves out the special columns, and it returns those columns, or null when the
            // table has no special case or the trigger column is absent.
            IEnumerable<KeyValuePair<FieldDescriptor, int>> specialFields = SplitSpecialFields(context.Metadata, sqlUpdate, ref source);

            // Plain fields are those that are neither nested nor custom; nested and custom fields
            // are tested on their own flags in the next two lines.
            IEnumerable<KeyValuePair<FieldDescriptor, int>> plainFields = source.Where(FilterCache.IsPlainFieldFilter ?? (FilterCache.IsPlainFieldFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsPlainField)));
            IEnumerable<KeyValuePair<FieldDescriptor, int>> subFields = source.Where(FilterCache.IsSubFieldFilter ?? (FilterCache.IsSubFieldFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsSubField)));
            IEnumerable<KeyValuePair<FieldDescriptor, int>> customFields = source.Where(FilterCache.IsCustomFieldFilter ?? (FilterCache.IsCustomFieldFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsCustomField)));

            // The write order fixes the order of members in the JSON body: plain members, nested
            // objects, the CustomField array, and last the fragments for special columns.
            AppendPlainFields(converter, sqlUpdate, statement, plainFields);
            AppendSubFields(converter, sqlUpdate, statement, subFields, 0);
            // Always writes a CustomField array, so the body holds "CustomField":[] even when no
            // custom column is set.
            AppendCustomFields(converter, sqlUpdate, statement, customFields);
            AppendSpecialFields(context.Metadata, converter, sqlUpdate, statement, specialFields);

            // Closes the object opened by BeginObject above; the converter is itself the
            // DmlCommand that is returned.
            converter.EndObject();
            return converter;
        }

        /// <summary>
        /// Same pipeline as BuildUpdate, but without the sparse flag or key members, and with its
        /// own filter delegates from FilterCache.
        /// </summary>
        internal static DmlCommand BuildInsert(RecurringTransactionTable table, SqlInsert sqlInsert, CompiledStatement statement)
        {
            InsertContext context = new InsertContext();
            context.Metadata = table;

            JsonValueConverter converter = new JsonValueConverter();
            converter.BeginObject();
            // For recurring tables every field is nested one level down in an object named by
            // GetBaseName(): base name B gives {"B":{...fields...}}. The EndObject under the same
            // test further down must stay paired with this one.
            if (context.Metadata.IsRecurring())
            {
                converter.WriteName(context.Metadata.GetBaseName());
                converter.BeginObject();
            }
            // Each pair again carries the column's position in the INSERT list, which indexes
            // sqlInsert.Values when the parameter is looked up.
            IEnumerable<KeyValuePair<FieldDescriptor, int>> source = sqlInsert.Columns.Select(new Func<SqlColumn, int, KeyValuePair<FieldDescriptor, int>>(context.CreateEntry));
            IEnumerable<KeyValuePair<FieldDescriptor, int>> specialFields = SplitSpecialFields(context.Metadata, sqlInsert, ref source);

            // These filters test the same flags as the update filters but sit in separate cache
            // fields.
            IEnumerable<KeyValuePair<FieldDescriptor, int>> plainFields = source.Where(FilterCache.IsPlainFieldForInsertFilter ?? (FilterCache.IsPlainFieldForInsertFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsPlainFieldForInsert)));
            IEnumerable<KeyValuePair<FieldDescriptor, int>> subFields = source.Where(FilterCache.IsSubFieldForInsertFilter ?? (FilterCache.IsSubFieldForInsertFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsSubFieldForInsert)));
            IEnumerable<KeyValuePair<FieldDescriptor, int>> customFields = source.Where(FilterCache.IsCustomFieldForInsertFilter ?? (FilterCache.IsCustomFieldForInsertFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsCustomFieldForInsert)));

            AppendPlainFields(converter, sqlInsert, statement, plainFields);
            AppendSubFields(converter, sqlInsert, statement, subFields, 0);
            AppendCustomFields(converter, sqlInsert, statement, customFields);
            AppendSpecialFields(context.Metadata, converter, sqlInsert, statement, specialFields);

            // Closes the wrapper object opened for recurring tables before the outer object is
            // closed.
            if (context.Metadata.IsRecurring())
            {
                converter.EndObject();
            }
            converter.EndObject();
            return converter;
        }

        /// <summary>
        /// Walks a WHERE tree, writing one member and one parameter slot per leaf comparison, left
        /// branch before right, so members follow the order of the conditions in the SQL text.
        /// </summary>
        private static void AppendKeyConditions(RecurringTransactionTable table, CompiledStatement statement, JsonDmlCommand writer, SqlBinary sqlBinary)
        {
            SqlNode left = sqlBinary.Left;
            SqlNode right = sqlBinary.Right;
            // AND nodes only recurse; both operands must themselves be SqlBinary, or the cast
            // throws InvalidCastException.
            if (sqlBinary.Operation == BinaryOperation.And)
            {
                AppendKeyConditions(table, statement, writer, (SqlBinary)left);
                AppendKeyConditions(table, statement, writer, (SqlBinary)right);
            }
            else
            {
                // Any non-AND node is taken as column-versus-parameter whatever its operator: the
                // left side must be a SqlColumn and the right a SqlParameter. The member name is
                // the column's GetName() as ColumnNameInfo.
                writer.WriteName(((ColumnNameInfo)table.FindColumn(((SqlColumn)left).Name)).GetName());
                // IndexOf turns the parameter name into its position in the compiled statement;
                // the value is bound from that slot later.
                writer.AppendParameter(statement.IndexOf(((SqlParameter)right).Name), null, null);
            }
        }

        /// <summary>
        /// Produces one of three body shapes: a recurring table gets {BaseName:{keys}};
        /// TimeActivity and Attachable get an empty object; every other table gets its key members
        /// plus either a Line array or a sparse Active=false pair.
        /// </summary>
        internal static DmlCommand BuildDelete(RecurringTransactionTable table, SqlDelete sqlDelete, CompiledStatement statement)
        {
            JsonDmlCommand writer = new JsonDmlCommand();
            writer.BeginObject();
            // Recurring deletes put the key members inside an object named by GetBaseName(), much
            // as BuildInsert nests its fields.
            if (table.IsRecurring())
            {
                writer.WriteName(table.GetBaseName());
                writer.BeginObject();
                AppendKeyConditions(table, statement, writer, (SqlBinary)sqlDelete.Where);
                writer.EndObject();
            }
            else if (table.GetTableName() != "TimeActivity" && table.GetTableName() != "Attachable")
            {
                AppendKeyConditions(table, statement, writer, (SqlBinary)sqlDelete.Where);

                // Tables without an active flag get a Line array holding one object whose Id is
                // the string "1". Tables with the flag get the sparse update form that sets Active
                // to the string "false".
                if (!table.HasActiveFlag())
                {
                    writer.WriteName("Line");
                    writer.BeginArray();
                    writer.BeginObject();
                    writer.WriteName("Id");
                    writer.WriteValue("1", DbType.String, null);
                    writer.EndObject();
                    writer.EndArray();
                }
                else
                {
                    writer.WriteName("sparse");
                    writer.WriteValue("true", DbType.String, null);
                    writer.WriteName("Active");
                    writer.WriteValue("false", DbType.String, null);
                }
            }
            writer.EndObject();
            return writer;
        }

        /// <summary>
        /// Writes each pair as a member named by the field's GetName() whose value is the bound SQL
        /// parameter. Every value must be a SqlParameter; a literal in the VALUES or SET list fails
        /// the cast.
        /// </summary>
        private static void AppendPlainFields(JsonValueConverter converter, SqlUpdateStatementBase statementBase, CompiledStatement statement, IEnumerable<KeyValuePair<FieldDescriptor, int>> fields)
        {
            foreach (KeyValuePair<FieldDescriptor, int> pair in fields)
            {
                converter.WriteName(pair.Key.GetName());
                // Array-typed fields go through AppendArrayParameter with the field's ArrayObject;
                // every other native type is a single parameter slot.
                if (pair.Key.GetNativeType() != (int)NativeType.Array)
                {
                    converter.AppendParameter(statement.IndexOf(((SqlParameter)statementBase.Values[pair.Value]).Name), pair.Key, null);
                }
                else
                {
                    converter.AppendArrayParameter(statement.IndexOf(((SqlParameter)statementBase.Values[pair.Value]).Name), pair.Key, pair.Key.ArrayObject, null);
                }
            }
        }

        /// <summary>
        /// Builds nested JSON objects from the fields' ParentNodes paths, one level per call. At
        /// depth 0, entries with ParentNodes ["A"] and child "x", and ["A","B"] with child "y",
        /// give "A":{"x":…,"B":{"y":…}}. Every entry needs more than depth parent nodes, or the key
        /// lookup throws IndexOutOfRangeException.
        /// </summary>
        private static void AppendSubFields(JsonValueConverter converter, SqlUpdateStatementBase statementBase, CompiledStatement statement, IEnumerable<KeyValuePair<FieldDescriptor, int>> fields, int depth)
        {
            GroupContext groupContext = new GroupContext();
            groupContext.Depth = depth;
            // Groups entries by the node name at the current depth, so all fields under the same
            // parent share one object; groups come out in order of first appearance.
            foreach (IGrouping<string, KeyValuePair<FieldDescriptor, int>> group in from v in fields
                                                                                    group v by v.Key.ParentNodes[depth])
            {
                converter.WriteName(group.Key);
                converter.BeginObject();
                // Entries whose path ends at this depth are written directly in the group's
                // object, named by ChildFieldName rather than GetName().
                IEnumerable<KeyValuePair<FieldDescriptor, int>> pairs = from v in @group
                                                                        where v.Key.ParentNodes.Length == depth + 1
                                                                        select v;
                // Entries with longer paths are passed down one level; the delegate is stored on
                // this call's GroupContext so each group reuses it, and it reads the same Depth as
                // the call.
                IEnumerable<KeyValuePair<FieldDescriptor, int>> deeperFields = group.Where(groupContext.ChildFilter ?? (groupContext.ChildFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(groupContext.HasDeeperNodes)));
                foreach (KeyValuePair<FieldDescriptor, int> pair in pairs)
                {
                    converter.WriteName(pair.Key.ChildFieldName);
                    if (pair.Key.GetNativeType() != (int)NativeType.Array)
                    {
                        converter.AppendParameter(statement.IndexOf(((SqlParameter)statementBase.Values[pair.Value]).Name), pair.Key, null);
                    }
                    else
                    {
                        converter.AppendArrayParameter(statement.IndexOf(((SqlParameter)statementBase.Values[pair.Value]).Name), pair.Key, pair.Key.ArrayObject, null);
                    }
                }
                // Count() enumerates the deferred filter once. An empty set would only cause a
                // call that writes nothing, so the test just skips that call.
                if (deeperFields.Count<KeyValuePair<FieldDescriptor, int>>() > 0)
                {
                    AppendSubFields(converter, statementBase, statement, deeperFields, groupContext.Depth + 1);
                }
                // The group's object closes after both its leaves and its deeper groups, so nested
                // objects end up inside their parent and leaf members come before them.
                converter.EndObject();
            }
        }

        /// <summary>
        /// Every custom field becomes one object in a single CustomField array, with DefinitionId
        /// from CustomFieldId, Name from ApiName, a fixed Type of "StringType", and the bound
        /// parameter as StringValue.
        /// </summary>
        private static void AppendCustomFields(JsonValueConverter converter, SqlUpdateStatementBase statementBase, CompiledStatement statement, IEnumerable<KeyValuePair<FieldDescriptor, int>> fields)
        {
            // The array name and brackets are written before the loop, so an empty field list
            // still yields "CustomField":[].
            converter.WriteName("CustomField");
            converter.BeginArray();
            foreach (KeyValuePair<FieldDescriptor, int> pair in fields)
            {
                converter.BeginObject();

                converter.WriteName("DefinitionId");
                converter.WriteValue(pair.Key.CustomFieldId, DbType.String, null);
                converter.WriteName("Name");
                converter.WriteValue(pair.Key.ApiName, DbType.String, null);
                converter.WriteName("Type");
                // The type is the same literal for every custom field, so each value is sent under
                // StringValue whatever the field's own type.
                converter.WriteValue("StringType", DbType.String, null);
                converter.WriteName("StringValue");
                // Like plain fields, the value is a parameter slot found by the SQL parameter's
                // name, never an inlined constant.
                converter.AppendParameter(statement.IndexOf(((SqlParameter)statementBase.Values[pair.Value]).Name), pair.Key, null);
                converter.EndObject();
            }
            converter.EndArray();
        }

        /// <summary>
        /// Picks the table-specific columns that need special JSON and removes them from the
        /// caller's source through the ref parameter. Item splits on SubItem, TimeActivity on
        /// NameOf, Customer and Department on ParentRefId, and SalesReceipt on CustomerRefId. The
        /// branches must stay in step with AppendSpecialFields, which tests the same table names in
        /// the same way.
        /// </summary>
        private static IEnumerable<KeyValuePair<FieldDescriptor, int>> SplitSpecialFields(RecurringTransactionTable table, SqlUpdateStatementBase statementBase, ref IEnumerable<KeyValuePair<FieldDescriptor, int>> source)
        {
            IEnumerable<KeyValuePair<FieldDescriptor, int>> pairs = null;
            // Table names are compared exactly. A table matching none of these names leaves source
            // untouched and returns null, so AppendSpecialFields writes nothing.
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
                                // The trigger test matches the SQL column name without regard to
                                // case, while the entry filters compare the field's GetName()
                                // exactly.
                                if (statementBase.Columns.Exists(FilterCache.IsCustomerRefColumnPredicate ?? (FilterCache.IsCustomerRefColumnPredicate = new Predicate<SqlColumn>(FilterCache.Instance.IsCustomerRefColumn))))
                                {
                                    pairs = source.Where(FilterCache.IsCustomerRefEntryFilter ?? (FilterCache.IsCustomerRefEntryFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsCustomerRefEntry)));
                                    // Each Is/IsNot filter pair is complementary, so every entry
                                    // ends up either in the returned set or in the new source,
                                    // never in both and never in neither.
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
                    // For TimeActivity, NameOf pulls EmployeeRefId and VendorRefId out with it;
                    // without a NameOf column those two stay in source and are written as ordinary
                    // fields.
                    if (statementBase.Columns.Exists(FilterCache.IsNameOfColumnPredicate ?? (FilterCache.IsNameOfColumnPredicate = new Predicate<SqlColumn>(FilterCache.Instance.IsNameOfColumn))))
                    {
                        pairs = source.Where(FilterCache.IsNameOfOrPartyRefFilter ?? (FilterCache.IsNameOfOrPartyRefFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsNameOfOrPartyRef)));
                        source = source.Where(FilterCache.IsNotNameOfOrPartyRefFilter ?? (FilterCache.IsNotNameOfOrPartyRefFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsNotNameOfOrPartyRef)));
                    }
                }
            }
            else
            {
                // For Item, only a SubItem column triggers the split, and then ParentRefId moves
                // with it; ParentRefId alone stays an ordinary field.
                if (statementBase.Columns.Exists(FilterCache.IsSubItemColumnPredicate ?? (FilterCache.IsSubItemColumnPredicate = new Predicate<SqlColumn>(FilterCache.Instance.IsSubItemColumn))))
                {
                    pairs = source.Where(FilterCache.IsSubItemOrParentRefFilter ?? (FilterCache.IsSubItemOrParentRefFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsSubItemOrParentRef)));
                    source = source.Where(FilterCache.IsNotSubItemOrParentRefFilter ?? (FilterCache.IsNotSubItemOrParentRefFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsNotSubItemOrParentRef)));
                }
            }
            // Null here tells AppendSpecialFields to do nothing; when the split happens, the
            // result is a deferred filter over the same mapped columns.
            return pairs;
        }

        /// <summary>
        /// Writes the columns removed by SplitSpecialFields, using the same table-name branches.
        /// FirstOrDefault on a KeyValuePair struct yields a pair with a null Key and Value 0 when
        /// nothing matches; the TimeActivity and Item branches test for that on their optional
        /// entries.
        /// </summary>
        private static void AppendSpecialFields(RecurringTransactionTable table, JsonValueConverter converter, SqlUpdateStatementBase statementBase, CompiledStatement statement, IEnumerable<KeyValuePair<FieldDescriptor, int>> source)
        {
            // Null means no split took place, so no special column exists for this table or
            // statement.
            if (source == null)
            {
                return;
            }
            // Each branch first re-checks that the trigger column is present, the same test
            // SplitSpecialFields made, before it looks up the entries.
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
                                    // The provider gets told whether the statement is an insert;
                                    // for an update this is false, so the same column can be
                                    // written differently in the two bodies.
                                    bool isInsert = statementBase.Type == SqlNodeType.Insert;
                                    KeyValuePair<FieldDescriptor, int> customerRef = source.FirstOrDefault<KeyValuePair<FieldDescriptor, int>>(FilterCache.IsCustomerRefEntryForSplitFilter ?? (FilterCache.IsCustomerRefEntryForSplitFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsCustomerRefEntryForSplit)));
                                    // The CustomerRefId value goes into a NullableRefValueProvider
                                    // built from its parameter slot and field, and is appended as
                                    // a fragment rather than a plain name/value member.
                                    JsonValueConverter.NullableRefValueProvider provider = new JsonValueConverter.NullableRefValueProvider(statement.IndexOf(((SqlParameter)statementBase.Values[customerRef.Value]).Name), customerRef.Key, isInsert);
                                    converter.AppendFragment(provider);
                                }
                            }
                        }
                        else
                        {
                            if (statementBase.Columns.Exists(FilterCache.IsParentRefColumnForSplitPredicate ?? (FilterCache.IsParentRefColumnForSplitPredicate = new Predicate<SqlColumn>(FilterCache.Instance.IsParentRefColumnForSplit))))
                            {
                                // For Department, ParentRefId is written as a
                                // ParentRefValueProvider fragment from its parameter slot.
                                KeyValuePair<FieldDescriptor, int> parentRef = source.FirstOrDefault<KeyValuePair<FieldDescriptor, int>>(FilterCache.IsParentRefEntryForSplitFilter ?? (FilterCache.IsParentRefEntryForSplitFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsParentRefEntryForSplit)));
                                JsonValueConverter.ParentRefValueProvider provider = new JsonValueConverter.ParentRefValueProvider(statement.IndexOf(((SqlParameter)statementBase.Values[parentRef.Value]).Name), parentRef.Key);
                                converter.AppendFragment(provider);
                            }
                        }
                    }
                    else
                    {
                        if (statementBase.Columns.Exists(FilterCache.IsParentRefColumnForSelectPredicate ?? (FilterCache.IsParentRefColumnForSelectPredicate = new Predicate<SqlColumn>(FilterCache.Instance.IsParentRefColumnForSelect))))
                        {
                            // Customer uses the same ParentRefValueProvider fragment as
                            // Department, through its own cached predicate and filter.
                            KeyValuePair<FieldDescriptor, int> parentRef = source.FirstOrDefault<KeyValuePair<FieldDescriptor, int>>(FilterCache.IsParentRefEntryForSelectFilter ?? (FilterCache.IsParentRefEntryForSelectFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsParentRefEntryForSelect)));
                            JsonValueConverter.ParentRefValueProvider provider = new JsonValueConverter.ParentRefValueProvider(statement.IndexOf(((SqlParameter)statementBase.Values[parentRef.Value]).Name), parentRef.Key);
                            converter.AppendFragment(provider);
                        }
                    }
                }
                else
                {
                    if (statementBase.Columns.Exists(FilterCache.IsNameOfColumnForUpdatePredicate ?? (FilterCache.IsNameOfColumnForUpdatePredicate = new Predicate<SqlColumn>(FilterCache.Instance.IsNameOfColumnForUpdate))))
                    {
                        // The three lookups take the first matching entry each; EmployeeRefId and
                        // VendorRefId may be absent, NameOf is present because the trigger test
                        // passed.
                        KeyValuePair<FieldDescriptor, int> nameOf = source.FirstOrDefault<KeyValuePair<FieldDescriptor, int>>(FilterCache.IsNameOfEntryFilter ?? (FilterCache.IsNameOfEntryFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsNameOfEntry)));
                        KeyValuePair<FieldDescriptor, int> employeeRef = source.FirstOrDefault<KeyValuePair<FieldDescriptor, int>>(FilterCache.IsEmployeeRefEntryFilter ?? (FilterCache.IsEmployeeRefEntryFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsEmployeeRefEntry)));
                        KeyValuePair<FieldDescriptor, int> vendorRef = source.FirstOrDefault<KeyValuePair<FieldDescriptor, int>>(FilterCache.IsVendorRefEntryFilter ?? (FilterCache.IsVendorRefEntryFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsVendorRefEntry)));
                        // NameOf is written as an ordinary member first; its ParameterValue index
                        // is what the conditional members below refer to.
                        converter.WriteName(nameOf.Key.GetName());
                        DmlCommand.ParameterValue nameOfValue = converter.AppendParameter(statement.IndexOf(((SqlParameter)statementBase.Values[nameOf.Value]).Name), nameOf.Key, null);
                        // A null Key means the column was not in the statement, so no member is
                        // written for it.
                        if (employeeRef.Key != null)
                        {
                            // The member is named by the field's first parent node and receives
                            // NameOf's parameter index and the literal "Employee" as its condition
                            // arguments; the prefix and suffix wrap the bound value as
                            // {"value":…}.
                            JsonDmlCommand.ConditionalMember employeeValue = converter.AppendConditionalMember(statement.IndexOf(((SqlParameter)statementBase.Values[employeeRef.Value]).Name), employeeRef.Key, employeeRef.Key.ParentNodes[0], nameOfValue.GetIndex(), DbType.String, "Employee");
                            employeeValue.SetPrefix("{\"value\":");
                            employeeValue.SetSuffix("}");
                        }
                        if (vendorRef.Key != null)
                        {
                            JsonDmlCommand.ConditionalMember vendorValue = converter.AppendConditionalMember(statement.IndexOf(((SqlParameter)statementBase.Values[vendorRef.Value]).Name), vendorRef.Key, vendorRef.Key.ParentNodes[0], nameOfValue.GetIndex(), DbType.String, "Vendor");
                            vendorValue.SetPrefix("{\"value\":");
                            vendorValue.SetSuffix("}");
                        }
                    }
                }
            }
            else
            {
                if (statementBase.Columns.Exists(FilterCache.IsSubItemColumnForUpdatePredicate ?? (FilterCache.IsSubItemColumnForUpdatePredicate = new Predicate<SqlColumn>(FilterCache.Instance.IsSubItemColumnForUpdate))))
                {
                    KeyValuePair<FieldDescriptor, int> subItem = source.FirstOrDefault<KeyValuePair<FieldDescriptor, int>>(FilterCache.IsSubItemEntryFilter ?? (FilterCache.IsSubItemEntryFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsSubItemEntry)));
                    KeyValuePair<FieldDescriptor, int> parentRef = source.FirstOrDefault<KeyValuePair<FieldDescriptor, int>>(FilterCache.IsParentRefEntryForUpdateFilter ?? (FilterCache.IsParentRefEntryForUpdateFilter = new Func<KeyValuePair<FieldDescriptor, int>, bool>(FilterCache.Instance.IsParentRefEntryForUpdate)));
                    // SubItem is written as an ordinary member, and its ParameterValue index
                    // becomes the condition for ParentRefId.
                    converter.WriteName(subItem.Key.GetName());
                    DmlCommand.ParameterValue subItemValue = converter.AppendParameter(statement.IndexOf(((SqlParameter)statementBase.Values[subItem.Value]).Name), subItem.Key, null);
                    if (parentRef.Key != null)
                    {
                        // ParentRefId becomes a conditional member keyed on SubItem's parameter
                        // index with a Boolean true as the condition value, and its bound value is
                        // wrapped as {"value":…}.
                        JsonDmlCommand.ConditionalMember parentRefValue = converter.AppendConditionalMember(statement.IndexOf(((SqlParameter)statementBase.Values[parentRef.Value]).Name), parentRef.Key, parentRef.Key.ParentNodes[0], subItemValue.GetIndex(), DbType.Boolean, true);
                        parentRefValue.SetPrefix("{\"value\":");
                        parentRefValue.SetSuffix("}");
                    }
                }
            }
        }

        /// <summary>
        /// Maps a SQL column name to the name used in query text. The column must exist and be a
        /// FieldDescriptor, or the cast fails. With forSelectList, custom fields map to "*" so the
        /// select list widens to every field.
        /// </summary>
        private static string GetApiFieldName(RecurringTransactionTable table, string name, bool forSelectList = false)
        {
            FieldDescriptor field = (FieldDescriptor)table.FindColumn(name);

            // Select-list names use ApiName alone; the parent-id and nested rules below apply only
            // to WHERE and ORDER BY.
            if (forSelectList)
            {
                if (!field.IsCustomField)
                {
                    return field.ApiName;
                }
                return "*";
            }
            // Parent-id columns are always queried through the entity's own Id.
            if (field.IsParentId)
            {
                return "Id";
            }
            // Nested fields are addressed by path: a non-reference field with ParentFieldName "A"
            // and ChildFieldName "b" gives "A.b", while a reference field gives just "A".
            if (field.IsSubField)
            {
                if (field.GetNativeType() == (int)NativeType.Reference)
                {
                    return field.ParentFieldName;
                }
                return field.ParentFieldName + "." + field.ChildFieldName;
            }
            // An ApiName of "*" is no usable filter name, so the column's own GetName() is used in
            // its place.
            if (field.ApiName == "*")
            {
                return field.GetName();
            }
            return field.ApiName;
        }

        /// <summary>
        /// Builds the extra query string joined with "&amp;": selected columns' values "x" and "y"
        /// give "x&amp;y". Null and empty values are dropped, duplicates are kept, and an unlocked
        /// table gives an empty string.
        /// </summary>
        private static string BuildRequiredQueryParameters(RecurringTransactionTable table, List<SqlColumn> columns)
        {
            ColumnNameMapper mapper = new ColumnNameMapper();
            mapper.Metadata = table;
            // Child tables look up their parent through the context by Prefix and take the
            // parameters from every parent column that has one, whatever columns were selected.
            if (mapper.Metadata.IsChildTable())
            {
                RecurringTransactionTable parentTable = (RecurringTransactionTable)mapper.Metadata.GetContext().GetTable(mapper.Metadata.Prefix);
                if (parentTable.IsLocked())
                {
                    // Casts each parent column to FieldDescriptor inside the cached delegates and
                    // keeps only non-empty RequiredQueryParameter values, in column order.
                    string[] value = parentTable.GetColumns().Where<ColumnMetadata>(FilterCache.HasRequiredQueryParameterFilter ?? (FilterCache.HasRequiredQueryParameterFilter = new Func<ColumnMetadata, bool>(FilterCache.Instance.HasRequiredQueryParameter))).Select<ColumnMetadata, string>(FilterCache.RequiredQueryParameterSelector ?? (FilterCache.RequiredQueryParameterSelector = new Func<ColumnMetadata, string>(FilterCache.Instance.GetRequiredQueryParameter))).ToArray<string>();
                    return string.Join("&", value);
                }
                return string.Empty;
            }
            // Non-child tables add parameters only when the table itself is locked.
            if (!mapper.Metadata.IsLocked())
            {
                return "";
            }
            // Only the selected columns count here; expression and star columns give "" through
            // ColumnNameMapper and are filtered out together with nulls.
            string[] parameters = columns.Select<SqlColumn, string>(new Func<SqlColumn, string>(mapper.GetRequiredQueryParameter)).Where<string>(FilterCache.IsNonEmptyStringFilter ?? (FilterCache.IsNonEmptyStringFilter = new Func<string, bool>(FilterCache.Instance.IsNonEmptyString))).ToArray<string>();
            return string.Join("&", parameters);
        }

        /// <summary>
        /// Holds one SELECT translation: AppendSelect writes the text and parameter slots into the
        /// formatter, and GetStatement hands the same formatter back as the command.
        /// </summary>
        private sealed class SelectBuilder
        {
            /// <summary>
            /// Receives plain text through AppendText and parameter slots through AppendParameter,
            /// in the order they should appear.
            /// </summary>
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

            /// <summary>
            /// Emits SELECT list FROM entity [WHERE …] [ORDER BY …] STARTPOSITION slot MAXRESULTS
            /// slot. Child tables are queried through their parent's entity with SELECT *, and
            /// recurring tables through RecurringTransaction plus a Type filter.
            /// </summary>
            internal void AppendSelect(SqlSelect select)
            {
                // The non-child path keeps the requested columns and ORDER BY; the else branch
                // handles child tables.
                if (!this.table.IsChildTable())
                {
                    this.formatter.AppendText("SELECT ");
                    string selectList = "";
                    bool hasColumns = false;
                    // Recurring tables always select every field, whatever columns were requested.
                    if (this.table.IsRecurring())
                    {
                        selectList = "*";
                    }
                    else
                    {
                        for (int i = 0; i < select.Columns.Count; i++)
                        {
                            // An expression column turns the whole list into count(*) and ends the
                            // loop, overwriting names already gathered: columns Id, COUNT(x) yield
                            // count(*).
                            if (select.Columns[i].IsExpression)
                            {
                                selectList = "count(*)";
                                break;
                            }
                            // Empty names are skipped, and the hasColumns flag puts commas only
                            // between names that were kept.
                            string apiName = StatementBuilder.GetApiFieldName(this.table, select.Columns[i].Name, true);
                            if (!string.IsNullOrEmpty(apiName))
                            {
                                // A "*" from a custom field, or from a column whose ApiName is
                                // "*", replaces the list and ends the loop, so the query selects
                                // every field.
                                if (apiName == "*")
                                {
                                    selectList = "*";
                                    break;
                                }
                                if (hasColumns)
                                {
                                    selectList += ",";
                                }
                                hasColumns = true;
                                selectList += apiName;
                            }
                        }
                    }
                    this.formatter.AppendText(selectList);
                    // From must be a SqlTable when the table is not recurring; its Name is used as
                    // the entity.
                    string entityName = (this.table.IsRecurring() ? "RecurringTransaction" : ((SqlTable)select.From).Name);
                    this.formatter.AppendText(" FROM " + entityName + " ");
                    if (select.Where != null)
                    {
                        this.formatter.AppendText(" WHERE ");
                        this.AppendCondition(select.Where, this.formatter);
                    }
                    // The Type filter is joined to the user's WHERE with AND, or starts a WHERE of
                    // its own. For base name B with no WHERE, the text becomes SELECT * FROM
                    // RecurringTransaction  WHERE Type = 'B'.
                    if (this.table.IsRecurring())
                    {
                        this.formatter.AppendText((select.Where == null ? " WHERE " : " AND "));
                        this.formatter.AppendText("Type = '" + this.table.GetBaseName() + "' ");
                    }
                    // Each ORDER BY item must be a plain SqlColumn; it is renamed through
                    // GetApiFieldName and items are separated by commas.
                    if (select.OrderBy != null && select.OrderBy.Count > 0)
                    {
                        this.formatter.AppendText(" ORDER BY ");
                        for (int j = 0; j < select.OrderBy.Count; j++)
                        {
                            this.formatter.AppendText(string.Concat(StatementBuilder.GetApiFieldName(this.table, ((SqlColumn)select.OrderBy[j].Argument).Name, false), " ", (select.OrderBy[j].Ascending ? "ASC" : "DESC")));
                            if (j < select.OrderBy.Count - 1)
                            {
                                this.formatter.AppendText(",");
                            }
                        }
                    }
                }
                else
                {
                    // The child table's Prefix names its parent table in the context, and the
                    // parent entity is the one queried.
                    RecurringTransactionTable parentTable = (RecurringTransactionTable)this.table.GetContext().GetTable(this.table.Prefix);
                    string entityName = (parentTable.IsRecurring() ? "RecurringTransaction" : this.table.Prefix);
                    this.formatter.AppendText("SELECT * FROM " + entityName);
                    if (select.Where != null)
                    {
                        this.formatter.AppendText(" WHERE ");
                        this.AppendCondition(select.Where, this.formatter);
                    }
                    // When the parent is recurring, the Type filter is added and any ORDER BY is
                    // left out.
                    if (parentTable.IsRecurring())
                    {
                        this.formatter.AppendText((select.Where == null ? " WHERE " : " AND "));
                        this.formatter.AppendText("Type = '" + parentTable.GetBaseName() + "' ");
                    }
                    else if (select.OrderBy != null && select.OrderBy.Count == 1)
                    {
                        // Only a single ORDER BY item is honored, and only its direction is used:
                        // the sort column is always the parent's key column. Single() throws
                        // InvalidOperationException unless exactly one parent column is a key.
                        this.formatter.AppendText(" ORDER BY ");
                        this.formatter.AppendText(string.Concat(((FieldDescriptor)parentTable.GetColumns().Single<ColumnMetadata>(OrderKeyCache.KeyFilter ?? (OrderKeyCache.KeyFilter = new Func<ColumnMetadata, bool>(OrderKeyCache.Instance.IsKeyAttribute)))).ApiName, " ", (select.OrderBy[0].Ascending ? "ASC" : "DESC")));
                    }
                }
                // -1 marks a missing LIMIT or OFFSET; the values are bound as parameters rather
                // than written into the text.
                int offset = -1;
                int limit = -1;
                if (select.Limit != null)
                {
                    // Count and Offset must be SqlConstant nodes whose value text parses as an
                    // int: LIMIT 10 OFFSET 20 gives limit 10 and offset 20. Any other node fails
                    // the cast, and non-numeric text throws FormatException.
                    limit = int.Parse(((SqlConstant)select.Limit.Count).Value.ToString());
                    if (select.Limit.Offset != null)
                    {
                        offset = int.Parse(((SqlConstant)select.Limit.Offset).Value.ToString());
                    }
                }
                // The two names are registered on the statement before IndexOf looks them up for
                // the slots just below.
                this.statement.SetParameter(":offset", DbType.Int32, offset);
                this.statement.SetParameter(":limit", DbType.Int32, limit);
                // Paging is always appended, even when the query has no LIMIT, in which case both
                // slots carry -1.
                this.formatter.AppendText(" STARTPOSITION ");
                this.formatter.AppendParameter(this.statement.IndexOf(":offset"), null, null);
                this.formatter.AppendText(" MAXRESULTS ");
                this.formatter.AppendParameter(this.statement.IndexOf(":limit"), null, null);
                // The formatter's required flag follows whether the table is the deleted-records
                // table.
                this.formatter.SetRequired(this.table.IsDeleted());
                // Attaches the extra query string built from the selected columns, or from the
                // parent's columns for child tables.
                this.formatter.SetExtraQuery(StatementBuilder.BuildRequiredQueryParameters(this.table, select.Columns));
            }

            /// <summary>
            /// Writes a WHERE tree as text, recursing through AND nodes and writing each leaf as
            /// field, operator and value. A node of a type not handled here appends nothing.
            /// </summary>
            private void AppendCondition(SqlNode node, QuickBooksQueryFormatter target)
            {
                // AND nodes write left, then " AND ", then right, keeping the SQL order; no
                // parentheses are written.
                if (IsAndNode(node))
                {
                    this.AppendCondition(((SqlBinary)node).Left, target);
                    target.AppendText(" AND ");
                    this.AppendCondition(((SqlBinary)node).Right, target);
                }
                else
                {
                    // IS NULL and IS NOT NULL become comparisons with a quoted single space: X IS
                    // NULL is written as X=' ' and X IS NOT NULL as X!=' '.
                    if (node.Type == SqlNodeType.Unary)
                    {
                        SqlUnary argument = (SqlUnary)node;
                        target.AppendText(StatementBuilder.GetApiFieldName(this.table, ((SqlColumn)argument.Argument).Name, false));
                        if (argument.Operation == UnaryOperation.IsNull)
                        {
                            target.AppendText(SelectBuilder.GetOperator(BinaryOperation.Equal));
                        }
                        else if (argument.Operation != UnaryOperation.IsNotNull)
                        {
                            throw new InvalidOperationException(string.Format("Unsupported UnaryOperation '{0}'.", argument.Operation));
                        }
                        else
                        {
                            target.AppendText(SelectBuilder.GetOperator(BinaryOperation.NotEqual));
                        }
                        // The comparison value is this fixed quoted space, not a bound parameter.
                        target.AppendText("' '");
                    }
                    else if (node.Type == SqlNodeType.Binary)
                    {
                        // The left side must be a SqlColumn. Any operation other than the six
                        // comparisons, OR included, makes GetOperator throw NotSupportedException.
                        // No spaces surround the operator.
                        SqlBinary sqlBinary = (SqlBinary)node;
                        target.AppendText(StatementBuilder.GetApiFieldName(this.table, ((SqlColumn)sqlBinary.Left).Name, false) + SelectBuilder.GetOperator(sqlBinary.Operation));
                        this.AppendValue(sqlBinary.Right, (SqlColumn)sqlBinary.Left, target);
                    }
                    else if (node.Type == SqlNodeType.Like)
                    {
                        // LIKE writes the pattern through AppendValue, so it is either a formatted
                        // constant or a parameter slot.
                        SqlLike sqlLike = (SqlLike)node;
                        target.AppendText(StatementBuilder.GetApiFieldName(this.table, ((SqlColumn)sqlLike.Argument).Name, false) + " LIKE ");
                        this.AppendValue(sqlLike.Pattern, (SqlColumn)sqlLike.Argument, target);
                    }
                    else if (node.Type == SqlNodeType.In)
                    {
                        // IN writes each list item through AppendValue, separated by commas inside
                        // parentheses; every item is typed by the same column.
                        SqlIn sqlIn = (SqlIn)node;
                        target.AppendText(StatementBuilder.GetApiFieldName(this.table, ((SqlColumn)sqlIn.Argument).Name, false) + " IN (");
                        for (int i = 0; i < sqlIn.Expressions.Count; i++)
                        {
                            if (i > 0)
                            {
                                target.AppendText(",");
                            }
                            this.AppendValue(sqlIn.Expressions[i], (SqlColumn)sqlIn.Argument, target);
                        }
                        target.AppendText(")");
                    }
                }
            }

            /// <summary>
            /// True only for a binary node whose operation is And; any other node is treated as a
            /// leaf.
            /// </summary>
            private static bool IsAndNode(SqlNode node)
            {
                if (node.Type == SqlNodeType.Binary)
                {
                    if (((SqlBinary)node).Operation == BinaryOperation.And)
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Maps the six comparison operations to their text; any other operation throws
            /// NotSupportedException, which callers do not catch.
            /// </summary>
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
                // This also covers And, but AppendCondition sends And nodes down the recursive
                // path before this is reached.
                throw new NotSupportedException(operation.ToString());
            }

            /// <summary>
            /// Writes a comparison value using the column's metadata: constants through WriteValue
            /// with the column's DbType, parameters as slots.
            /// </summary>
            private void AppendValue(SqlNode node, SqlColumn column, QuickBooksQueryFormatter target)
            {
                ColumnMetadata metadata = this.table.FindColumn(column.Name);
                // Any non-parameter node is assumed to be a SqlConstant; other expressions fail
                // the cast.
                if (node.Type != SqlNodeType.Parameter)
                {
                    target.WriteValue(((SqlConstant)node).Value, metadata.GetDbType(), (ColumnNameInfo)metadata);
                }
                else
                {
                    target.AppendParameter(this.statement.IndexOf(((SqlParameter)node).Name), metadata, null);
                }
            }

            /// <summary>
            /// Holds the key-column filter used for child-table ORDER BY, filled on first use and
            /// then shared.
            /// </summary>
            [Serializable]
            private sealed class OrderKeyCache
            {
                /// <summary>
                /// Null until the first child-table ORDER BY, then reused by every later call.
                /// </summary>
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

        /// <summary>
        /// Carries the table so CreateEntry can turn SET columns into descriptor pairs; BuildUpdate
        /// sets Metadata before using it.
        /// </summary>
        private sealed class UpdateContext
        {
            public RecurringTransactionTable Metadata;

            public UpdateContext()
            {
            }

            /// <summary>
            /// Looks the column up by name and pairs it with its list position; the lookup result
            /// must be a FieldDescriptor, or the cast throws.
            /// </summary>
            internal KeyValuePair<FieldDescriptor, int> CreateEntry(SqlColumn column, int index)
            {
                return new KeyValuePair<FieldDescriptor, int>((FieldDescriptor)this.Metadata.FindColumn(column.Name), index);
            }
        }

        /// <summary>
        /// Holds every delegate the builder passes to LINQ and List.Exists; each static field
        /// starts null and is set by the first call that needs it.
        /// </summary>
        [Serializable]
        private sealed class FilterCache
        {
            /// <summary>
            /// Created in the static constructor, so each delegate is bound to this single
            /// instance.
            /// </summary>
            public static readonly StatementBuilder.FilterCache Instance;

            /// <summary>
            /// The update and insert field filters are kept separately though they test the same
            /// flags.
            /// </summary>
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

            /// <summary>
            /// Runs once, before any field is read, so Instance exists by the time a delegate is
            /// built from it.
            /// </summary>
            static FilterCache()
            {
                StatementBuilder.FilterCache.Instance = new StatementBuilder.FilterCache();
            }

            public FilterCache()
            {
            }

            /// <summary>
            /// Plain means neither nested nor custom, so plain fields are disjoint from both other
            /// groups.
            /// </summary>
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

            /// <summary>
            /// Column predicates match the SQL name without regard to case; the entry filters below
            /// compare GetName() exactly.
            /// </summary>
            internal bool IsSubItemColumn(SqlColumn column)
            {
                return column.Name.Equals("SubItem", StringComparison.InvariantCultureIgnoreCase);
            }

            /// <summary>
            /// Selects the Item special entries: SubItem and ParentRefId.
            /// </summary>
            internal bool IsSubItemOrParentRef(KeyValuePair<FieldDescriptor, int> entry)
            {
                if (entry.Key.GetName() == "SubItem")
                {
                    return true;
                }
                return entry.Key.GetName() == "ParentRefId";
            }

            /// <summary>
            /// Exact complement of IsSubItemOrParentRef, so the split loses and duplicates no
            /// entry.
            /// </summary>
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

            /// <summary>
            /// Selects the TimeActivity special entries: NameOf, EmployeeRefId and VendorRefId.
            /// </summary>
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

            /// <summary>
            /// Used for Customer; Department and the special-field writer each use their own copy
            /// of the same test.
            /// </summary>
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

            /// <summary>
            /// Casts the metadata to FieldDescriptor; null and empty parameters both count as
            /// absent.
            /// </summary>
            internal bool HasRequiredQueryParameter(ColumnMetadata col)
            {
                return !string.IsNullOrEmpty(((FieldDescriptor)col).RequiredQueryParameter);
            }

            internal string GetRequiredQueryParameter(ColumnMetadata col)
            {
                return ((FieldDescriptor)col).RequiredQueryParameter;
            }

            /// <summary>
            /// Drops the empty strings ColumnNameMapper returns for expression and star columns,
            /// and nulls as well.
            /// </summary>
            internal bool IsNonEmptyString(string str)
            {
                return !string.IsNullOrEmpty(str);
            }
        }

        /// <summary>
        /// Plays the same role as UpdateContext for INSERT columns; BuildInsert sets Metadata
        /// before the first CreateEntry.
        /// </summary>
        private sealed class InsertContext
        {
            public RecurringTransactionTable Metadata;

            public InsertContext()
            {
            }

            /// <summary>
            /// The index is the column's position in the INSERT list and is used to read
            /// sqlInsert.Values.
            /// </summary>
            internal KeyValuePair<FieldDescriptor, int> CreateEntry(SqlColumn column, int index)
            {
                return new KeyValuePair<FieldDescriptor, int>((FieldDescriptor)this.Metadata.FindColumn(column.Name), index);
            }
        }

        /// <summary>
        /// Holds the current depth for one AppendSubFields call so depth-dependent tests can be
        /// used as delegates.
        /// </summary>
        private sealed class GroupContext
        {
            /// <summary>
            /// Set once at the start of AppendSubFields and equal to its depth argument.
            /// </summary>
            public int Depth;

            public Func<KeyValuePair<FieldDescriptor, int>, string> KeySelector;

            public Func<KeyValuePair<FieldDescriptor, int>, bool> LeafFilter;

            /// <summary>
            /// Cached per GroupContext, so each AppendSubFields call builds it at most once.
            /// </summary>
            public Func<KeyValuePair<FieldDescriptor, int>, bool> ChildFilter;

            public GroupContext()
            {
            }

            /// <summary>
            /// Returns the path node at the current depth, the same key AppendSubFields groups by.
            /// </summary>
            internal string GetNodeNameAtDepth(KeyValuePair<FieldDescriptor, int> entry)
            {
                return entry.Key.ParentNodes[this.Depth];
            }

            /// <summary>
            /// True when the path ends at this depth: with Depth 0, ParentNodes ["A"] is a leaf and
            /// ["A","B"] is not.
            /// </summary>
            internal bool IsLeafAtDepth(KeyValuePair<FieldDescriptor, int> entry)
            {
                return entry.Key.ParentNodes.Length == this.Depth + 1;
            }

            /// <summary>
            /// True when the path goes past this depth, so the entry is written by the next
            /// recursion level.
            /// </summary>
            internal bool HasDeeperNodes(KeyValuePair<FieldDescriptor, int> entry)
            {
                return entry.Key.ParentNodes.Length > this.Depth + 1;
            }
        }

        /// <summary>
        /// Carries the table so GetRequiredQueryParameter can be passed as a method group when
        /// mapping selected columns.
        /// </summary>
        private sealed class ColumnNameMapper
        {
            public RecurringTransactionTable Metadata;

            public ColumnNameMapper()
            {
            }

            /// <summary>
            /// Expression and star columns have no field and give ""; any other column must resolve
            /// to a FieldDescriptor, whose RequiredQueryParameter may be null and is dropped by the
            /// caller's filter.
            /// </summary>
            internal string GetRequiredQueryParameter(SqlColumn column)
            {
                if (column.IsExpression || column.IsStar)
                {
                    return "";
                }
                return ((FieldDescriptor)this.Metadata.FindColumn(column.Name)).RequiredQueryParameter;
            }
        }
    }
}
