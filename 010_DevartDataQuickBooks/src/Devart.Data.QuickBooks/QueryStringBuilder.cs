/*
 * Accumulates name=value pairs for a report request into a query string, keeping ordinary pairs
 * and custom pairs in separate buffers. The two append methods may be called in any order, and
 * BuildQueryString joins the buffers with "&", adding the custom pairs only while CustomSort is
 * true.
 */
using System.Linq;
using System.Text;

namespace Devart.Data.QuickBooks
{
	class QueryStringBuilder
	{
		private bool includeHeaderRows;
		private bool includeSummaryRows;
		private string report;
		private bool customSort;
		
		/// <summary>
		/// Stays true until the first ordinary pair is appended, so that no leading "&amp;" is
		/// written; BuildQueryString also reads it to decide whether the custom part needs a
		/// separator.
		/// </summary>
		private bool first_parameter = true;
		private StringBuilder report_parameters = new StringBuilder();
		private string subcolumn_parameters = string.Empty;

		public QueryStringBuilder(string name)
		{
			ReportName = name;
			IncludeHeaderRows = true;
			IncludeSummaryRows = true;
			CustomSort = true;
		}

		public bool IncludeHeaderRows
		{
			get
			{
				return includeHeaderRows;
			}
			set
			{
				includeHeaderRows = value;
			}
		}

		public bool IncludeSummaryRows
		{
			get
			{
				return includeSummaryRows;
			}
			set
			{
				includeSummaryRows = value;
			}
		}

		public string ReportName
		{
			get
			{
				return report;
			}
			private set
			{
				report = value;
			}
		}

		public bool CustomSort
		{
			get
			{
				return customSort;
			}
			set
			{
				customSort = value;
			}
		}

		public string BuildQueryString()
		{
			string result = report_parameters.ToString();
			// For example, ordinary "a=1" with custom "b=2" gives "a=1&b=2"; with no ordinary
			// pairs the result is just "b=2"; with CustomSort false it is "a=1".
			if (CustomSort && subcolumn_parameters.Length > 0)
				result += (first_parameter ? "" : "&") + subcolumn_parameters;
			return result;
		}

		public void AppendParameter(string name, string value)
		{
			if (first_parameter)
				first_parameter = false;
			else
				report_parameters.Append("&");
			report_parameters.AppendFormat("{0}={1}", name, value);
		}

		public void AppendCustomParameter(string name, string value)
		{
			if (subcolumn_parameters.Length > 0)
				subcolumn_parameters += "&";
			subcolumn_parameters += string.Format("{0}={1}", name, value);
		}
	}
}
