/*
 * Describes one column as a mutable set of values that callers fill in step by step and read back
 * later. Each value has a Get/Set pair that only stores or returns its field, with no validation,
 * conversion or defaulting beyond what the constructor does. The primary-key flag is the
 * exception: its setter is private and is only called by the constructor with false, so every
 * instance reports that it is not a primary key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Devart.Common.Entity.Migrations
{
  internal class ColumnDefinition
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private string name;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Type clrType;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private PrimitiveTypeKind typeKind;

    /// <summary>
    /// Stored apart from defaultValue; nothing here keeps the two exclusive, so both may be set at
    /// once and readers must decide which one wins.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private string defaultSql;

    /// <summary>
    /// Nullable so that null can mean the nullability was never given, which is distinct from an
    /// explicit false.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool? isNullable;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool isStored;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool isPrimaryKey;

    /// <summary>
    /// Null means no length was given; the class does not check that a set value is positive.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int? maxLength;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private object defaultValue;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private string comment;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private string collation;

    /// <summary>
    /// Null means the Unicode setting was never given, which is distinct from an explicit false.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool? isUnicode;

    /// <summary>
    /// Stays null until SetAnnotations is called; the sequence is kept by reference, so later
    /// changes to the collection behind it show through GetAnnotations.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private IEnumerable<Annotation> annotations;

    /// <summary>
    /// All other fields keep their language defaults: null for references and nullable values,
    /// false for isStored and the zero value of PrimitiveTypeKind for typeKind.
    /// </summary>
    public ColumnDefinition()
      : base()
    {
      this.SetIsPrimaryKey(false);
    }

    public string GetName()
    {
      return this.name;
    }

    public void SetName(string value)
    {
      this.name = value;
    }

    public Type GetClrType()
    {
      return this.clrType;
    }

    public void SetClrType(Type value)
    {
      this.clrType = value;
    }

    public PrimitiveTypeKind GetTypeKind()
    {
      return this.typeKind;
    }

    public void SetTypeKind(PrimitiveTypeKind value)
    {
      this.typeKind = value;
    }

    public string GetDefaultSql()
    {
      return this.defaultSql;
    }

    public void SetDefaultSql(string value)
    {
      this.defaultSql = value;
    }

    public bool? GetIsNullable()
    {
      return this.isNullable;
    }

    public void SetIsNullable(bool? value)
    {
      this.isNullable = value;
    }

    public bool GetIsStored()
    {
      return this.isStored;
    }

    public void SetIsStored(bool value)
    {
      this.isStored = value;
    }

    public bool GetIsPrimaryKey()
    {
      return this.isPrimaryKey;
    }

    private void SetIsPrimaryKey(bool value)
    {
      this.isPrimaryKey = value;
    }

    public int? GetMaxLength()
    {
      return this.maxLength;
    }

    public void SetMaxLength(int? value)
    {
      this.maxLength = value;
    }

    public object GetDefaultValue()
    {
      return this.defaultValue;
    }

    public void SetDefaultValue(object value)
    {
      this.defaultValue = value;
    }

    public string GetComment()
    {
      return this.comment;
    }

    public void SetComment(string value)
    {
      this.comment = value;
    }

    public string GetCollation()
    {
      return this.collation;
    }

    public void SetCollation(string value)
    {
      this.collation = value;
    }

    public bool? GetIsUnicode()
    {
      return this.isUnicode;
    }

    public void SetIsUnicode(bool? value)
    {
      this.isUnicode = value;
    }

    /// <summary>
    /// Returns the same reference that SetAnnotations stored, or null if it was never called, so
    /// callers must handle null.
    /// </summary>
    public IEnumerable<Annotation> GetAnnotations()
    {
      return this.annotations;
    }

    public void SetAnnotations(IEnumerable<Annotation> value)
    {
      this.annotations = value;
    }
  }
}
