using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using Devart.Data.Expressions;
using Devart.Connectivity.Sql.Expressions;

namespace Devart.Common.Entity
{
  /// <summary>
  /// Provides specific implementation of EntityFramework provider services for cloud databases.
  /// </summary>
  public abstract class CloudEntityProviderServices:
    DbProviderServices
  {
    /// <summary>
    /// Initializes custom provider manifest.
    /// </summary>
    protected abstract System.Type ProviderManifestType { get; }

    /// <summary>
    /// Creates an instance of specific command by the specified statement node.
    /// </summary>
    /// <param name="statement">Node of an SQL statement.</param>
    internal abstract Devart.Data.SqlShimCommand CreateCommand(SqlNode statement);

    /// <summary>
    /// Called for each command tree. The manifest type is checked before anything is translated.
    /// </summary>
    protected override DbCommandDefinition CreateDbCommandDefinition(
      DbProviderManifest providerManifest,
      DbCommandTree commandTree)
    {
      #region Preconditions

      if (providerManifest == null)
        throw new System.ArgumentNullException("DbProviderManifest");

      Type providerManifestType = providerManifest.GetType();
      // Accepts the exact manifest type or any subclass of it. Any other manifest raises
      // ArgumentException.
      if (providerManifestType != ProviderManifestType &&
        providerManifestType.IsSubclassOf(ProviderManifestType) == false)
        throw new ArgumentException(string.Format("DbProviderManifest argument: " +
          "Waiting for '{0}', but '{1}' found.",
          ProviderManifestType.Name, providerManifestType.FullName));

      #endregion Preconditions

      var command = prepareProviderCommand((CloudProviderManifest)providerManifest,
        commandTree);
      return CreateCommandDefinition(command);
    }

    /// <summary>
    /// Initializes a command with the specified references to the provider manifest and command tree.
    /// </summary>
    /// <param name="providerManifest">Provider manifest to initialize command with.</param>
    /// <param name="commandTree">The command tree to consume within command.</param>
    /// <returns>Initialized command.</returns>
    private DbCommand prepareProviderCommand(CloudProviderManifest providerManifest,
      DbCommandTree commandTree)
    {
      // we do not intend to use provider manifest for the moment -
      // - checking for manifest type being enough.
      SqlNode root = null;
      // Every translating branch assigns this and the remaining branch throws, so it is always set
      // by the time it is read below.
      Dictionary<string, TypeUsage> parameters;

      if (commandTree is DbQueryCommandTree)
      {
        root = CommandTreeTranslator.TranslateQuery((DbQueryCommandTree)commandTree, out parameters);
      }
      else if (commandTree is DbDeleteCommandTree)
      {
        root = CommandTreeTranslator.TranslateDelete((DbDeleteCommandTree)commandTree, out parameters);
      }
      else if (commandTree is DbInsertCommandTree)
      {
        root = CommandTreeTranslator.TranslateInsert((DbInsertCommandTree)commandTree, out parameters);
      }
      else if (commandTree is DbUpdateCommandTree)
      {
        root = CommandTreeTranslator.TranslateUpdate((DbUpdateCommandTree)commandTree, out parameters);
      }
      else
      {
        // Only query, delete, insert and update trees are handled. Any other tree kind raises
        // NotSupportedException.
        throw new NotSupportedException(string.Format("Unsupported DbCommandTree type '{0}'.",
          commandTree.GetType()));
      }

      DbCommand command = CreateCommand(root);
	  
      // A null or empty parameter map leaves the command without parameters.
      if (parameters != null && parameters.Count > 0)
      {
        foreach (KeyValuePair<string, TypeUsage> parameter in parameters)
        {
          // Only the name and type are set here. No value is assigned to the parameter.
          var commandParameter = command.CreateParameter();
          commandParameter.ParameterName = parameter.Key;
          // This call is virtual, so derived services can refine how the type is applied.
          SetParameterType(commandParameter, parameter.Value);
          command.Parameters.Add(commandParameter);
        }
      }

      return command;
    }

    /// <summary>
    /// Assigns a data type to the specified parameter according to the specified type usage.
    /// </summary>
    /// <param name="param">Parameter to assign type to.</param>
    /// <param name="typeUsage">Usage settings to define type from.</param>
    protected virtual void SetParameterType(DbParameter param, TypeUsage typeUsage)
    {
      param.DbType = GetDbType(typeUsage);
    }

    /// <summary>
    /// Determines a data type according to the specified type usage.
    /// </summary>
    /// <param name="typeUsage">Usage settings to define type from.</param>
    static DbType GetDbType(TypeUsage typeUsage)
    {
      // The cast assumes parameter types are primitive. Any other EdmType throws
      // InvalidCastException.
      PrimitiveType primitiveType = (PrimitiveType)typeUsage.EdmType;
      switch (primitiveType.PrimitiveTypeKind)
      {
        case PrimitiveTypeKind.String:
          return DbType.String;

        case PrimitiveTypeKind.DateTimeOffset:
          return DbType.DateTimeOffset;

        case PrimitiveTypeKind.DateTime:
          // A DateTime whose type name is DATE, in any letter case, maps to DbType.Date. For
          // example, "date" gives Date, and every other name gives DateTime.
          if (typeUsage.EdmType.Name.ToUpperInvariant() == "DATE")
            return DbType.Date;

          return DbType.DateTime;

        case PrimitiveTypeKind.Time:
          return DbType.Time;

        case PrimitiveTypeKind.Int32:
          return DbType.Int32;

        case PrimitiveTypeKind.Int64:
          return DbType.Int64;

        case PrimitiveTypeKind.Int16:
          return DbType.Int16;

        case PrimitiveTypeKind.Byte:
          return DbType.Byte;

        case PrimitiveTypeKind.SByte:
          return DbType.SByte;

        case PrimitiveTypeKind.Double:
          return DbType.Double;

        case PrimitiveTypeKind.Decimal:
          return DbType.Decimal;

        case PrimitiveTypeKind.Single:
          return DbType.Single;

        case PrimitiveTypeKind.Boolean:
          return DbType.Boolean;

        case PrimitiveTypeKind.Guid:
          return DbType.Guid;

        case PrimitiveTypeKind.Binary:
          return DbType.Binary;

        // Kinds not listed above, such as the spatial kinds, raise NotSupportedException.
        default:
          throw new NotSupportedException(string.Format("Unsupported primitive type '{0}'.",
            primitiveType.PrimitiveTypeKind));
      }
    }

    /// <summary>
    /// Creates an exception reporting a connection of an unexpected type.
    /// </summary>
    /// <param name="connection">Connection of the wrong type.</param>
    protected Exception CreateWrongConnectionException(DbConnection connection)
    {
      // The message names the runtime type of the rejected connection.
      return new ArgumentException(string.Format("Wrong connection type '{0}'.", connection.GetType().FullName));
    }
  }
}
