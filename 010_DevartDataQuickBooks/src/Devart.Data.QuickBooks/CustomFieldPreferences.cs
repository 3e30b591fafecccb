/*
 * Turns the QuickBooks preferences JSON into two lists of enabled custom fields, one for sales
 * forms and one for purchase orders. ParsePreferences is the only way to get an instance: the
 * private constructor starts both lists empty, and each section fills its list from a pair of
 * arrays, the first holding boolean flags and the second the names matched against them. The
 * getters return the lists themselves, not copies.
 */
namespace Devart.Data.QuickBooks
{
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;

    internal class CustomFieldPreferences
    {
        private List<CustomFieldItem> salesFields;
        private List<CustomFieldItem> purchaseFields;

        private CustomFieldPreferences()
        {
            SetSalesFields(new List<CustomFieldItem>());
            SetPurchaseFields(new List<CustomFieldItem>());
        }

        /// <summary>
        /// A null argument, a missing section, or a section array that does not have exactly two
        /// entries leaves that list empty; a false flag or one without a matching name entry adds
        /// nothing.
        /// </summary>
        public static CustomFieldPreferences ParsePreferences(JObject preferences)
        {
            CustomFieldPreferences qbCustomField = new CustomFieldPreferences();
            if (preferences != null)
            {
                JArray customFieldPrefs = preferences.SelectToken("Preferences.SalesFormsPrefs.CustomField") as JArray;
                if ((customFieldPrefs != null) && (customFieldPrefs.Count == 2))
                {
                    IEnumerable<JToken> salesFlags = customFieldPrefs[0]["CustomField"] as JArray;
                    IEnumerable<JToken> salesNames = customFieldPrefs[1]["CustomField"] as JArray;
                    foreach (JToken flag in salesFlags)
                    {
                        string name = (string) flag["Name"];
                        if ((bool) flag["BooleanValue"])
                        {
                            // The suffix is the last character of the trimmed flag name. Example:
                            // an enabled flag ending in 2 looks for a name containing
                            // SalesCustomName2, and a match with StringValue " Color " adds the
                            // item ("2", "Color").
                            char suffix = System.Linq.Enumerable.Last<char>(name.Trim());
                            if (((name.Contains("UseSalesCustom") || (suffix == '1')) || (suffix == '2')) || (suffix == '3'))
                            {
                                // Only the first matching name entry is used, yet each enabled
                                // flag adds its own item, so two enabled flags with the same
                                // suffix add two items.
                                JToken token = System.Linq.Enumerable.FirstOrDefault<JToken>(salesNames, candidate => ((string) candidate["Name"]).Contains("SalesCustomName" + suffix.ToString()));
                                if (token != null)
                                {
                                    string item = ((string) token["StringValue"]).Trim();
                                    qbCustomField.GetSalesFields().Add(new CustomFieldItem(suffix.ToString(), item));
                                }
                            }
                        }
                    }
                }
                // Mirrors the sales section, matching UsePurchaseCustom and PurchaseCustomName
                // instead.
                customFieldPrefs = preferences.SelectToken("Preferences.VendorAndPurchasesPrefs.POCustomField") as JArray;
                if ((customFieldPrefs != null) && (customFieldPrefs.Count == 2))
                {
                    IEnumerable<JToken> purchaseFlags = customFieldPrefs[0]["CustomField"] as JArray;
                    IEnumerable<JToken> purchaseNames = customFieldPrefs[1]["CustomField"] as JArray;
                    foreach (JToken flag in purchaseFlags)
                    {
                        string name = (string) flag["Name"];
                        if ((bool) flag["BooleanValue"])
                        {
                            char suffix = System.Linq.Enumerable.Last<char>(name.Trim());
                            if (((name.Contains("UsePurchaseCustom") || (suffix == '1')) || (suffix == '2')) || (suffix == '3'))
                            {
                                JToken token = System.Linq.Enumerable.FirstOrDefault<JToken>(purchaseNames, candidate => ((string) candidate["Name"]).Contains("PurchaseCustomName" + suffix.ToString()));
                                if (token != null)
                                {
                                    string item = ((string) token["StringValue"]).Trim();
                                    qbCustomField.GetPurchaseFields().Add(new CustomFieldItem(suffix.ToString(), item));
                                }
                            }
                        }
                    }
                }
            }
            return qbCustomField;
        }

        public List<CustomFieldItem> GetSalesFields()
        {
            return this.salesFields;
        }

        private void SetSalesFields(List<CustomFieldItem> fields)
        {
            this.salesFields = fields;
        }

        public List<CustomFieldItem> GetPurchaseFields()
        {
            return this.purchaseFields;
        }

        private void SetPurchaseFields(List<CustomFieldItem> fields)
        {
            this.purchaseFields = fields;
        }

        /// <summary>
        /// Name holds the suffix character taken from the flag name; Value holds the trimmed
        /// display name.
        /// </summary>
        public class CustomFieldItem
        {
            public readonly string Name;
            public readonly string Value;
            public CustomFieldItem(string name, string value)
            {
                this.Name = name;
                this.Value = value;
            }
        }
    }
}
