/*
 * A mapping whose integer code is a System.Data.DbType. Parameters built from it carry that
 * DbType. Clones keep the kind and the code while EF Core changes the store type, the size or the
 * converter.
 */
namespace Devart.Common.Entity
{
  using System;
  using System.Data;
  using System.Data.Common;
  using Microsoft.EntityFrameworkCore.Storage;
  using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

  internal class DbTypeMapping : BaseTypeMapping
  {
    /// <summary>
    /// The enum is stored as its integer; DbType.String (16) gives DatabaseSpecificType 16, and
    /// GetDbType casts it back.
    /// </summary>
    public DbTypeMapping(string storeType, Type type, DbType dbType)
      : this(storeType, type, (int) dbType)
    {
    }

    public DbTypeMapping(string storeType, Type type, int databaseSpecificType)
      : base(storeType, type, databaseSpecificType)
    {
    }

    protected DbTypeMapping(RelationalTypeMappingParameters parameters, PrimitiveTypeKind primitiveTypeKind, int databaseSpecificType)
      : base(parameters, primitiveTypeKind, databaseSpecificType)
    {
    }

    public override DbParameter CreateParameter(DbCommand command, string name, object value, bool? nullable = null)
    {
      DbParameter dbParameter = base.CreateParameter(command, name, value, nullable);
      // The base mapping was built with no DbType, so the code is written here after the base call
      // has created the parameter.
      dbParameter.DbType = this.GetDbType();
      return dbParameter;
    }

    /// <summary>
    /// The empty override means no extra configuration is applied to a parameter after the base
    /// creates it.
    /// </summary>
    protected override void ConfigureParameter(DbParameter parameter)
    {
    }

    /// <summary>
    /// The store type and size may change, but the kind and the DbType code pass unchanged to the
    /// new instance.
    /// </summary>
    protected override BaseTypeMapping CloneWithStoreType(string storeType, int? size) => new DbTypeMapping(this.Parameters.WithStoreTypeAndSize(storeType, size), this.PrimitiveTypeKind, this.DatabaseSpecificType);

    protected override BaseTypeMapping CloneWithValueConverter(ValueConverter converter) => new DbTypeMapping(this.Parameters.WithComposedConverter(converter), this.PrimitiveTypeKind, this.DatabaseSpecificType);

    protected override BaseTypeMapping CloneWithParameters(RelationalTypeMappingParameters parameters) => new DbTypeMapping(parameters, this.PrimitiveTypeKind, this.DatabaseSpecificType);

    public DbType GetDbType() => (DbType) this.DatabaseSpecificType;
  }
}
