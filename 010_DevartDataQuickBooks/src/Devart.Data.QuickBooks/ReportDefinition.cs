/*
 * Describes one report: its name, optional maps of selectable and sort-by columns from id to
 * display name, and a set of named parameters. Parameters are registered with AddParameter and
 * looked up with GetParameter, which throws instead of returning null for an unknown name.
 */
using System;
using System.Collections.Generic;
using Devart.Connectivity;

namespace Devart.Data.QuickBooks
{
	sealed class ReportDefinition
	{
		private string name;
		private Dictionary<string, string> selectColumns;
        private Dictionary<string, string> sortByColumns;
		
		/// <summary>
		/// Keys compare without regard to case, so two names differing only in case collide and the
		/// second AddParameter call throws.
		/// </summary>
		private readonly Dictionary<string, ConnectionParameterInfo> parameters = new Dictionary<string, ConnectionParameterInfo>(StringComparer.OrdinalIgnoreCase);

		public ReportDefinition(string name)
		{
			Name = name;
		}

		#region  Properties

		public string Name
		{
			get
			{
				return name;
			}
			private set
			{
				name = value;
			}
		}

		public Dictionary<string, string> SelectColumns
		{
			get
			{
				return selectColumns;
			}
			set
			{
				selectColumns = value;
			}
		}

		public Dictionary<string, string> SortByColumns
		{
			get
			{
				return this.sortByColumns;
			}
			set
			{
				this.sortByColumns = value;
			}
		}

		#endregion  Properties

		public ConnectionParameterInfo GetParameter(string name)
		{
			if (string.IsNullOrEmpty(name))
				throw new ArgumentNullException("name");

			ConnectionParameterInfo parameter;
			if (!parameters.TryGetValue(name, out parameter))
				throw new InvalidOperationException(string.Format("Report '{0}' does not have parameter '{1}'.", this.Name, name));

			return parameter;
		}

		/// <summary>
		/// The required flag is stored as the parameter's enabled state, and custom as its hidden
		/// state. ReportOptionsParser reads these back to route a value either to the sort switch
		/// or to the custom part of the query. Adding a duplicate name throws from Dictionary.Add.
		/// </summary>
		internal void AddParameter(string name, string description, System.Data.DbType type = System.Data.DbType.String, bool required = false, bool custom = false)
		{
			ConnectionParameterInfo parameter = new ConnectionParameterInfo(name, description, type);
			parameter.SetEnabled(required);
			parameter.SetHidden(custom);
			parameters.Add(name, parameter);
		}

    }
}
