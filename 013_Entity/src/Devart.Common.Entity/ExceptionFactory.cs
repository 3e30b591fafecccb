/*
 * Creates InvalidOperationException instances naming a value that a switch or visitor did not
 * expect; callers throw the returned object, and each message embeds the offending value.
 */
using System;
using DbExpressionKind = System.Enum;

namespace Devart.Common.Entity
{
  internal static class ExceptionFactory
  {
    /// <summary>
    /// DbExpressionKind aliases System.Enum here, so any enum value can be passed and its name
    /// appears in the message.
    /// </summary>
    internal static Exception UnexpectedExpressionKind(DbExpressionKind kind)
    {
      return new InvalidOperationException(string.Format("Unexpected expression kind '{0}'.", kind));
    }

    internal static Exception UnexpectedCommandTreeKind(DbCommandTreeKind kind)
    {
      return new InvalidOperationException(string.Format("Unexpected command tree kind '{0}'.", kind));
    }

    internal static Exception UnexpectedLikeType(LikeType likeType)
    {
      return new InvalidOperationException(string.Format("Unexpected like type '{0}'.", likeType));
    }

    internal static Exception UnexpectedPrimitiveTypeKind(PrimitiveTypeKind kind)
    {
      return new InvalidOperationException(string.Format("Unexpected primitive type kind '{0}'.", kind));
    }

    internal static Exception UnexpectedTypeUsage(IPrimitiveTypeMapping typeUsage)
    {
      return new InvalidOperationException(string.Format("Unexpected type usage: PrimitiveTypeKind '{0}', DatabaseSpecificType: '{1}'.", typeUsage.GetPrimitiveTypeKind(), typeUsage.GetPrimitiveTypeSize()));
    }
  }
}
