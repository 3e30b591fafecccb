/*
 * Declares two empty marker attributes for code analysis on parameters, methods, properties,
 * fields and return values; they carry no data and no behaviour.
 */
namespace Devart.Common.Entity
{
  using System;

  // Code-analysis markers: the value is never null / may be null.
  [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.ReturnValue)]
  internal sealed class NotNullAttribute : Attribute
  {
  }

  [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.ReturnValue)]
  internal sealed class CanBeNullAttribute : Attribute
  {
  }
}
