/*
 * Converts column values to and from QuickBooks JSON for write commands. GetDefaultValue picks a
 * default per column. ToJsonString turns a column's JSON-array text into the array that is sent,
 * converting elements one by one for simple arrays. When the column names another table, it goes
 * through BuildComplexArray instead, which rebuilds each object from that table's columns and uses
 * AddNestedFields to place sub fields inside nested objects. Two nested providers build parent and
 * reference fragments from a statement parameter.
 */
namespace Devart.Data.QuickBooks
{
    using Devart.Connectivity;
    using Devart.Connectivity.Sql;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Runtime.CompilerServices;

    internal class JsonValueConverter : JsonDmlCommand
    {
        /// <summary>
        /// Employee PrimaryAddr_City and PrimaryAddr_PostalCode use the column's own default, and
        /// Item Description gets a single space. Every other column, including the rest of
        /// Employee, falls to the string rule: an empty string when not nullable, and null when
        /// nullable or not a string.
        /// </summary>
        protected override object GetDefaultValue(ColumnNameInfo column)
        {
            if (column == null)
            {
                return null;
            }
            if (column.GetTableName() == "Employee")
            {
                if ((column.GetName() == "PrimaryAddr_City") || (column.GetName() == "PrimaryAddr_PostalCode"))
                {
                    return column.GetDefaultValue();
                }
            }
            else if ((column.GetTableName() == "Item") && (column.GetName() == "Description"))
            {
                return " ";
            }
            if (column.GetNativeType() == (int)NativeType.String)
            {
                if (!column.IsNullable())
                {
                    return string.Empty;
                }
                return null;
            }
            return null;
        }

        protected override string ToJsonString(DmlCommand.Part parameter, object value)
        {
            // value as string is null for any non-string value, so null, DBNull, an empty string
            // and every non-string object all give an empty array; only non-empty text is parsed.
            if ((value is DBNull) || string.IsNullOrEmpty(value as string))
            {
                return "[]";
            }
            JArray qbComplexValue = null;
            FieldDescriptor field = (FieldDescriptor) ((DmlCommand.ParameterValue) parameter).GetColumn();
            JArray parsed = null;
            try
            {
                parsed = JArray.Parse(value.ToString());
            }
            catch
            {
                throw new FormatException(string.Format("The value of the column {0} has incorrect JSON format.", field.GetName()));
            }
            // ArrayObject is either empty, an integer read as the DbType for simple elements, or a
            // table name. When it is empty, TryParse is never reached and elements convert as
            // DbType.String.
            int dbType = (int) DbType.String;
            if (!string.IsNullOrEmpty(field.ArrayObject) && !int.TryParse(field.ArrayObject, out dbType))
            {
                qbComplexValue = this.BuildComplexArray(field, parsed);
            }
            else
            {
                qbComplexValue = new JArray();
                foreach (JValue element in parsed)
                {
                    qbComplexValue.Add(new JValue(base.ConvertValue(element.Value, (DbType) dbType, field)));
                }
            }
            return qbComplexValue.ToString();
        }

        /// <summary>
        /// Returns an empty array if the context has no table named field.ArrayObject; every row
        /// must be a JObject. Hidden columns without a DmlApiName and surrogate keys are skipped. A
        /// column is read from the row property of the same name, or else by following its
        /// ParentNodes down to ChildFieldName. Rows that yield no values are dropped.
        /// </summary>
        private JArray BuildComplexArray(FieldDescriptor field, JArray rows)
        {
            JArray result = new JArray();
            RecurringTransactionTable ecEntity;
            if (field.GetTable().GetContext().Contains(field.ArrayObject))
            {
                ecEntity = (RecurringTransactionTable) field.GetTable().GetContext().GetTable(field.ArrayObject);
            }
            else
            {
                return result;
            }
            foreach (JObject common in rows)
            {
                List<KeyValuePair<FieldDescriptor, object>> list = new List<KeyValuePair<FieldDescriptor, object>>();
                foreach (FieldDescriptor attribute in ecEntity.GetColumns())
                {
                    if (attribute.IsHidden() && string.IsNullOrEmpty(attribute.DmlApiName))
                    {
                        continue;
                    }
                    if (!attribute.SurrogateKey)
                    {
                        if (common[attribute.GetName()] != null)
                        {
                            object fieldValue = null;
                            // A JSON null is passed on as an empty array, so the column comes back
                            // as [].
                            if (attribute.GetNativeType() == (int)NativeType.Array)
                            {
                                if (common[attribute.GetName()].Type == JTokenType.Null)
                                {
                                    fieldValue = this.BuildComplexArray(attribute, new JArray());
                                }
                                else
                                {
                                    fieldValue = this.BuildComplexArray(attribute, (JArray) common[attribute.GetName()]);
                                }
                            }
                            else
                            {
                                fieldValue = base.ConvertValue(((JValue) common[attribute.GetName()]).Value, attribute.GetDbType(), attribute);
                            }
                            list.Add(new KeyValuePair<FieldDescriptor, object>(attribute, fieldValue));
                            continue;
                        }
                        if ((attribute.ParentNodes == null) || (attribute.ParentNodes.Length == 0))
                        {
                            continue;
                        }
                        JObject node = common;
                        // Example: ParentNodes ["BillAddr"] with ChildFieldName City reads
                        // row.BillAddr.City. A missing step, or a step that is not an object,
                        // leaves node null and the column is skipped.
                        foreach (string parentNode in attribute.ParentNodes)
                        {
                            if (node?[parentNode] == null)
                            {
                                node = null;
                                break;
                            }
                            node = node[parentNode] as JObject;
                        }
                        if (node == null)
                        {
                            continue;
                        }
                        JValue value = node[attribute.ChildFieldName] as JValue;
                        if (value != null)
                        {
                            object nestedValue = base.ConvertValue(value.Value, attribute.GetDbType(), attribute);
                            list.Add(new KeyValuePair<FieldDescriptor, object>(attribute, nestedValue));
                            continue;
                        }
                    }
                    continue;
                }
                if (list.Count <= 0)
                {
                    continue;
                }
                JObject item = new JObject();
                result.Add(item);
                // Plain fields become properties named by DmlApiName, or by the column name when
                // that is empty; sub fields go to AddNestedFields. Names must be unique within a
                // row, since JObject.Add throws on a repeated name.
                using (IEnumerator<IGrouping<bool, KeyValuePair<FieldDescriptor, object>>> enumerator = Enumerable.GroupBy<KeyValuePair<FieldDescriptor, object>, bool>(list, pair => pair.Key.IsSubField).GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        IGrouping<bool, KeyValuePair<FieldDescriptor, object>> current = enumerator.Current;
                        if (!current.Key)
                        {
                            foreach (KeyValuePair<FieldDescriptor, object> fieldPair in current)
                            {
                                string propertyName = !string.IsNullOrEmpty(fieldPair.Key.DmlApiName) ? fieldPair.Key.DmlApiName : fieldPair.Key.GetName();
                                item.Add(propertyName, (fieldPair.Value is JArray) ? ((JToken) fieldPair.Value) : new JValue(fieldPair.Value));
                            }
                        }
                        else
                        {
                            this.AddNestedFields(item, current, 0);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Groups fields by their parent node at this depth and adds one object per group. Fields
        /// whose path ends at this depth go in under ChildFieldName, and longer paths recurse; each
        /// field needs more than depth parent nodes. Example: ["A"] with child x and ["A","B"] with
        /// child y give {"A": {"x": …, "B": {"y": …}}}.
        /// </summary>
        private void AddNestedFields(JObject target, IEnumerable<KeyValuePair<FieldDescriptor, object>> fields, int depth)
        {
            using (IEnumerator<IGrouping<string, KeyValuePair<FieldDescriptor, object>>> enumerator = fields.GroupBy<KeyValuePair<FieldDescriptor, object>, string>(pair => pair.Key.ParentNodes[depth]).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    IGrouping<string, KeyValuePair<FieldDescriptor, object>> current = enumerator.Current;
                    JObject value = new JObject();
                    target.Add(current.Key, value);
                    IEnumerable<KeyValuePair<FieldDescriptor, object>> leafFields = current.Where<KeyValuePair<FieldDescriptor, object>>(pair => pair.Key.ParentNodes.Length == depth + 1);
                    IEnumerable<KeyValuePair<FieldDescriptor, object>> deeperFields = current.Where<KeyValuePair<FieldDescriptor, object>>(pair => pair.Key.ParentNodes.Length > depth + 1);
                    foreach (KeyValuePair<FieldDescriptor, object> pair in leafFields)
                    {
                        value.Add(pair.Key.ChildFieldName, (pair.Value is JArray) ? ((JToken) pair.Value) : new JValue(pair.Value));
                    }
                    if (Enumerable.Count<KeyValuePair<FieldDescriptor, object>>(deeperFields) > 0)
                    {
                        this.AddNestedFields(value, deeperFields, depth + 1);
                    }
                }
            }
        }

        /// <summary>
        /// A non-string or empty parameter counts as no parent. Customer gets "Job": false, or
        /// "Job": true plus a ParentRef; Department gets a null or filled ParentRef; other tables
        /// get an empty string.
        /// </summary>
        internal class ParentRefValueProvider : JsonDmlCommand.DeferredFragment
        {
            public ParentRefValueProvider(int index, ColumnMetadata column) : base(index, column, null)
            {
            }

            public override string BuildParentRefClause(CompiledStatement statement)
            {
                string parentId = statement.GetParameter(base.GetIndex()).GetValueOrNull() as string;
                if (base.GetColumn().GetTableName() == "Customer")
                {
                    if (string.IsNullOrEmpty(parentId))
                    {
                        return "\"Job\": false";
                    }
                    return ("\"Job\": true, \"ParentRef\":{ \"value\": \"" + parentId + "\" }");
                }
                if (base.GetColumn().GetTableName() == "Department")
                {
                    if (string.IsNullOrEmpty(parentId))
                    {
                        return "\"ParentRef\":null";
                    }
                    return (" \"ParentRef\":{ \"value\": \"" + parentId + "\" }");
                }
                return "";
            }
        }

        internal class NullableRefValueProvider : JsonDmlCommand.DeferredFragment
        {
            private bool isCreate;

            public NullableRefValueProvider(int index, ColumnMetadata column, bool isCreate) : base(index, column, null)
            {
                this.isCreate = isCreate;
            }

            private FieldDescriptor GetField()
            {
                return (FieldDescriptor) base.GetColumn();
            }

            public override string BuildRefClause(CompiledStatement statement)
            {
                string refId = statement.GetParameter(base.GetIndex()).GetValueOrNull() as string;
                string parentNode = this.GetField().ParentNodes[0];
                if (string.IsNullOrEmpty(refId))
                {
                    // An empty value on a create for a NotNullOnCreate column returns null instead
                    // of a fragment. Otherwise it is sent as an explicit null, e.g. "ClassRef": {
                    // "value": null }.
                    if (this.isCreate && this.GetField().NotNullOnCreate)
                    {
                        return null;
                    }
                    return $" \"{parentNode}\": {{ \"value\": null }}";
                }
                return $" \"{parentNode}\": {{ \"value\": \"{refId}\" }}";
            }
        }
    }
}
