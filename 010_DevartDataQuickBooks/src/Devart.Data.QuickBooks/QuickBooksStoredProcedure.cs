/*
 * Maps a fixed set of stored-procedure names to parameter lists and executors that answer them
 * from the QuickBooks gateway. GetParameters gives the base StatementManager the expected
 * parameter types for each procedure. CreateExecutor builds a CommandExecutor, which captures the
 * argument names when constructed and dispatches on the lowercased procedure name in Execute. Each
 * branch honours the owner's OverridePreparation flag: it returns only column metadata, or passes
 * the flag on, instead of fetching data. Results come back as readers over id arrays, report rows,
 * structure collections or a rewritten select.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Devart.Connectivity.Sql;
using Devart.Connectivity.Sql.Expressions;
using Devart.Connectivity;

namespace Devart.Data.QuickBooks
{
	internal sealed class QuickBooksStoredProcedure : StatementManager<IQuickBooksGateway>
	{
		/// <summary>
		/// The switches compare these against lowercased input, so the names must stay lowercase
		/// for any case to match.
		/// </summary>
		private const string GetDeletedProc = "getdeleted";
		private const string DisconnectProc = "disconnect";
		private const string RunReportProc = "runreport";
		private const string GetEntityNamesProc = "getentitynames";
		private const string GetReportColumnsProc = "getreportcolumns";
		private const string GetReportSortByColumnsProc = "getreportsortbycolumns";

		public QuickBooksStoredProcedure(IQuickBooksGateway connection, SqlStoredProcedure ast)
			: base(connection, ast)
		{
		}
		/// <summary>
		/// Matches the name case-insensitively and returns positional parameter types. For example,
		/// getdeleted takes an entity name plus a from/to DateTime pair, and runreport takes a
		/// report name plus an options string. An unknown name yields null rather than an error.
		/// </summary>
		protected override List<StatementParameterBase> GetParameters(string name)
		{
			switch (name.ToLowerInvariant())
			{
				case GetDeletedProc:
					var deletedParameters = new List<StatementParameterBase>();
					deletedParameters.Add(new StatementParameter { DbType = DbType.String });
					deletedParameters.Add(new StatementParameter { DbType = DbType.DateTime });
					deletedParameters.Add(new StatementParameter { DbType = DbType.DateTime });
					return deletedParameters;
				case DisconnectProc:
					return new List<StatementParameterBase>();
				case RunReportProc:
					var reportParameters = new List<StatementParameterBase>();
					reportParameters.Add(new StatementParameter { DbType = DbType.String });
					// Marked nullable so that callers may pass null for runreport's options;
					// Execute also accepts the argument being absent altogether.
					reportParameters.Add(new StatementParameter { DbType = DbType.String, IsNullable = true });
					return reportParameters;
				case GetEntityNamesProc:
					var entityParameters = new List<StatementParameterBase>();
					entityParameters.Add(new StatementParameter { DbType = DbType.String });
					return entityParameters;
				case GetReportColumnsProc:
					var columnParameters = new List<StatementParameterBase>();
					columnParameters.Add(new StatementParameter { DbType = DbType.String });
					return columnParameters;
				case GetReportSortByColumnsProc:
					var sortParameters = new List<StatementParameterBase>();
					sortParameters.Add(new StatementParameter { DbType = DbType.String });
					return sortParameters;
				default: 
					return null;
			}
		}
		protected override CommandBase CreateExecutor(SqlStoredProcedure node) 
		{
			return new CommandExecutor(Connection, node, this);
		}

		/// <summary>
		/// Holds the procedure name and the argument names captured at construction; Execute looks
		/// up every parameter value through those names.
		/// </summary>
		private sealed class CommandExecutor : Statement
		{
			string name;
			string[] arguments;
			IQuickBooksGateway provider;
			QuickBooksStoredProcedure owner;

			internal CommandExecutor(IQuickBooksGateway connection, SqlStoredProcedure storedProc, QuickBooksStoredProcedure owner)
			{
				this.provider = connection;
				this.name = storedProc.Name.ToLower();
				// Each argument is cast to SqlParameter, so any argument that is not a parameter
				// node throws an InvalidCastException here.
				this.arguments = storedProc.Arguments.Select(y => ((SqlParameter)y).Name).ToArray();
				this.owner = owner;
				// Rejects unknown procedure names at construction, so Execute's default branch is
				// reached only if the two switches disagree.
				switch (name.ToLowerInvariant())
				{
					case GetDeletedProc:
						break;
					case DisconnectProc:
						break;
					case RunReportProc:
						break;
					case GetEntityNamesProc:
						break;
					case GetReportColumnsProc:
						break;
					case GetReportSortByColumnsProc:
						break;
					default:
						throw new NotSupportedException(string.Format("Stored procedure '{0}' clause is not supported.", name));
				}
			}
			
			public override System.Data.Common.DbDataReader Execute(CompiledStatement parameterValues)
			{
				switch (name.ToLowerInvariant())
				{
					case GetDeletedProc:
						// Values are read by position through the argument names: first the entity
						// name, then the from and to times, converted with Convert.ToDateTime.
						var entityName = (String)parameterValues[arguments[0]].Value;
						var fromTime = Convert.ToDateTime(parameterValues[arguments[1]].Value);
						var toTime = Convert.ToDateTime(parameterValues[arguments[2]].Value);
						// The cast requires the entity to be a RecurringTransactionTable. Its key
						// column becomes the only result column, and Single throws if the entity
						// has zero key columns or more than one.
						var entity = (RecurringTransactionTable)((DataConnection)this.provider).QueryShema.GetEntity(entityName);
						var fakeIdColumn = entity.Columns.Single(x => x.IsKey());
						var fake = new ColumnInfoCollection();
						fake.Add(new ColumnInfo(fakeIdColumn));
						fake.Compile();
						// In preparation mode only the one-column shape is returned, and the
						// gateway is not called.
						if (owner.OverridePreparation)
							return new EmptyResultReader(0, fake);
						string[] ids = provider.ListIdsBetween(entity.TableName, fromTime, toTime);
						return new ArrayResultReader<string>(fake, 0, ids);
					case DisconnectProc:
						// Refresh is skipped while preparing, so describing the statement has no
						// effect on the connection.
						if (!owner.OverridePreparation)
							provider.Refresh();
						return new EmptyResultReader(0);
					case RunReportProc:
						string reportName = (String)parameterValues[arguments[0]].Value;
						// When only one parameter value is supplied, the options are treated as
						// null and the report runs with default options.
						string ci = parameterValues.Count <= 1 ? null : (string)parameterValues[arguments[1]].Value;
						QueryStringBuilder ui = ReportOptionsParser.CreateQueryBuilder(reportName, ci);
						// The reader sends the request in its constructor; the preparation flag is
						// passed through so that it can supply columns without rows.
						return new ReportDataReader(provider, ui, owner.OverridePreparation);
					case GetEntityNamesProc:
						String names = (String)parameterValues[arguments[0]].Value;
						// names is a comma-separated list of entity names, split inside
						// GetSecondaryColumnNames.
						return GetSecondaryColumnNames(names, owner.OverridePreparation);
					case GetReportColumnsProc:
						ReportDefinition reportColumn = ReportRegistry.GetReport((string)parameterValues[arguments[0]].Value);
						ColumnInfoCollection columns = new ColumnInfoCollection();
						// Both columns are fixed 200-character strings: Id holds each dictionary
						// key and Name holds its value.
						columns.Add(new ColumnInfo { Name = "Id", DbType = DbType.String, Length = 200 });
						columns.Add(new ColumnInfo { Name = "Name", DbType = DbType.String, Length = 200 });
						columns.Compile();
						if (owner.OverridePreparation)
							return new EmptyResultReader(0, columns);
						var cells = new StructureCollection();
						// A report with no SelectColumns still yields a reader with the same two
						// columns and no rows, not null.
						if (reportColumn.SelectColumns != null)
							foreach (var item in reportColumn.SelectColumns)
							{
								cells.Add();
								cells.Set("Id", item.Key);
								cells.Set("Name", item.Value);
							}
						return new StructureResultReader(cells, columns, null);
					case GetReportSortByColumnsProc:
						// Same shape and flow as getreportcolumns, but it lists the report's
						// sort-by columns.
						ReportDefinition report = ReportRegistry.GetReport((string)parameterValues[arguments[0]].Value);
						ColumnInfoCollection cis = new ColumnInfoCollection();
						cis.Add(new ColumnInfo { Name = "Id", DbType = DbType.String, Length = 200 });
						cis.Add(new ColumnInfo { Name = "Name", DbType = DbType.String, Length = 200 });
						cis.Compile();
						if (owner.OverridePreparation)
							return new EmptyResultReader(0, cis);
						var cs = new StructureCollection();
						if (report.SortByColumns != null)
							foreach (var item in report.SortByColumns)
							{
								cs.Add();
								cs.Set("Id", item.Key);
								cs.Set("Name", item.Value);
							}
						return new StructureResultReader(cs, cis, null); 
					default:
						throw new InvalidOperationException(name);
				}
			}

			protected override void Dispose(bool disposing)
			{
				if (disposing)
				{
					// Only the provider reference is released; the owner and the argument names
					// are left in place.
					provider = null;
				}
			}
			/// <summary>
			/// Builds an Id/Name lookup over one or more entities. In preparation mode only the
			/// first entity is inspected, and its Id and display columns form the empty result.
			/// Otherwise each entity gets a select of Id plus its display column aliased as Name.
			/// These selects are chained into a union and run through an
			/// ActiveFilterSelectRewriter.
			/// </summary>
			System.Data.Common.DbDataReader GetSecondaryColumnNames(string names, bool fromOverrideString)
			{
				string[] list = names.Split(',');
				if (fromOverrideString)
				{
					string entityName = list[0];
					EntitySchema entity = ((DataConnection)provider).QueryShema.GetEntity(entityName);
					string displayOrNameColumn = GetDisplayOrNameColumn(entity);
					ColumnInfoCollection noQueryCis = new ColumnInfoCollection();
					noQueryCis.Add(new ColumnInfo(entity.GetColumn("Id")));
					noQueryCis.Add(new ColumnInfo(entity.GetColumn(displayOrNameColumn)));
					noQueryCis.Compile();
					return new EmptyResultReader(0, noQueryCis);
				}
				SqlInput selectOrUnion = null;
				for (int i = 0; i < list.Length; i++)
				{
					string entityName = list[i];
					EntitySchema entity = ((DataConnection)provider).QueryShema.GetEntity(entityName);
					string displayOrNameColumn = GetDisplayOrNameColumn(entity);
					SqlSelect select = new SqlSelect
					{
						From = new SqlTable(entity.Name),
						Columns = new List<SqlColumn>() { new SqlColumn() { Name = "Id" }, new SqlColumn() { Name = displayOrNameColumn, Alias = "Name" } }
					};
					// Only the first entity's select gets ORDER BY Name. Each later select becomes
					// the Left side of a new union, so the ordered select ends up innermost on the
					// right. For example, "Customer,Vendor" gives Union(Left: Vendor select,
					// Right: Customer select ordered by Name).
					if (i == 0)
						select.OrderBy = new List<OrderItem>(new OrderItem[] { new OrderItem(new SqlColumn() { Name = "Name" }, true) });
					if (selectOrUnion == null)
						selectOrUnion = select;
					else
						selectOrUnion = new SqlUnion() { Left = select, Right = selectOrUnion };
				}
				ActiveFilterSelectRewriter rewriter = null;
				// A single entity leaves a plain select, which the rewriter receives with true as
				// its last argument; a union is passed with false.
				if (selectOrUnion.Type == SqlNodeType.Union)
					rewriter = new ActiveFilterSelectRewriter(provider, (SqlUnion)selectOrUnion, false);
				else
					rewriter = new ActiveFilterSelectRewriter(provider, (SqlSelect)selectOrUnion, true);
				return rewriter.GetDataReader(null, CommandBehavior.Default);
			}

			/// <summary>
			/// Chooses the column shown as Name, matching the entity name without regard to case:
			/// FullyQualifiedName for customer, DisplayName for employee and vendor, and Name for
			/// anything else.
			/// </summary>
			string GetDisplayOrNameColumn(EntitySchema o)
			{
				string displayOrNameColumn;
				switch (o.Name.ToLower())
				{
					case "customer":
						displayOrNameColumn = "FullyQualifiedName";
						break;
					case "employee":
					case "vendor":
						displayOrNameColumn = "DisplayName";
						break;
					default:
						displayOrNameColumn = "Name";
						break;
				}
				return displayOrNameColumn;
			}
		}
	}
}
