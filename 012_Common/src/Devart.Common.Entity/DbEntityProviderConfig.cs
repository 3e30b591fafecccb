/*
 * Abstract base for provider option classes. Each member calls straight through to the object
 * implementation, so equality stays by reference and the default hash and type name are kept. The
 * EditorBrowsable(Never) attributes keep these members out of editor member lists on derived
 * option classes.
 */
using System;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Data.Common;
using System.Linq.Expressions;

namespace Devart.Common.Entity
{
    #region DbEntityProviderConfig

    /// <summary>
    /// Base class for provider instance options.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class DbEntityProviderConfig
    {
        protected DbEntityProviderConfig()
            : base ()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string ToString()
        {
            return base.ToString();
        }

        /// <summary>
        /// The new modifier hides Object.GetType because GetType is not virtual. A call made
        /// through an object-typed reference still binds to Object.GetType, but both calls return
        /// the same runtime type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new Type GetType()
        {
            return base.GetType();
        }
    }

    #endregion DbEntityProviderConfig
}
