/*
 * Turns a report name and an optional JSON options object into a QueryStringBuilder. Two keys set
 * the header and summary row flags. Every other key must name a parameter of the report, and
 * FillQueryParameter formats and routes its value.
 */
using Newtonsoft.Json.Linq;
using System;
using Devart.Connectivity;

namespace Devart.Data.QuickBooks
{
	class ReportOptionsParser
	{
		public static QueryStringBuilder CreateQueryBuilder(string reportName, string p)
		{
			ReportDefinition report = ReportRegistry.GetReport(reportName);
			QueryStringBuilder query = new QueryStringBuilder(report.Name);
			// A null or blank options string means no options; any other text must parse as a JSON
			// object or this throws.
			JObject inputJson = (p != null) && (p.Trim() != "") ? JObject.Parse(p) : null;
			if (inputJson != null)
			{
				foreach (var item in inputJson)
				{
					if (item.Key.Equals("IncludeHeaderRows", StringComparison.OrdinalIgnoreCase))
						query.IncludeHeaderRows = item.Value.Value<bool>();
					else if (item.Key.Equals("IncludeSummaryRows", StringComparison.OrdinalIgnoreCase))
						query.IncludeSummaryRows = item.Value.Value<bool>();
					else
					{
						// A key the report does not define throws from GetParameter, which stops
						// the whole build.
						ConnectionParameterInfo p1 = report.GetParameter(item.Key);
						FillQueryParameter(query, item.Value, p1);
					}
				}
			}
			return query;
		}

		private static void FillQueryParameter(QueryStringBuilder query, JToken value, ConnectionParameterInfo p)
		{
			string stringValue = null;
			// A date is written as yyyy-MM-dd, and only if it is later than 1900-01-01. Earlier
			// dates, JSON nulls and empty strings add nothing.
			if (value.Type == JTokenType.Date)
			{
				DateTime dateValue = value.Value<DateTime>();
				if (dateValue > dateLowBound)
					stringValue = dateValue.ToString("yyyy-MM-dd");
			}
			else if (value.Type != JTokenType.Null)
				stringValue = value.Value<string>();
			if (String.IsNullOrEmpty(stringValue))
				return;
			// A hidden parameter goes to the custom buffer. An enabled parameter acts as the sort
			// switch: "custom" turns CustomSort on and is not sent itself, while any other value
			// turns it off and is sent. For sort_order, "true" becomes "ascend" and any other
			// value becomes "descend".
			if (p.IsHidden)
				query.AppendCustomParameter(p.Label, stringValue);
			else
			{
				if (p.IsEnabled)
				{
					query.CustomSort = ("custom".Equals(stringValue, StringComparison.OrdinalIgnoreCase));
					if (query.CustomSort)
						return;
				}
				if (p.Label == "sort_order")
					stringValue = (stringValue.ToLower() == "true") ? "ascend" : "descend";
				query.AppendParameter(p.Label, stringValue);
			}
		}
		#region Static

		private static readonly DateTime dateLowBound = new DateTime(1900, 1, 1);
		#endregion
	}
}
