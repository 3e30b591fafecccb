/*
 * Turns Entity Framework command trees into provider commands. CreateDbCommandDefinition checks
 * that the manifest belongs to this provider. CreateDbCommand converts the tree into an SQL node
 * and lets the subclass wrap that node in a command. Each parameter the converter reports is then
 * added with a DbType chosen from its EDM primitive type. Subclasses supply the manifest type and
 * the command factory, and may override SetParameterType to refine parameter typing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Common.CommandTrees;
using System.Data.Metadata.Edm;
using System.Runtime.InteropServices;
using Devart.Connectivity.Sql.Expressions;
using Devart.Data;
using Devart.Data.Expressions;
namespace Devart.Common.Entity
{
	public abstract class CloudEntityProviderServices : DbProviderServices
	{
		/// <summary>
		/// Manifest class this provider accepts; CreateDbCommandDefinition also accepts any
		/// subclass of it.
		/// </summary>
		protected abstract Type ProviderManifestType
		{
			get;
		}
		/// <summary>
		/// Wraps a converted statement in the provider's concrete command; CreateDbCommand calls it
		/// once per tree, before any parameters are added.
		/// </summary>
		internal abstract SqlShimCommand CreateCommand(SqlNode statement);
		protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
		{
			if (providerManifest == null)
			{
				throw new ArgumentNullException("DbProviderManifest");
			}
			Type type = providerManifest.GetType();
			// An exact match or a derived manifest passes; a manifest class unrelated to
			// ProviderManifestType throws here with both type names in the message.
			if (type != this.ProviderManifestType && !type.IsSubclassOf(this.ProviderManifestType))
			{
				throw new ArgumentException(string.Format("DbProviderManifest argument: Waiting for '{0}', but '{1}' found.", this.ProviderManifestType.Name, type.FullName));
			}
			DbCommand command = this.CreateDbCommand((DbProviderManifestBase)providerManifest, commandTree);
			return base.CreateCommandDefinition(command);
		}
		private DbCommand CreateDbCommand(DbProviderManifestBase A_0, DbCommandTree A_1)
		{
			SqlNode sqlNode = null;
			Dictionary<string, TypeUsage> dictionary;
			// Only query, delete, insert and update trees are converted, and any other tree kind
			// throws, so dictionary is always assigned by an out argument before it is read.
			if (A_1 is DbQueryCommandTree)
			{
				sqlNode = CommandTreeConverter.ConvertQuery((DbQueryCommandTree)A_1, out dictionary);
			}
			else
			{
				if (A_1 is DbDeleteCommandTree)
				{
					sqlNode = CommandTreeConverter.ConvertDelete((DbDeleteCommandTree)A_1, out dictionary);
				}
				else
				{
					if (A_1 is DbInsertCommandTree)
					{
						sqlNode = CommandTreeConverter.ConvertInsert((DbInsertCommandTree)A_1, out dictionary);
					}
					else
					{
						if (!(A_1 is DbUpdateCommandTree))
						{
							throw new NotSupportedException(string.Format("Unsupported DbCommandTree type '{0}'.", A_1.GetType()));
						}
						sqlNode = CommandTreeConverter.ConvertUpdate((DbUpdateCommandTree)A_1, out dictionary);
					}
				}
			}
			DbCommand dbCommand = this.CreateCommand(sqlNode);
			// The converter reports parameter names with their EDM types; a null or empty map
			// leaves the command without parameters.
			if (dictionary != null && dictionary.Count > 0)
			{
				foreach (KeyValuePair<string, TypeUsage> current in dictionary)
				{
					DbParameter dbParameter = dbCommand.CreateParameter();
					dbParameter.ParameterName = current.Key;
					// Goes through the virtual hook so a subclass can set extra provider-specific
					// type details.
					this.SetParameterType(dbParameter, current.Value);
					dbCommand.Parameters.Add(dbParameter);
				}
			}
			return dbCommand;
		}
		protected virtual void SetParameterType(DbParameter param, TypeUsage typeUsage)
		{
			param.DbType = CloudEntityProviderServices.GetDbType(typeUsage);
		}
		private static DbType GetDbType(TypeUsage A_0)
		{
			// The cast expects every parameter type to be primitive; a non-primitive EdmType
			// raises InvalidCastException before the switch is reached.
			PrimitiveType primitiveType = (PrimitiveType)A_0.EdmType;
			switch (primitiveType.PrimitiveTypeKind)
			{
			case PrimitiveTypeKind.Binary:
				return DbType.Binary;
			case PrimitiveTypeKind.Boolean:
				return DbType.Boolean;
			case PrimitiveTypeKind.Byte:
				return DbType.Byte;
			case PrimitiveTypeKind.DateTime:
				// DateTime types whose name is DATE in any letter case map to DbType.Date; for
				// example "date" upper-cases to "DATE" and yields Date, while "datetime" yields
				// DateTime.
				if (string.Equals(A_0.EdmType.Name.ToUpperInvariant(), "DATE"))
				{
					return DbType.Date;
				}
				return DbType.DateTime;
			case PrimitiveTypeKind.Time:
				return DbType.Time;
			case PrimitiveTypeKind.Int16:
				return DbType.Int16;
			case PrimitiveTypeKind.Int32:
				return DbType.Int32;
			case PrimitiveTypeKind.Int64:
				return DbType.Int64;
			case PrimitiveTypeKind.SByte:
				return DbType.SByte;
			case PrimitiveTypeKind.Decimal:
				return DbType.Decimal;
			case PrimitiveTypeKind.Double:
				return DbType.Double;
			case PrimitiveTypeKind.Single:
				return DbType.Single;
			case PrimitiveTypeKind.Guid:
				return DbType.Guid;
			case PrimitiveTypeKind.String:
				return DbType.String;
			case PrimitiveTypeKind.DateTimeOffset:
				return DbType.DateTimeOffset;
			default:
				throw new NotSupportedException(string.Format("Unsupported primitive type '{0}'.", primitiveType.PrimitiveTypeKind));
			}
		}
		protected Exception CreateWrongConnectionException(DbConnection A_0)
		{
			return new ArgumentException(string.Format("Wrong connection type '{0}'.", A_0.GetType().FullName));
		}
	}
}
