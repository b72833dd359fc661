/*
 * Base for info objects that wrap an internal info record and may know the core object they belong
 * to; subclasses read their typed values out of InfoInternal.
 */
using System;

using Telmelia.Lk.Api.Service.Internal.Infos;

namespace Telmelia.Lk.Api.Core
{
    public abstract class CoreInfo<TParent> : ICoreInfo<TParent> where TParent : CoreObjectBase
    {
        protected CoreInfoInternal InfoInternal;

        /// <summary>
        /// Gets the parent of the catalog
        /// </summary>
        public TParent Parent { get; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="infoInternal"></param>
        protected CoreInfo(CoreInfoInternal infoInternal)
        {
            // This constructor never sets Parent, so Parent and ICoreInfo.Parent return null for
            // infos built this way.
            if (infoInternal == null)
            {
                throw new ArgumentNullException("infoInternal");
            }

            InfoInternal = infoInternal;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="infoInternal"></param>
        /// <param name="parent"></param>
        protected CoreInfo(CoreInfoInternal infoInternal, TParent parent)
        {
            // Parent is checked before infoInternal, so when both are null the exception names
            // "parent".
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }

            if (infoInternal == null)
            {
                throw new ArgumentNullException("infoInternal");
            }

            Parent = parent;
            InfoInternal = infoInternal;
        }

        /// <summary>
        /// Exposes the same typed Parent through the non-generic ICoreInfo interface.
        /// </summary>
        CoreObjectBase ICoreInfo.Parent => Parent;
    }
}
